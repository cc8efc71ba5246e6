// The menu scene as its scene file would hold it: GameManager (GameMgr, SoundMgr, Guest_Manager, Game_Player), the menu UI, the pause panel, the player.
using Example;
using Lorvetix;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    /// <summary>
    /// Builds the menu scene in code: the objects its scene file would hold, plus the resources its
    /// components load by path.
    /// </summary>
    public static class MenuScene
    {
        /// <summary>
        /// Length in seconds of every clip registered here with ClipLength. A test that waits for a
        /// sound to end waits at least this long.
        /// </summary>
        public const float ClipLength = 1f;

        // 메뉴 씬을 빌드 목록에 올리고 불러온다; 테스트는 그 뒤에 자기 잡에 필요한 것을 더한다
        public static GameMgr Load()
        {
            // Scenes must be registered before the menu is added and loaded by name. Build is
            // passed in as the scene's contents.
            Scenes.Register();
            Host.AddScene(2, Scenes.Menu, Build);
            SceneManager.LoadScene(Scenes.Menu);
            // Advances 0.1 s so the built components start up and GameMgr has an instance before
            // GetInstance returns it.
            Host.Run(0.1f);
            return GameMgr.GetInstance();
        }

        /// <summary>
        /// Looked up by name on every call, so this finds the object in whichever scene is loaded
        /// now. Throws if none is named so.
        /// </summary>
        public static UI_TouchEvent Ui { get { return GameObject.Find("UI_TouchEvent").GetComponent<UI_TouchEvent>(); } }
        public static SoundMgr Sound { get { return GameObject.Find("GameManager").GetComponent<SoundMgr>(); } }

        /// <summary>
        /// The label repeats the button's name, so a test can find the button either by object name
        /// or by its text.
        /// </summary>
        public static Button Btn(string name, Transform parent, UnityAction click)
        {
            Button b = Add<Button>(name, parent);
            Add<TextMeshProUGUI>("Label", b.transform).text = name;
            b.onClick.AddListener(click);
            return b;
        }

        /// <summary>
        /// Names get the index appended: "Thema" with n = 3 gives Thema0, Thema1, Thema2. With n =
        /// 0 the result is an empty array.
        /// </summary>
        static GameObject[] Objs(string name, Transform parent, int n, bool active = true)
        {
            var a = new GameObject[n];
            for (int i = 0; i < n; i++) a[i] = Obj(name + i, parent, active);
            return a;
        }

        static Material[] Mats(string name, int n)
        {
            var a = new Material[n];
            for (int i = 0; i < n; i++) a[i] = Mat(name + i);
            return a;
        }

        // 소리: SoundMgr가 Resources에서 불러오는 빈 클립들
        static void RegisterSounds()
        {
            // Every Language name gets the full set. Per language that is 19 + 7 + 11 × (30 + 10)
            // = 466 clips.
            foreach (string lang in System.Enum.GetNames(typeof(Language)))
            {
                foreach (AudioClip c in Clips("SF", 19, ClipLength)) Host.AddResource("Sound/" + lang + "/SEffect/" + c.name, c);
                foreach (AudioClip c in Clips("Exam", 7, ClipLength)) Host.AddResource("Sound/" + lang + "/Exam/" + c.name, c);
                // Themes 0 to 10 inclusive, cast to ThemaInfo; the same 11 are used by the recipe
                // buttons below.
                for (int t = 0; t <= 10; t++)
                {
                    string thema = ((ThemaInfo)t).ToString();
                    foreach (AudioClip c in Clips("Step", 30, ClipLength)) Host.AddResource("Sound/" + lang + "/Thema/" + thema + "/" + c.name, c);
                    foreach (AudioClip c in Clips("Free", 10, ClipLength)) Host.AddResource("Sound/" + lang + "/Free/Thema/" + thema + "/" + c.name, c);
                }
            }
            // Effects and healing music are shared by all languages.
            foreach (AudioClip c in Clips("Effect", 32, ClipLength)) Host.AddResource("Effects/" + c.name, c);
            foreach (string h in System.Enum.GetNames(typeof(Sound_Healing)))
                foreach (AudioClip c in Clips(h, 3, 30f)) Host.AddResource("BGM/healing/" + h + "/" + c.name, c);
        }

        public static void Build()
        {
            // Registered before SoundMgr is added, so its loads from Resources find the clips.
            RegisterSounds();
            Add<UISystemR>("UISystemR");
            Add<OVRScreenFadeCustom>("OVRScreenFade");

            #region 플레이어
            GameObject player = Obj("Player");
            // Tagged MainCamera so Camera.main returns it.
            Add<Camera>("CenterEyeAnchor", player.transform).tag = "MainCamera";
            var hands = new OVRGrabber_Custom[2];
            for (int i = 0; i < 2; i++)
            {
                // Index 0 is the left hand and 1 the right; mgr.hands keeps this order.
                hands[i] = Add<OVRGrabber_Custom>(i == 0 ? "LeftHand" : "RightHand", player.transform);
                hands[i].handType = i == 0 ? OVRInput.Controller.LTouch : OVRInput.Controller.RTouch;
            }
            ControlMgr control = player.AddComponent<ControlMgr>();
            // Empty lists rather than null, so code that walks them sees no entries.
            control.lstHand = new System.Collections.Generic.List<GameObject>();
            control.lstController = new System.Collections.Generic.List<GameObject>();
            #endregion

            #region GameManager
            GameObject gm = Obj("GameManager");
            GameMgr mgr = gm.AddComponent<GameMgr>();
            SoundMgr sound = gm.AddComponent<SoundMgr>();
            Guest_Manager guests = gm.AddComponent<Guest_Manager>();
            guests.Set("matHpBar", Mat("HpBar"));
            Game_Player gp = gm.AddComponent<Game_Player>();
            gp.Set("txtScore", Add<TextMeshPro>("Score", gm.transform));
            BuildGame(gp, gm.transform);

            // One AudioSource per field, each named after the field it fills.
            foreach (string src in new[] { "audioSource", "audioEffect", "audioOneshotEffect", "audioEffect2", "audioEffect3", "audioSourceBGM" })
                sound.Set(src, Add<AudioSource>(src, gm.transform));
            sound.Set("lstBgmClip", Clips("Bgm", 4, 60f));
            sound.Set("lstAlbaOrderClip", Clips("Alba", 6, ClipLength));

            mgr.hands = hands;
            mgr.objPostProcess = Objs("PostProcess", gm.transform, 3);
            mgr.Set("player", gp).Set("soundMgr", sound);
            Transform ui = Obj("StudyUI", gm.transform).transform;
            mgr.objStudyUI = Obj("StudyPanel", ui, false);
            mgr.txtTimer = Add<Text>("Timer", ui);
            mgr.txtSilsp = Add<Text>("Silsp", ui, false);
            mgr.Set("imgPot", Add<Image>("Pot", ui, false));
            GameObject replay = Obj("Replay", ui, false);
            mgr.Set("objReplay", replay);
            mgr.Set("objShowScreen", Obj("ShowScreen", ui, false));
            mgr.Set("txtScreen", Add<TextMeshProUGUI>("ScreenText", ui));
            mgr.Set("objGameTimer", Objs("GameTimer", ui, 2, false));
            // 다시보기 창: 시연 반복, 직접 실습
            mgr.Set("txtStudyBtn", new[] { Btn("BtnReplay", replay.transform, mgr.RePlay).GetComponentInChildren<TextMeshProUGUI>(true), Btn("BtnDirect", replay.transform, mgr.NextDirectFreeStudy).GetComponentInChildren<TextMeshProUGUI>(true) });
            Ready ready = Add<Ready>("Ready", ui, false);
            mgr.Set("objReady", ready.gameObject).Set("aniReady", ready.gameObject.AddComponent<Animator>());
            #endregion

            #region 메뉴 UI
            GameObject touch = Obj("UI_TouchEvent");
            UI_TouchEvent te = touch.AddComponent<UI_TouchEvent>();
            // One UI_TouchEvent fills both fields, so touchEvent and uiMgr are the same object.
            mgr.Set("touchEvent", te).Set("uiMgr", te);
            Transform world = Obj("World").transform;
            te.Set("arrThemas", Objs("Thema", world, 3)).Set("arrHealing", Objs("Healing", world, 3, false));
            te.Set("arrSnow", Objs("Snow", world, 2)).Set("arrDoor", Objs("Door", world, 2));
            te.Set("matSkybox", Mats("Skybox", 3)).Set("arrMatGrade", Mats("Grade", 4));
            te.transPos = new Transform[4];
            // PlayerPos0 to PlayerPos3 sit 10 units apart on x (0, 10, 20, 30), so each position
            // is told apart by its x.
            for (int i = 0; i < 4; i++) { te.transPos[i] = Obj("PlayerPos" + i, world).transform; te.transPos[i].localPosition = new Vector3(i * 10f, 0f, 0f); }
            te.transSystemUIPos = new[] { Obj("SystemUIPos0", world).transform, Obj("SystemUIPos1", world).transform };

            GameObject objUI = Obj("UI", touch.transform);
            GameObject menu = Obj("Menu", objUI.transform, false);
            GameObject solo = Obj("Solo", objUI.transform, false);
            GameObject thema = Obj("ThemaSelect", objUI.transform, false);
            GameObject setting = Obj("Setting", objUI.transform, false);
            te.Set("objUI", objUI).Set("objMenu", menu).Set("objSolo", solo).Set("objThema", thema).Set("objSetting", setting);
            te.Set("objFailed", Obj("Failed", objUI.transform, false)).Set("objGame", Obj("GameWait", touch.transform, false));
            te.Set("textScore", Add<TextMeshProUGUI>("TextScore", objUI.transform)).Set("textGrade", Add<TextMeshProUGUI>("TextGrade", objUI.transform));
            te.Set("imgGrade", Add<Image>("ImgGrade", objUI.transform));

            // Each menu button passes its ButtonInfo as an int. The foreach variable is fresh per
            // iteration, so each lambda keeps its own value.
            foreach (UI_TouchEvent.ButtonInfo b in new[] { UI_TouchEvent.ButtonInfo.Solo, UI_TouchEvent.ButtonInfo.Thema, UI_TouchEvent.ButtonInfo.Exam, UI_TouchEvent.ButtonInfo.Exit })
                Btn("Btn" + b, menu.transform, () => te.BtnEvent((int)b));
            // 설정 버튼: 토글들을 그린 뒤 설정 창을 연다
            Interactive_Element_Toggle[] toggles = BuildSetting(setting.transform, te);
            // The toggles come from BuildSetting above, so the settings panel must be built before
            // this button.
            Btn("BtnSetting", menu.transform, () => { foreach (Interactive_Element_Toggle t in toggles) t.DrawUI(); te.BtnEvent((int)UI_TouchEvent.ButtonInfo.Setting); });
            Btn("BtnBack", solo.transform, () => te.BtnEvent((int)UI_TouchEvent.ButtonInfo.Back));
            Btn("BtnBack", thema.transform, () => te.BtnEvent((int)UI_TouchEvent.ButtonInfo.Back));
            // n copies i because the for variable is shared by all iterations; without the copy
            // every button would pass 11. Indices run 0 to 10.
            for (int i = 0; i <= 10; i++) { int n = i; Btn("BtnSilsip" + i, solo.transform, () => te.OnSelectSilsipRecipe(n)); Btn("BtnRecipe" + i, solo.transform, () => te.OnSelectRecipe(n)); }
            // Same copy as above, for indices 0 to 2.
            for (int i = 0; i < 3; i++) { int n = i; Btn("BtnThema" + i, thema.transform, () => te.OnSelectThema(n)); Btn("BtnHealing" + i, thema.transform, () => te.OnSelectHealing(n)); }
            Btn("BtnHealingMode", thema.transform, te.OnHealingMode);
            // Parented to World, not to a menu panel, so it stays active whichever panel is shown.
            Btn("BtnNextTrack", world, sound.NextHealingBGM);

            BuildRanking(touch.transform, te);
            #endregion

            #region 일시정지
            // Built last; its panel sits at the scene root, inactive.
            BuildPause(mgr);
            #endregion
        }

        #region 설정 (SFX/BGM, 플레이 모드, 게임 방식, 시연)
        /// <summary>
        /// Returns five toggles: Single/Online, Six/Unlimit, then the practice mode toggle.
        /// </summary>
        static Interactive_Element_Toggle[] BuildSetting(Transform setting, UI_TouchEvent te)
        {
            UI_Setting us = setting.gameObject.AddComponent<UI_Setting>();
            var groups = new BtnGroupToggle[2];
            // Groups are stored at (int)s, so Setting.SFX and Setting.BGM must be 0 and 1. Any
            // other value throws out of range.
            foreach (Setting s in new[] { Setting.SFX, Setting.BGM })
            {
                BtnGroupToggle g = Add<BtnGroupToggle>("Group" + s, setting);
                g.sOptionValue = s;
                g.arrOption = new BtnToggle_Option[2];
                for (int i = 0; i < 2; i++)
                {
                    // Option 0 is On and option 1 is Off.
                    BtnToggle_Option o = Add<BtnToggle_Option>(i == 0 ? "On" : "Off", g.transform);
                    o.Set("objOn", Obj("Selected", o.transform, false));
                    BtnToggle_Option opt = o;
                    Btn("Btn", o.transform, () => g.OnSelect(opt));
                    g.arrOption[i] = o;
                }
                groups[(int)s] = g;
            }
            us.Set("arrOption", groups);
            // Listeners run in the order added, so Save runs before the panel goes Back.
            Btn("BtnSave", setting, us.Save).onClick.AddListener(() => te.BtnEvent((int)UI_TouchEvent.ButtonInfo.Back));

            Material[] mats = Mats("Toggle", 2);
            var toggles = new System.Collections.Generic.List<Interactive_Element_Toggle>();
            foreach (string[] pair in new[] { new[] { "BtnSingle", "BtnOnline" }, new[] { "BtnSix", "BtnUnlimit" } })
            {
                Interactive_Element_Toggle a = Toggle(pair[0], setting, mats), b = Toggle(pair[1], setting, mats);
                // Each toggle is handed its partner, so choosing one side of a pair can act on the
                // other.
                Add<Button>(pair[0] + "Press", a.transform).onClick.AddListener(() => a.OnSelectPlayMode(b));
                Add<Button>(pair[1] + "Press", b.transform).onClick.AddListener(() => b.OnSelectPlayMode(a));
                toggles.Add(a);
                toggles.Add(b);
            }
            Interactive_Element_Toggle silsip = Toggle("BtnSilsipMode", setting, mats);
            silsip.Set("text", Add<TextMeshPro>("Text", silsip.transform));
            Add<Button>("Press", silsip.transform).onClick.AddListener(silsip.OnSilsip);
            // The practice mode toggle is also reached through UI_TouchEvent.
            te.Set("btnSilsip", silsip);
            toggles.Add(silsip);
            return toggles.ToArray();
        }
        #endregion

        // 토글: 선택 표시 이미지와 두 재질 (Toggle0: 꺼짐, Toggle1: 선택)
        static Interactive_Element_Toggle Toggle(string name, Transform parent, Material[] mats)
        {
            GameObject g = Obj(name, parent);
            Obj("HoverEffect", g.transform, false);
            // All toggles share one Material array, so a change to one material shows on every
            // toggle.
            return g.AddComponent<Interactive_Element_Toggle>().Set("imgState", new[] { Add<Image>("State", g.transform) }).Set("matImg", mats);
        }

        #region 랭킹
        static void BuildRanking(Transform parent, UI_TouchEvent te)
        {
            RankingManager rm = Add<RankingManager>("Ranking", parent);
            GameObject screen = Obj("Screen", rm.transform, false);
            rm.objScreen = screen;
            rm.Set("txtExplain", Add<TextMeshPro>("Explain", screen.transform));
            rm.Set("objThemaBtn", Objs("ThemaBtn", screen.transform, 2, false));
            // Empty, not null: no static fields to fill.
            rm.Set("textStaticField", new TextMeshProUGUI[0]);
            var rows = new RankingInfo[5];
            // Five ranking rows, plus one more row for the player's own rank.
            for (int i = 0; i < 5; i++) rows[i] = RankRow("Rank" + i, screen.transform);
            rm.Set("rankInfo", rows).Set("myRankInfo", RankRow("MyRank", screen.transform));

            RankingPopup popup = Add<RankingPopup>("Popup", rm.transform, false);
            GameObject grp = Obj("GrpImg", popup.transform);
            popup.Set("objGrade", Objs("Grade", popup.transform, 4, false)).Set("txtText", Add<TextMeshPro>("Text", popup.transform));
            // imgGrade holds the Before image first and the After image second.
            popup.Set("matGrade", Mats("Grade", 4)).Set("imgGrade", new[] { Add<Image>("Before", grp.transform), Add<Image>("After", grp.transform) }).Set("objGrpImg", grp);
            rm.Set("popup", popup);
            te.Set("rankManager", rm);
        }

        static RankingInfo RankRow(string name, Transform parent)
        {
            GameObject row = Obj(name, parent);
            row.AddComponent<Image>();
            RankingInfo info = row.AddComponent<RankingInfo>();
            var texts = new TextMeshPro[4];
            for (int i = 0; i < 4; i++) texts[i] = Add<TextMeshPro>("Text" + i, row.transform);
            info.Set("txtRankInfo", texts).Set("imgRank", Add<Image>("Grade", row.transform, false));
            // Each row gets its own four grade materials.
            info.Set("matGrade", Mats("Grade", 4)).Set("matLayout", Mat("Layout"));
            return info;
        }
        #endregion

        #region 게임 모드: Game_Player의 UI, 주문 아이콘, 목숨, 코인, 자리별 배달, 벨
        static void BuildGame(Game_Player gp, Transform parent)
        {
            // Game UI starts hidden.
            GameObject ui = Obj("GameUI", parent, false);
            gp.objGameUI = ui;
            gp.txtTimer = Add<TextMeshPro>("Timer", ui.transform);
            gp.txtStaticTimer = Add<TextMeshPro>("StaticTimer", ui.transform);
            var lifes = new Image[5];
            for (int i = 0; i < 5; i++) lifes[i] = Add<Image>("Life" + i, ui.transform);
            var tex = new Texture[6];
            // Six order textures, Order0 to Order5.
            for (int i = 0; i < 6; i++) tex[i] = new Texture { name = "Order" + i };
            gp.Set("objLife", lifes).Set("texArrOrder", tex).Set("tranParentOrder", Obj("Orders", ui.transform).transform);
            gp.animCoin = Add<Animator>("Coin", ui.transform);
            gp.animCoin.gameObject.AddComponent<CoinReceiver>().Set("parent", gp);
            gp.Set("animHeart", Add<Animator>("Heart", ui.transform));

            // 주문 아이콘 프리팹
            OrderIcon icon = Add<OrderIcon>("OrderInfo");
            Image img = Add<Image>("Image", icon.transform);
            img.material = Mat("Order");
            icon.Set("image", img).Set("text", Add<TextMeshPro>("Name", icon.transform)).Set("txtIndex", Add<TextMeshPro>("Index", icon.transform));
            GuestTimer gst = Add<GuestTimer>("Timer", icon.transform, false);
            Image fill = Add<Image>("Fill", gst.transform);
            fill.material = Mat("Fill");
            gst.Set("text", Add<TextMeshProUGUI>("Text", gst.transform)).Set("imgFill", fill);
            icon.gst = gst;
            // The same object is registered as a resource and assigned to pfbOrderInfo, so both
            // paths return one instance.
            Host.AddResource("Prefabs/OrderInfo", icon.gameObject);
            gp.Set("pfbOrderInfo", icon.gameObject);

            // 자리마다 음식을 놓을 곳과 배달 이펙트
            gp.objDeliveryParent = new GameObject[3];
            gp.objDeliveryEffect = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                Transform seat = Obj("Seat" + i, parent).transform;
                gp.objDeliveryParent[i] = Obj("Delivery", seat);
                gp.objDeliveryEffect[i] = Obj("Effect", seat, false);
            }
            gp.Set("objTrayEffect", Obj("TrayEffect", parent, false));

            // 벨: 씬의 Game_Player를 가리키니 씬에 있다
            GameObject bell = Obj("Bell", parent);
            Obj("Base", bell.transform).AddComponent<MeshRenderer>();
            // Top-level object, reached only through its resource path and objParticle.
            GameObject particle = Obj("BellParticle");
            Host.AddResource("Prefabs/BellParticle", particle);
            // -1 sets every bit, so every theme flag is included.
            bell.AddComponent<Bell>().Set("showState", (ThemaInfo_Bit)(-1)).Set("objParticle", particle).Set("tranChild", bell.transform).Set("gamePlayer", gp);
            bell.AddComponent<Interactive_Object>();
        }
        #endregion

        #region 일시정지 창과 i_* 버튼
        /// <summary>
        /// Each pause button is a grabbable object with a collider, a hover child and an
        /// Interactive_Object. It is included in every theme for both showing and picking.
        /// </summary>
        static T PauseButton<T>(string name, Transform parent) where T : ThrowObject_Renew
        {
            GameObject g = Obj(name, parent);
            g.AddComponent<BoxCollider>();
            // Kinematic, so physics never moves the button.
            g.AddComponent<Rigidbody>().isKinematic = true;
            T btn = g.AddComponent<T>();
            btn.Set("showState", (ThemaInfo_Bit)(-1)).Set("pickState", (ThemaInfo_Bit)(-1));
            btn.Set("HoverEffect", Obj("HoverEffect", g.transform, false));
            g.AddComponent<Interactive_Object>();
            return btn;
        }

        static void BuildPause(GameMgr mgr)
        {
            // A null parent puts the panel at the scene root. It starts inactive; mgr.pause holds
            // it.
            GameObject root = Obj("PausePanel", null, false);
            Pause pause = root.AddComponent<Pause>();
            CanvasGroup pop = Add<CanvasGroup>("PopPause", root.transform), close = Add<CanvasGroup>("PopClose", root.transform);
            pause.Set("pop_pause", pop.gameObject).Set("pop_close", close.gameObject);
            PauseButton<i_CloseBtn>("i_CloseBtn", pop.transform);
            PauseButton<i_returnMenu>("i_returnMenu", pop.transform);
            i_ExitBtn exit = PauseButton<i_ExitBtn>("i_ExitBtn", pop.transform);
            i_yes yes = PauseButton<i_yes>("i_yes", close.transform);
            i_no no = PauseButton<i_no>("i_no", close.transform);
            Collider[] answers = { yes.GetComponent<Collider>(), no.GetComponent<Collider>() };
            // The yes/no colliders start disabled, and the close popup starts fully transparent.
            foreach (Collider c in answers) c.enabled = false;
            // Exit and No share one answers array, so a change made through either one reaches the
            // same colliders.
            exit.Set("ExitPop", close).Set("PausePop", pop).Set("col_ans", answers);
            no.Set("ExitPop", close).Set("PausePop", pop).Set("col_ans", answers).Set("col_exitbtn", exit.GetComponent<Collider>());
            close.alpha = 0f;
            Btn("BtnReturnMenu", root.transform, pause.Btn_ReturnMenu);
            mgr.pause = root;
        }
        #endregion
    }
}
