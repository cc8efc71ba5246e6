/*
 * Drives the license scene (scene 1) through its buttons and keypad, checking trial status, serial
 * entry, server registration and the start, quit and system buttons. Registration requests are
 * routed by the VB_HOST_MAP variable either to a local LicenseServer or to a port that refuses
 * connections, and Dispose clears it so later tests don't inherit the mapping. The second test
 * prepares prefs itself: first an LCDate eight days old, then a saved License option after
 * Host.Reset.
 */
using System;
using System.Globalization;
using Example;
using Lorvetix;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class LicenseTests : GameTest
    {
        const string Trial7 = "라이선스 정보(무료체험 7/7일)", Paid = "라이선스 정보(정식 라이센스)";

        /// <summary>
        /// Runs 0.1 s after loading so the scene's start-up has run before its LicenseMgr on Canvas
        /// is read.
        /// </summary>
        LicenseMgr LoadLicenseScene()
        {
            Scenes.Register();
            SceneManager.LoadScene(1);
            Host.Run(0.1f);
            return GameObject.Find("Canvas").GetComponent<LicenseMgr>();
        }

        /// <summary>
        /// Keypad buttons are found by label under Canvas/KeyPad, e.g. "DEL" gives KeyDEL and "7"
        /// gives Key7.
        /// </summary>
        static void Key(string label) { Click(GameObject.Find("Canvas/KeyPad/Key" + label).GetComponent<Button>()); }
        static string Serial(LicenseMgr m) { return m.GetSerialNumber(); }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("VB_HOST_MAP", null);
            base.Dispose();
        }

        [Fact]
        public void LicenceTrialAndSerialRegistration()
        {
            LicenseMgr mgr = LoadLicenseScene();
            // With no LCDate saved beforehand, loading the scene is expected to write one, giving
            // the full 7/7 day trial text.
            Assert.True(PlayerPrefs.HasKey("LCDate"));
            Assert.Equal(Trial7, mgr.textLicense.text);
            Assert.True(mgr.btnStart.interactable);

            Click("Canvas/BtnShowLicense");
            Assert.True(mgr.objNoLicense.activeSelf);
            Key("DEL");                                     // 아무것도 없을 때 DEL은 무시
            foreach (char c in "12345678901234569") Key(c.ToString());   // 17번째 숫자는 무시
            // The 16 digits are shown in groups of four separated by dashes.
            Assert.Equal("1234-5678-9012-3456", Serial(mgr));
            Key("DEL"); Key("DEL"); Key("DEL"); Key("DEL"); Key("DEL");
            // Five DELs take away five digits; typing the same five digits back restores the full
            // serial.
            Assert.Equal("1234-5678-901-", Serial(mgr));
            foreach (char c in "23456") Key(c.ToString());
            Assert.Equal("1234-5678-9012-3456", Serial(mgr));

            using (LicenseServer server = new LicenseServer().Start())
            {
                // Set only for this request; the local server's reply is expected to be rejected
                // as an invalid key.
                Environment.SetEnvironmentVariable("VB_HOST_MAP", server.HostMapEntry("license.example"));
                Click("Canvas/UILicense/NoLicense/BtnConfirm");
                Assert.True(mgr.uiLoading.activeSelf);
                // WaitWebRequests completes the pending request, then one Step lets the scene
                // handle the response before the popup and body are checked.
                Assert.True(Host.WaitWebRequests());
                Host.Step();
                Assert.Contains("license_num=1234-5678-9012-3456", server.ReceivedBodies[0]);
            }
            Assert.False(mgr.uiLoading.activeSelf);
            Assert.True(mgr.uiPopup.activeSelf);
            Assert.Equal("유효하지 않은 라이선스 키입니다.", mgr.textPopupMsg.text);
            // A rejected key leaves the License option unset.
            Assert.False(SaveData.GetOption(Setting.License));
            Click("Canvas/UIPopup/BtnClosePopup");
            Click("Canvas/UILicense/BtnCloseLicense");
            Assert.False(mgr.uiPopup.activeSelf);
            Assert.False(mgr.uiLicense.activeSelf);
            Assert.False(mgr.keypad.gameObject.activeSelf);

            // The trial still allows Start after the failed registration; 1.5 s is enough to reach
            // the menu scene.
            Click(mgr.btnStart);
            Host.Run(1.5f);
            Assert.Equal(Scenes.Menu, Host.ActiveSceneName);
        }

        [Fact]
        public void LicenceRules()
        {
            // 8일 지난 체험판: Start 불가
            PlayerPrefs.SetString("LCDate", DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            LicenseMgr mgr = LoadLicenseScene();
            Assert.False(mgr.btnStart.interactable);
            Assert.NotEqual(Trial7, mgr.textLicense.text);
            Click(mgr.btnStart);
            Host.Run(1.5f);
            Assert.Equal(Scenes.License, Host.ActiveSceneName);

            // 서버가 없으면 연결 실패 안내
            Environment.SetEnvironmentVariable("VB_HOST_MAP", "license.example=127.0.0.1:1");
            Click("Canvas/BtnShowLicense");
            Click("Canvas/UILicense/NoLicense/BtnConfirm");
            Host.WaitWebRequests();
            Host.Step();
            Assert.StartsWith("서버에 연결할 수 없습니다.", mgr.textPopupMsg.text);

            // 종료 버튼
            Click("Canvas/BtnQuit");
            Assert.True(Host.QuitRequested);

            // 정식 라이선스(테스트가 직접 저장): 1초 뒤 스스로 메뉴로
            Host.Reset();
            SaveData.SaveOption(Setting.License, true);
            mgr = LoadLicenseScene();
            Assert.Equal(Paid, mgr.textLicense.text);
            Click("Canvas/BtnShowLicense");
            Assert.True(mgr.objLicensed.activeSelf);
            Assert.False(mgr.objNoLicense.activeSelf);

            // 시스템 버튼도 종료
            mgr.inputActionAsset.FindActionMap("System Popup").FindAction("SystemButton").Perform();
            Assert.True(Host.QuitRequested);
            Host.Run(2.5f);
            Assert.Equal(Scenes.Menu, Host.ActiveSceneName);
        }
    }
}
