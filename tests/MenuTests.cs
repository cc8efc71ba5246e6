/*
 * Drives the menu scene loaded by MenuScene.Load through its buttons and checks the values written
 * on first start, switching between panels, the pause panel opened by the espresso power switch
 * during practice, healing-mode music and settings that survive a restart. The pause checks
 * register RoomPrefab before starting a practice, and the practice room is looked up as "Room". A
 * restart is simulated with Host.Reset and ResetConfig, which keep the same PlayerPrefs file so
 * only saved values carry over.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// GameObject.Find returns only active objects, so this also checks that the panel is
        /// shown.
        /// </summary>
        static bool Active(string path) { return GameObject.Find(path) != null; }

        [Fact]
        public void MenuSessionPause()
        {
            GameMgr mgr = MenuScene.Load();
            Assert.Equal("Student", VRConfig.nickname);
            Assert.Equal(0, PlayerPrefs.GetInt("playmode", -1));
            Assert.Equal(0, PlayerPrefs.GetInt("gametype", -1));
            // A first run is expected to save score 3000 and grade ELITE for the nickname Student,
            // with longScore holding the same 3000.
            Assert.Equal(3000, PlayerPrefs.GetInt("Student_score"));
            Assert.Equal((int)ePassLevel.ELITE, PlayerPrefs.GetInt("Student_grade", -1));
            Assert.Equal(3000, VRConfig.longScore);
            Assert.True(Active("UI_TouchEvent/UI/Menu"));

            Click("UI_TouchEvent/UI/Menu/BtnSolo");
            Assert.False(Active("UI_TouchEvent/UI/Menu"));
            Assert.True(Active("UI_TouchEvent/UI/Solo"));
            Click("UI_TouchEvent/UI/Solo/BtnBack");
            Click("UI_TouchEvent/UI/Menu/BtnThema");
            Assert.True(Active("UI_TouchEvent/UI/ThemaSelect"));
            Click("UI_TouchEvent/UI/ThemaSelect/BtnBack");
            Click("UI_TouchEvent/UI/Menu/BtnSetting");
            Assert.True(Active("UI_TouchEvent/UI/Setting"));
            Assert.False(Active("UI_TouchEvent/UI/Menu"));

            // Saving closes the settings and brings back the Menu panel, which PracticeAndPause
            // needs for BtnSolo.
            Click("UI_TouchEvent/UI/Setting/BtnSave");

            // 일시정지: 실습(테마 1) 중 전원 스위치로 열고 닫기, 종료 확인에서 아니오, 메뉴로
            RoomPrefab.Register();
            PracticeAndPause(1);
            // Closing must hide the pause panel, after which the power switch opens it again.
            Touch("PausePanel/PopPause/i_CloseBtn");
            Assert.False(mgr.pause.activeSelf);
            PowerSwitchPause();
            Touch("PausePanel/PopPause/i_ExitBtn");
            // Exit shows the confirm popup at full alpha; answering no must bring back the pause
            // popup within 0.5 s with the exit button's collider enabled again and no quit
            // requested.
            Assert.Equal(1f, GameObject.Find("PausePanel/PopClose").GetComponent<CanvasGroup>().alpha);
            Touch("PausePanel/PopClose/i_no");
            Host.Run(0.5f);
            Assert.Equal(1f, GameObject.Find("PausePanel/PopPause").GetComponent<CanvasGroup>().alpha);
            Assert.True(GameObject.Find("PausePanel/PopPause/i_ExitBtn").GetComponent<Collider>().enabled);
            Assert.False(Host.QuitRequested);

            // Kept before returning so its destruction can be checked; a destroyed Unity object
            // compares as false.
            GameObject room = GameObject.Find("Room");
            Touch("PausePanel/PopPause/i_returnMenu");
            Assert.False(mgr.pause.activeSelf);
            // Four seconds cover the return to the menu, where the room must be gone and the timer
            // text empty.
            Host.Run(4f);
            Assert.False(room);
            Assert.True(Active("UI_TouchEvent/UI/Menu"));
            Assert.Equal("", mgr.txtTimer.text);
            Assert.Empty(Host.Exceptions);

            // 다른 실습(테마 2)에서 종료 확인에 예: 게임을 끝낸다
            PracticeAndPause(2);
            Touch("PausePanel/PopPause/i_ExitBtn");
            Touch("PausePanel/PopClose/i_yes");
            Assert.True(Host.QuitRequested);
        }

        // 실습 목록에서 테마를 고르고, 시작되면 전원 스위치를 잡아 일시정지를 연다
        static void PracticeAndPause(int thema)
        {
            // Expects the Menu panel to be showing. BtnSilsip plus the theme number picks the
            // practice, and 12 s lets it load before the switch is touched.
            Click("UI_TouchEvent/UI/Menu/BtnSolo");
            Click("UI_TouchEvent/UI/Solo/BtnSilsip" + thema);
            Host.Run(12f);
            PowerSwitchPause();
        }

        static void PowerSwitchPause()
        {
            Touch(Barista.Part("EspressoMachine/PowerSwitch"));
            Assert.True(GameMgr.GetInstance().pause.activeSelf);
            // Advances one frame after the pause opens, before the caller's next touch.
            Host.Step();
        }

        [Fact]
        public void HealingMode()
        {
            GameMgr mgr = MenuScene.Load();
            // Fetches the BGM AudioSource by field name so its clip changes can be followed.
            AudioSource bgm = (AudioSource)MenuScene.Sound.Get("audioSourceBGM");
            Click("UI_TouchEvent/UI/Menu/BtnThema");
            Click("UI_TouchEvent/UI/ThemaSelect/BtnHealing1");
            // The healing theme sets gamemode 5.
            Assert.Equal(5, VRConfig.gamemode);
            Host.Run(6f);
            Assert.True(bgm.isPlaying);
            Assert.Equal("Beach00", bgm.clip.name);
            Click("World/BtnNextTrack");
            Host.Run(1.1f);
            Assert.Equal("Beach01", bgm.clip.name);
            // With no input, 31 more seconds are expected to advance the track from Beach01 to
            // Beach02.
            Host.Run(31f);
            Assert.Equal("Beach02", bgm.clip.name);

            // Returning to the menu must leave healing mode and bring back Bgm01.
            mgr.TogglePause();
            Touch("PausePanel/PopPause/i_returnMenu");
            Host.Run(5f);
            Assert.False(MenuScene.Sound.isHealingMode);
            Assert.Equal("Bgm01", bgm.clip.name);
            Assert.True(Active("UI_TouchEvent/UI/Menu"));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void Options()
        {
            MenuScene.Load();
            Assert.False(VRConfig.silsipmode);                                      // 첫 실행은 시연 OFF
            Click("UI_TouchEvent/UI/Menu/BtnSetting");
            Assert.Equal("시연 OFF", Label());
            // Defaults 1,0,1,0,0 become 0,1,0,1,1 after pressing only Online, Unlimit and the demo
            // toggle, so Single and Six switch off along with them.
            Assert.Equal(new[] { 1, 0, 1, 0, 0 }, Drawn());
            Assert.True(GameObject.Find("UI_TouchEvent/UI/Setting/GroupSFX/Off/Selected") != null);
            Click("UI_TouchEvent/UI/Setting/GroupSFX/On/Btn");
            Click("UI_TouchEvent/UI/Setting/BtnOnline/BtnOnlinePress");
            Click("UI_TouchEvent/UI/Setting/BtnUnlimit/BtnUnlimitPress");
            Click("UI_TouchEvent/UI/Setting/BtnSilsipMode/Press");
            Assert.Equal("시연 ON", Label());
            Assert.Equal(new[] { 0, 1, 0, 1, 1 }, Drawn());
            Click("UI_TouchEvent/UI/Setting/BtnSave");
            Assert.False(Active("UI_TouchEvent/UI/Setting"));
            Assert.True(Active("UI_TouchEvent/UI/Menu"));

            // 다시 시작: 처음 값의 VRConfig, 같은 PlayerPrefs 파일로 씬을 새로 불러온다
            Host.Reset();
            // ResetConfig restores VRConfig defaults, so playmode 1, gametype 1 and the demo mode
            // seen after this load must come from the saved prefs.
            ResetConfig();
            MenuScene.Load();
            Assert.Equal(1, VRConfig.playmode);
            Assert.Equal(1, VRConfig.gametype);
            Assert.True(VRConfig.silsipmode);
            Click("UI_TouchEvent/UI/Menu/BtnSetting");
            Assert.Equal("시연 ON", Label());
            Assert.Equal(new[] { 0, 1, 0, 1, 1 }, Drawn());
            Assert.True(Active("UI_TouchEvent/UI/Setting/GroupSFX/On/Selected"));
            Assert.True(Active("UI_TouchEvent/UI/Setting/GroupBGM/Off/Selected"));
            Assert.Empty(Host.Exceptions);
        }

        // 설정 창의 토글이 그린 재질 번호 (BtnSingle, BtnOnline, BtnSix, BtnUnlimit, BtnSilsipMode), 시연 토글의 글
        static int[] Drawn()
        {
            // Gives 1 for each toggle whose State image uses the Toggle1 material and 0 otherwise,
            // in the order listed.
            return new[] { "BtnSingle", "BtnOnline", "BtnSix", "BtnUnlimit", "BtnSilsipMode" }
                .Select(b => GameObject.Find("UI_TouchEvent/UI/Setting/" + b + "/State").GetComponent<UnityEngine.UI.Image>().material.name == "Toggle1" ? 1 : 0).ToArray();
        }
        static string Label() { return GameObject.Find("UI_TouchEvent/UI/Setting/BtnSilsipMode/Text").GetComponent<TMPro.TextMeshPro>().text; }
    }
}
