// The built game's scene list, as the scene files would hold it: the example and the tests register the same build actions.
using Lorvetix;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace Example
{
    public static class Scenes
    {
        /// <summary>
        /// Scene names registered below; Menu is also handed to LicenseMgr as sSceneName in the
        /// licence scene.
        /// </summary>
        public const string Launcher = "Launcher", License = "License", Menu = "Menu";

        public static void Register()
        {
            // Indices 0 to 2 pair these names with their builders; Program loads index 0, so the
            // launcher comes up first.
            Host.AddScene(0, Launcher, BuildLauncher);
            Host.AddScene(1, License, BuildLicense);
            // The Menu scene builds just one empty root object.
            Host.AddScene(2, Menu, () => new GameObject("MenuScene"));
        }

        public static void BuildLauncher()
        {
            // The launcher scene holds only a ReadArguments component.
            new GameObject("ReadArguments").AddComponent<ReadArguments>();
        }

        #region 라이선스 화면
        public static void BuildLicense()
        {
            new GameObject("SaveData").AddComponent<SaveData>();
            new GameObject("OVRScreenFade").AddComponent<OVRScreenFadeCustom>();

            Transform canvas = new GameObject("Canvas").transform;
            LicenseMgr mgr = canvas.gameObject.AddComponent<LicenseMgr>();
            mgr.sSceneName = Menu;
            mgr.textLicense = Text("TextLicense", canvas);
            mgr.btnStart = Button("BtnStart", canvas, "Start");
            mgr.btnStart.onClick.AddListener(mgr.BtnStart);
            // The licence, loading and popup panels start hidden; NoLicense and Licensed sit
            // inside UILicense, so they can show only while UILicense is active too.
            mgr.uiLicense = Panel("UILicense", canvas, false);
            mgr.objNoLicense = Panel("NoLicense", mgr.uiLicense.transform, false);
            mgr.objLicensed = Panel("Licensed", mgr.uiLicense.transform, false);
            mgr.arrTextSerial = new TextMeshProUGUI[4];
            // Four text objects, Serial0 to Serial3, fill arrTextSerial in order under NoLicense.
            for (int i = 0; i < 4; i++) mgr.arrTextSerial[i] = Text("Serial" + i, mgr.objNoLicense.transform);
            mgr.uiLoading = Panel("UILoading", canvas, false);
            mgr.uiPopup = Panel("UIPopup", canvas, false);
            mgr.textPopupMsg = Text("TextPopupMsg", mgr.uiPopup.transform);

            // 라이선스 창 열기/닫기, 등록, 안내창 닫기, 종료 버튼
            Button("BtnShowLicense", canvas, "License").onClick.AddListener(mgr.ShowLicense);
            Button("BtnCloseLicense", mgr.uiLicense.transform, "Close").onClick.AddListener(mgr.CloseLicense);
            Button("BtnConfirm", mgr.objNoLicense.transform, "Confirm").onClick.AddListener(mgr.ConfirmLicense);
            Button("BtnClosePopup", mgr.uiPopup.transform, "OK").onClick.AddListener(mgr.ClosePopup);
            Button("BtnQuit", canvas, "Quit").onClick.AddListener(mgr.Quit);

            // The keypad panel is active from the start; its eleven buttons are named Key plus
            // their label, e.g. Key7 or KeyDEL, and get no click listener here.
            GameObject pad = Panel("KeyPad", canvas, true);
            mgr.keypad = pad.AddComponent<KeyPad>();
            foreach (string key in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "DEL" }) Button("Key" + key, pad.transform, key);

            // The asset holds only the map System Popup with its one action SystemButton.
            mgr.inputActionAsset = new InputActionAsset();
            mgr.inputActionAsset.AddActionMap("System Popup").AddAction("SystemButton");
        }

        /// <summary>
        /// Every object built here goes through Panel. SetParent with false keeps local position,
        /// rotation and scale rather than world ones, and the active flag is set after that.
        /// </summary>
        static GameObject Panel(string name, Transform parent, bool active)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent, false);
            g.SetActive(active);
            return g;
        }

        static TextMeshProUGUI Text(string name, Transform parent)
        {
            // Text objects are always created active.
            return Panel(name, parent, true).AddComponent<TextMeshProUGUI>();
        }

        static Button Button(string name, Transform parent, string label)
        {
            Button b = Panel(name, parent, true).AddComponent<Button>();
            // Each button gets one active child named Label, whose text is the button's caption.
            Text("Label", b.transform).text = label;
            return b;
        }
        #endregion
    }
}
