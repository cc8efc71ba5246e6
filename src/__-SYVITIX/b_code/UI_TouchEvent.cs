/*
 * Drives a scene's main menu and switches the world between menu, study, practice, exam, game and
 * healing setups. Start loads the nickname and server address from the command line, and the play
 * settings from PlayerPrefs, into the static VRConfig, then shows the main menu. Button handlers
 * and theme or recipe selectors set VRConfig fields, fade the screen out, hide the menus through
 * InitUI, and start a coroutine. Each coroutine sets camera and render settings, moves the player
 * to a transPos anchor and toggles the theme, snow and door objects. It then fades back in and
 * hands control to a GameMgr method. OnMainMenu and OnMove_Menu reverse this and restore the menu
 * environment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using Lorvetix;

public class UI_TouchEvent : MonoBehaviour
{  
    [SerializeField]
    Material[] arrMatGrade;           // 등급에 대한 머테리얼 배열
    /// <summary>
    /// Indexed by VRConfig.thematype; every mode entry turns all of them off and then turns the
    /// selected one back on.
    /// </summary>
    [SerializeField]
    GameObject[] arrThemas;           // 테마에 대한 오브젝트 배열
    /// <summary>
    /// Walked with the same loop index as arrThemas, so it needs at least as many entries as
    /// arrThemas.
    /// </summary>
    [SerializeField]
    GameObject[] arrHealing;          // 힐링모드에 대한 오브젝트 배열
    /// <summary>
    /// Entry 0 is on in the menu and healing views, entry 1 in the study, exam and game views.
    /// </summary>
    [SerializeField]
    GameObject[] arrSnow;             // 눈 내리는 환경을 비활성화 하기 위해서 만든 배열
    /// <summary>
    /// Entry 1 is turned on only in healing mode; the study, exam and game entries and the
    /// main-menu return turn on entry 0 instead.
    /// </summary>
    [SerializeField]
    GameObject[] arrDoor;             // 문 유니티 코드로 구현

    [SerializeField]
    private GameObject objUI;         // UI 오브젝트
    [SerializeField]
    private GameObject objMenu;       // 메인 메뉴 오브젝트
    [SerializeField]
    private GameObject objSolo;       // 1인모드 선택 메뉴
    [SerializeField]
    private GameObject objThema;      // 테마 선택 UI 
    [SerializeField]
    private GameObject objFailed;     // 실패 UI.
    [SerializeField]
    private GameObject objSetting;    // 모드 설정 UI
    /// <summary>
    /// Turned on only by OnGame; the study, exam and healing entries hide it.
    /// </summary>
    [SerializeField]
    private GameObject objGame;       // 게임 모드 오브젝트(게임시작 대기 상태)

    public Vector3[] vecPosPlayer;    // 플레이어가 각 맵으로 이동할때 위치이동 하기위한 변수들
    /// <summary>
    /// Anchor 0 is the menu and healing spot, 1 the default study, exam and game spot, 2 the
    /// GuestSilsip spot and 3 the SelCoffeeSilsip spot.
    /// </summary>
    public Transform[] transPos;      // 플레이어가 각 맵으로 이동할때 위치이동 하기위한 변수들
    /// <summary>
    /// Entry 0 is used when returning to the menu and entry 1 when entering healing mode.
    /// </summary>
    public Transform[] transSystemUIPos; // 학습,시험 UI 트랜스폼 위치 배열

    [SerializeField]
    RankingManager rankManager;
    [SerializeField]
    TextMeshProUGUI textScore, textGrade;   // 점수, 등급 
    [SerializeField]
    Image imgGrade;                     // 등급에 대한 이미지

    [SerializeField]
    Interactive_Element_Toggle btnSilsip;   // 실습모드 버튼(선택을 위해)
    /// <summary>
    /// Indexed by VRConfig.thematype, so it needs one material per theme index.
    /// </summary>
    [SerializeField]
    private Material[] matSkybox;     // 테마별 스카이 머테리얼
    /// <summary>
    /// True while either the root menu UI or the ranking screen is visible; rankManager and its
    /// objScreen must be assigned.
    /// </summary>
    public bool Active_MenuUI
    {
        get
        {
            return objUI.activeSelf || rankManager.objScreen.activeSelf;
        }
    } // Active_MenuUI

    /// <summary>
    /// 프로세스 실행시 초기화 되는 부분
    /// 닉네임, 서버아이피는 커맨드 라인 파라미터로 불러옴
    /// 플레이 모드, 게임 타입, 점수, 등급 초기화
    /// </summary>
    private void Start()
    {
        // 오큘러스의 커맨드 라인 파라미터 사용하는 코드
        string[] args = System.Environment.GetCommandLineArgs();

        // GetCommandLineArgs puts the program path at index 0. Two entries therefore mean one user
        // argument, the nickname, and three mean server IP followed by nickname. With two entries
        // the server IP keeps whatever VRConfig already holds.
        if (args.Length == 2)
        {
            VRConfig.nickname = args[1];
        }
        else if (args.Length == 3)
        {
            VRConfig.nickname = args[2];
            VRConfig.serverip = args[1];
        }
        else
        {
            // Any other count, including extra arguments, falls back to a fixed nickname and
            // server address.
            VRConfig.nickname = "Student";
            VRConfig.serverip = "192.168.0.4";
        }
        

        // Play mode and game type come from PlayerPrefs; a missing key is seeded with 0 and saved
        // so that later runs find it.
        if (PlayerPrefs.HasKey("playmode"))
        {
            VRConfig.playmode = PlayerPrefs.GetInt("playmode");
        }
        else
        {
            VRConfig.playmode = 0;
            PlayerPrefs.SetInt("playmode", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey("gametype"))
        {
            VRConfig.gametype = PlayerPrefs.GetInt("gametype");
        }
        else
        {
            VRConfig.gametype = 0;
            PlayerPrefs.SetInt("gametype", 0);
            PlayerPrefs.Save();
        }

        // 시연 ON/OFF (설정의 실습 방식 토글이 저장)
        VRConfig.silsipmode = SaveData.GetOption(Setting.Demo);

        // The score is stored per nickname; for example, nickname "Student" uses the key
        // "Student_score", and a new nickname starts at 3000.
        if (PlayerPrefs.HasKey(VRConfig.nickname + "_score"))
        {
            VRConfig.longScore = PlayerPrefs.GetInt(VRConfig.nickname + "_score");
        }
        else
        {
            VRConfig.longScore = 3000;
            PlayerPrefs.SetInt(VRConfig.nickname + "_score", 3000);
            PlayerPrefs.Save();
        }

        // The grade is also keyed per nickname, but both branches leave VRConfig.grade at
        // ePassLevel.ELITE; only a missing key is written.
        if (PlayerPrefs.HasKey(VRConfig.nickname + "_grade"))
        {
            VRConfig.grade = PlayerPrefs.GetInt(VRConfig.nickname + "_grade");
            VRConfig.grade = (int)ePassLevel.ELITE;
        }
        else
        {
            VRConfig.grade = (int)ePassLevel.ELITE;
            PlayerPrefs.SetInt(VRConfig.nickname + "_grade", (int)ePassLevel.ELITE);
            PlayerPrefs.Save();
        }

        // The first start without a FirstRunning key clears the stored RankingScore once; setting
        // the flag keeps later starts from clearing it again.
        if (!PlayerPrefs.HasKey("FirstRunning"))
        {
            PlayerPrefs.DeleteKey("RankingScore");
            PlayerPrefs.SetInt("FirstRunning", 1);
        }

        // The menu is shown only after VRConfig is filled, because the menu handlers read these
        // values.
        Draw();


    } // Start

    /// <summary>
    /// 게임 시작시에 타이머에 대한 설정
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public string GetTimer(float time)
    {
        int minute;
        int second;

        // Splits the seconds into whole minutes and leftover whole seconds, dropping any fraction.
        // For example, 125.7 gives minute 2 and second 5, so the result is "02:05"; 6000 seconds
        // or more gives three-digit minutes.
        minute = (int)(time / 60);
        second = (int)(time - (minute * 60));

        return string.Format("{0:d2}:{1:d2}", minute, second);

    } // GetTimer

    /// <summary>
    /// 메인메뉴를 표시하기 위한 메소드
    /// </summary>
    private void Draw()
    {
        objMenu.SetActive(true);
    }

    /// <summary>
    /// UI 관련 오브젝트 간 전환을 수행하기 위해서 재정의
    /// 비활성화 시 오브젝트 상태를 확인하여 재구성
    /// </summary>
    private void OnDisable()
    {
        // Disabling this component closes the solo submenu so that it is not left open; the main
        // menu's active state is left as it was.
        if (objSolo.activeInHierarchy)
        {
            objSolo.SetActive(false);
        }

        if (objMenu.activeInHierarchy)
        {
            objMenu.SetActive(true);
        }
    }

    /// <summary>
    /// 각 버튼 터치 시 이벤트 처리
    /// 터치 시점에서 SetActive 처리하여 비활성화/활성화 처리
    /// </summary>
    /// <param name="index"></param>
    public void BtnEvent(int index)
    {
        // The int comes from the button bindings and is cast by position in ButtonInfo, so 10 is
        // Game and 11 is Exam; a value with no matching case does nothing.
        switch ((ButtonInfo)index)
        {
            // 노감지 모드 (혼자 하기)
            case ButtonInfo.Solo:

                // Leaving the main menu clears isGame; the solo menu opens only when playmode is
                // 0, and otherwise this case opens no submenu.
                objMenu.SetActive(false);
                VRConfig.isGame = false;
                // 도움모드
                if (VRConfig.playmode == 0)
                {
                    objSolo.SetActive(true);
                }
                break;

            //Start Thema 씬 나오고 게임이벤트
            case ButtonInfo.Thema:
                objMenu.SetActive(false);
                objThema.SetActive(true);
                break;

            case ButtonInfo.Game:
                // isGame is set and the theme menu hidden before the fade. Mode, UI reset and
                // OnGame run only after FadeOut completes. OnGame is started by its name string,
                // so renaming that coroutine breaks this call.
                VRConfig.isGame = true;
                objThema.SetActive(false);
                OVRScreenFadeCustom.instance.FadeOut(() =>
                {
                    VRConfig.gamemode = (int)Game_Mode.Game;
                    InitUI();
                    StartCoroutine("OnGame");
                });
                break;

            // 뒤로가기
            case ButtonInfo.Back:
                // Closes every submenu this class opens and returns to the main menu.
                objSolo.SetActive(false);
                objSetting.SetActive(false);
                objThema.SetActive(false);
                objMenu.SetActive(true);
                break;

            // 종료
            case ButtonInfo.Exit:
                // Application.Quit ends a player build and has no effect inside the editor.
                Application.Quit();
                break;

            // 설정
            case ButtonInfo.Setting:

                objMenu.SetActive(false);
                objSetting.SetActive(true);
                break;

            // 시험 모드
            case ButtonInfo.Exam:
                
                // After the fade, stops music and sets both VRConfig.gameno and GameMgr's theme
                // number to ExamSilsip before OnExam, which is also started by name.
                objMenu.SetActive(false);
                OVRScreenFadeCustom.instance.FadeOut(() =>
                {
                    GameMgr.GetInstance().StopBgm();
                    VRConfig.gamemode = (int)Game_Mode.Exam;
                    VRConfig.gameno = GameMgr.GetInstance().nCurThemaNo = (int)Verify.ExamSilsip;
                    InitUI();
                    StartCoroutine("OnExam");
                });
                break;

            // Prev, Next, Start, Online, Retry and ServerQuit are accepted but have empty cases.
            case ButtonInfo.Prev:
                break;

            case ButtonInfo.Next:
                break;

            // 시작 버튼
            case ButtonInfo.Start:
                break;

            case ButtonInfo.Online:
                break;

            case ButtonInfo.Retry:
                break;

            case ButtonInfo.ServerQuit:
                
                break;

        } // switch

    } // BtnEvent

    public void OnSelectSilsipRecipe(int themaNo)
    {
        // Stores the choice in both VRConfig.sceneno and GameMgr.nCurThemaNo. OnSilsipStudy reads
        // sceneno to pick the player spot, and OnSilsip later restarts from nCurThemaNo.
        VRConfig.sceneno = GameMgr.GetInstance().nCurThemaNo = themaNo;

        OVRScreenFadeCustom.instance.FadeOut(() =>
        {
            GameMgr.GetInstance().AllStopEffect();
            InitUI();
             // Started by its name string, like OnGame and OnExam, so the coroutine name must stay
             // in step.
             StartCoroutine("OnSilsipStudy");
        });

    }
    /// <summary>
    /// 실습모드
    /// 비활성화 되어 있던 맵에 대한 활성화 부분
    /// </summary>
    /// <returns></returns>
    IEnumerator OnSilsipStudy()
    {
        // The mode is set before the two-second wait, while the screen is still faded out, so
        // other code already sees Silsip.
        VRConfig.gamemode = (int)Game_Mode.Silsip;
        
        yield return new WaitForSeconds(2.0f);

        /// 플레이어를 찾아서 테마에 대한 위치정보를 받아서 해당 위치로 이동
        GameObject objPlayer  = GameObject.Find("Player");
        // GameObject.Find returns only an active object named Player; if there is none, the move
        // is skipped.
        if (objPlayer != null)
        {
            // GuestSilsip uses anchor 2, SelCoffeeSilsip anchor 3 and anything else anchor 1. The
            // anchors' local values are applied as world position and rotation, so those anchors
            // must sit where local and world coincide.
            if(VRConfig.sceneno == (int)Verify.GuestSilsip)
                objPlayer.gameObject.transform.SetPositionAndRotation(transPos[2].localPosition, transPos[2].localRotation);
            else if(VRConfig.sceneno == (int)Verify.SelCoffeeSilsip)
                objPlayer.gameObject.transform.SetPositionAndRotation(transPos[3].localPosition, transPos[3].localRotation);
            else
                objPlayer.gameObject.transform.SetPositionAndRotation(transPos[1].localPosition, transPos[1].localRotation);
        }
        GameMgr.GetInstance().AllStopEffect();

        // Study starts only after the fade-in completes.
        OVRScreenFadeCustom.instance.FadeIn(() => 
        {
           GameMgr.GetInstance().StartStudy();
        });
    }

    /// <summary>
    /// 테마에 대한 선택후 UI 변경사항 처리
    /// </summary>
    /// <param name="nThemaNo"></param>
    public void OnSelectThema(int nThemaNo)
    {
        // Stores the theme index that OnGame later uses for arrThemas and matSkybox, then reuses
        // the Game button path.
        VRConfig.thematype = nThemaNo;

        GameMgr.GetInstance().StopBgm();
        
        BtnEvent((int)ButtonInfo.Game);
    }

    /// <summary>
    /// 테마 힐링 모드 - 임시 코드
    /// </summary>
    public void OnHealingMode()
    {
        // Keeps the current VRConfig.thematype, and InitUI runs in the fade callback as well as
        // inside OnHealing.
        objThema.SetActive(false);
        OVRScreenFadeCustom.instance.FadeOut(() =>
        {
            VRConfig.gamemode = (int)Game_Mode.Healing;
            InitUI();
            StartCoroutine(OnHealing());
        });
    }

    /// <summary>
    /// 테마 힐링 모드 - 임시 코드
    /// </summary>
    /// <param name="nThemaNo"></param>
    public void OnSelectHealing(int nThemaNo)
    {
        // Mode and theme are set before the fade; the menus are hidden later by the InitUI call
        // inside OnHealing, after its three-second wait.
        VRConfig.gamemode = (int)Game_Mode.Healing;
        VRConfig.thematype = nThemaNo;
        objThema.SetActive(false);

        OVRScreenFadeCustom.instance.FadeOut(() =>
        {
            GameMgr.GetInstance().StopBgm();
            StartCoroutine(OnHealing());
        });
    }

    /// <summary>
    /// 시험,게임 모드에 대한 제한시간 적용 처리
    /// </summary>
    /// <param name="state"></param>
    public void SetUnlimitMode(bool state)
    {
        // true selects ePlayMode.Unlimit and false selects Normal; only VRConfig changes, and the
        // gametype PlayerPrefs key read in Start is not rewritten.
        VRConfig.gametype = state ? (int)ePlayMode.Unlimit : (int)ePlayMode.Normal;
    }

    /// <summary>
    /// 레시피 재받기
    /// </summary>
    /// <param name="themaNo"></param>
    public void OnSelectRecipe(int themaNo)
    {
        // Mutes the volume, records the recipe number in both places, stops effects and hides the
        // menus before OnStudy fades out.
        GameMgr.GetInstance().ChangeVolume(0f);
        VRConfig.sceneno = GameMgr.GetInstance().nCurThemaNo = themaNo;
        
        GameMgr.GetInstance().AllStopEffect();
        InitUI();
        OnStudy();

    } // OnSelectRecipe
    /// <summary>
    /// 게임 점수가 도달시 활성화 시키기 위한 부분
    /// </summary>
    /// <param name="score"></param>
    public void ShowRankUI(int score)
    {
        // Forwards to the RankingManager; CloseRankUI forwards the close in the same way.
        rankManager.ShowRankUI(score);
    }
    public void CloseRankUI()
    {
        rankManager.CloseRankUI();
    }
    /// <summary>
    /// 학습 모드인지 도움 모드인지 현재는 도움모드이지만, 값을 변경함으로써
    /// 도움모드로는 접속이 가능하지만 학습모드로는 접속할 수 없도록 구성
    /// 일정 시간 후 서서히 View로 시야를 표시하기 위한 액션 처리
    /// </summary>
    void OnStudy()
    {
        // Help mode needs playmode 0 with the Demo option off; any other combination gives Study.
        // The same test is repeated in the fade callback to choose StartStudy or StartThema, and
        // the option is read again at that time, so keep both tests in step.
        if ((VRConfig.playmode == 0) && (SaveData.GetOption(Setting.Demo)) == false)
        {
            VRConfig.gamemode = (int)Game_Mode.Help;
        }
        else
        {
            VRConfig.gamemode = (int)Game_Mode.Study;
        }

        OVRScreenFadeCustom.instance.FadeOut(() =>
        {
            GameObject objPlayer = GameObject.Find("Player");

            // Sets up the in-game environment: a far clip of 300 (menu views use 800), flat grey
            // ambient at intensity 0, the in-game post process and no fog. OnExam and OnGame set
            // the same values.
            Camera.main.farClipPlane = 300f;
            RenderSettings.skybox = matSkybox[VRConfig.thematype];
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
            RenderSettings.ambientLight = new Color(178f / 255f, 178f / 255f, 178f / 255f);
            RenderSettings.ambientIntensity = 0.0f;
            GameMgr.GetInstance().SetPostProcess(SceneState.InGame);
            RenderSettings.fog = false;

            if (objPlayer != null)
            {
                //비율이 작은 건물 포지션 위치 조절 커피벤치
                if (VRConfig.sceneno == (int)Verify.SelCoffeeSilsip)
                    objPlayer.gameObject.transform.SetPositionAndRotation(transPos[3].localPosition, transPos[3].localRotation);
                else if (VRConfig.sceneno == (int)Verify.GuestSilsip)
                    objPlayer.gameObject.transform.SetPositionAndRotation(transPos[2].localPosition, transPos[2].localRotation);
                else
                    objPlayer.gameObject.transform.SetPositionAndRotation(transPos[1].localPosition, transPos[1].localRotation);

            }
            // Turns every theme and healing object off by index, then turns only the selected
            // theme back on.
            for (int i = 0; i < arrThemas.Length; i++)
            {
                arrThemas[i].SetActive(false);
                arrHealing[i].SetActive(false);
            }

            // Study layout: snow entry 1 and door entry 0.
            arrSnow[0].SetActive(false);
            arrSnow[1].SetActive(true);
            arrDoor[0].SetActive(true);
            arrDoor[1].SetActive(false);

            arrThemas[VRConfig.thematype].SetActive(true);
            objGame.SetActive(false);

            // Help mode returns here, so StartThema runs only for Study.
            if ((VRConfig.playmode == 0) && (SaveData.GetOption(Setting.Demo)) == false)
            {
                GameMgr.GetInstance().StartStudy();
                return;
            }

            GameMgr.GetInstance().StartThema();
        });
    }

    //학습모드 메인으로 이동 처리를 처리하는 부분
    public void OnMove_Menu()
    {
        // Unlike OnMainMenu, this has no already-open guard and no timed delay.
        StartCoroutine(OnMenuUI());
    }

    public void OnMainMenu()
    {
        // Does nothing while the main menu is already showing.
        if (objMenu.activeSelf)
            return;

        StartCoroutine(OnMainMenuUI());
    }

    IEnumerator OnMainMenuUI()
    {
        // Waits a second and checks again, so a menu opened during the wait is not rebuilt.
        yield return new WaitForSeconds(1f);
        if (objMenu.activeSelf)
            yield break;

        GameMgr.GetInstance().AllStopEffect();

        Camera.main.farClipPlane = 800f;
        RenderSettings.skybox = matSkybox[VRConfig.thematype];

        // Menu layout: snow entry 0 and door entry 0.
        arrSnow[0].SetActive(true);
        arrSnow[1].SetActive(false);
        arrDoor[0].SetActive(true);
        arrDoor[1].SetActive(false);

        // Winter uses trilight ambient with fixed sky, equator and ground colors and the Main post
        // process. Beach uses the Island post process with fog, and other themes use Main without
        // fog. Both non-Winter cases share flat grey ambient. OnMenuUI and OnHealing repeat this
        // block, so edits belong in all three.
        if (VRConfig.thematype == (int)Thema.Winter)
        {
            RenderSettings.fog = false;
            GameMgr.GetInstance().SetPostProcess(SceneState.Main);
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
            RenderSettings.ambientSkyColor = new Color(13f / 255f, 26f / 255f, 88f / 255f);
            RenderSettings.ambientEquatorColor = new Color(80f / 255f, 88f / 255f, 105f / 255f);
            RenderSettings.ambientGroundColor = new Color(102f / 255f, 90f / 255f, 8f / 255f);
            RenderSettings.ambientIntensity = 0.0f;
        }
        else
        {
            if (VRConfig.thematype == (int)Thema.Beach)
            {
                GameMgr.GetInstance().SetPostProcess(SceneState.Island);
                RenderSettings.fog = true;
            }
            else
            {
                GameMgr.GetInstance().SetPostProcess(SceneState.Main);
                RenderSettings.fog = false;
            }

            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
            RenderSettings.ambientLight = new Color(178f / 255f, 178f / 255f, 178f / 255f);
            RenderSettings.ambientIntensity = 0.0f;
        }

        GameObject objPlayer = GameObject.Find("Player");

        if (objPlayer != null)
        {
            // Anchor 0 is the menu spot.
            objPlayer.gameObject.transform.SetPositionAndRotation(transPos[0].localPosition, transPos[0].localRotation);
        }



        // A second one-second wait comes before the menu is shown.
        yield return new WaitForSeconds(1f);

        if (!objUI.activeSelf)
        {
            objUI.SetActive(true);
        }

        objMenu.SetActive(true);

        // After the fade-in, sets volume to 0.25 and picks the music by casting thematype to
        // Sound_BGM, so that enum must follow the theme index order. gamemode is reset to None
        // last.
        OVRScreenFadeCustom.instance.FadeIn(() =>
        {
            GameMgr.GetInstance().ChangeVolume(0.25f);

            GameMgr.GetInstance().PlayBGM((Sound_BGM)VRConfig.thematype);

            VRConfig.gamemode = (int)Game_Mode.None;
        });
    }


    IEnumerator OnMenuUI()
    {
        // Waits one fixed-update step and does no fade-out of its own before changing the scene.
        yield return new WaitForFixedUpdate();

        Camera.main.farClipPlane = 800f;
        RenderSettings.skybox = matSkybox[VRConfig.thematype];

        // Only the snow objects are switched here; the doors keep whatever state the previous mode
        // set.
        arrSnow[0].SetActive(true);
        arrSnow[1].SetActive(false);

        if (VRConfig.thematype == (int)Thema.Winter)
        {
            GameMgr.GetInstance().SetPostProcess(SceneState.Main);
            RenderSettings.fog = false;

            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
            RenderSettings.ambientSkyColor = new Color(13f / 255f, 26f / 255f, 88f / 255f);
            RenderSettings.ambientEquatorColor = new Color(80f / 255f, 88f / 255f, 105f / 255f);
            RenderSettings.ambientGroundColor = new Color(102f / 255f, 90f / 255f, 8f / 255f);
            RenderSettings.ambientIntensity = 0.0f;
        }
        else
        {
            if (VRConfig.thematype == (int)Thema.Beach)
            {
                GameMgr.GetInstance().SetPostProcess(SceneState.Island);
                RenderSettings.fog = true;
            }
            else
            {
                GameMgr.GetInstance().SetPostProcess(SceneState.Main);
                RenderSettings.fog = false;
            }

            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
            RenderSettings.ambientLight = new Color(178f / 255f, 178f / 255f, 178f / 255f);
            RenderSettings.ambientIntensity = 0.0f;
        }


        GameObject objPlayer = GameObject.Find("Player");

        if (objPlayer != null)
        {
            objPlayer.gameObject.transform.SetPositionAndRotation(transPos[0].localPosition, transPos[0].localRotation);
        }

        // Moves the system UI to the menu slot, entry 0.
        UISystemR.OffsetMove(transSystemUIPos[0].position, transSystemUIPos[0].rotation);

        // gamemode still holds the mode being left, because it is cleared only in the fade-in
        // callback. Help or Study reopens the solo menu, Game reopens the theme menu, and Silsip,
        // Exam or any other mode reopens the main menu.
        if (VRConfig.gamemode == (int)Game_Mode.Help || VRConfig.gamemode == (int)Game_Mode.Study)
        {
            if (!objUI.activeSelf)
            {
                objUI.SetActive(true);
            }

            objSolo.SetActive(true);
        }
        else if (VRConfig.gamemode == (int)Game_Mode.Game)
        {
            if (!objUI.activeSelf)
            {
                objUI.SetActive(true);
            }

            objThema.SetActive(true);
        }
        else
        {
            if (!objUI.activeSelf)
            {
                objUI.SetActive(true);
            }

            objMenu.SetActive(true);
        }

        OVRScreenFadeCustom.instance.FadeIn(() =>
        {
            VRConfig.gamemode = (int)Game_Mode.None;
        });
    }
    /// <summary>
    /// 시험모드 스크린 페이드 처리 
    /// </summary>
    /// <returns></returns>
    IEnumerator OnExam()
    {
        // Waits a second before rebuilding the scene for the exam.
        yield return new WaitForSeconds(1f);

        GameObject objPlayer = GameObject.Find("Player");

        Camera.main.farClipPlane = 300f;
        RenderSettings.skybox = matSkybox[VRConfig.thematype];

        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(178f / 255f, 178f / 255f, 178f / 255f);
        RenderSettings.ambientIntensity = 0.0f;
        GameMgr.GetInstance().SetPostProcess(SceneState.InGame);
        RenderSettings.fog = false;

        if (objPlayer != null)
        {
            objPlayer.gameObject.transform.SetPositionAndRotation(transPos[1].localPosition, transPos[1].localRotation);
        }

        // The study UI is hidden so that it does not show during the exam.
        if (GameMgr.GetInstance().objStudyUI.activeSelf)
        {
            GameMgr.GetInstance().objStudyUI.SetActive(false);
        }

        // GameObject.Find returns only active objects and one match per name, so each of the four
        // names removes at most one object; Destroy takes effect at the end of the frame.
        // OnHealing and OnGame repeat this cleanup.
        GameObject Room = GameObject.Find("Room");
        GameObject Ani_Room = GameObject.Find("Ani_Room");
        GameObject Exam_Room = GameObject.Find("Exam_Room");
        GameObject Free_Room = GameObject.Find("Free_Room");

        if (Room != null)
        {
            Destroy(Room);
        }

        if (Ani_Room != null)
        {
            Destroy(Ani_Room);
        }

        if (Exam_Room != null)
        {
            Destroy(Exam_Room);
        }
        if (Free_Room != null)
        {
            Destroy(Free_Room);
        }

        for (int i = 0; i < arrThemas.Length; i++)
        {
            arrThemas[i].SetActive(false);
            arrHealing[i].SetActive(false);
        }

        arrSnow[0].SetActive(false);
        arrSnow[1].SetActive(true);
        arrDoor[0].SetActive(true);
        arrDoor[1].SetActive(false);

        arrThemas[VRConfig.thematype].SetActive(true);
        // The cook is spawned after the theme is enabled; the game wait UI stays hidden in exam
        // mode.
        GameMgr.GetInstance().SpawnCook();
        objGame.SetActive(false);
        OVRScreenFadeCustom.instance.FadeIn(() =>
        {
            // The exam begins only after the fade-in completes.
            GameMgr.GetInstance().PlayExam();
        });
    }
    /// <summary>
    /// 힐링 모드 시 각 맵에 대한 위치 이동 처리
    /// </summary>
    /// <returns></returns>
    IEnumerator OnHealing()
    {
        // The three-second wait runs before any scene change.
        yield return new WaitForSeconds(3f);

        // Hides the menus, which the OnSelectHealing path has not done before fading.
        InitUI();
        GameObject objPlayer = GameObject.Find("Player");

        Camera.main.farClipPlane = 800f;
        RenderSettings.skybox = matSkybox[VRConfig.thematype];


        if (VRConfig.thematype == (int)Thema.Winter)
        {
            GameMgr.GetInstance().SetPostProcess(SceneState.Main);
            RenderSettings.fog = false;
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
            RenderSettings.ambientSkyColor = new Color(13f / 255f, 26f / 255f, 88f / 255f);
            RenderSettings.ambientEquatorColor = new Color(80f / 255f, 88f / 255f, 105f / 255f);
            RenderSettings.ambientGroundColor = new Color(102f / 255f, 90f / 255f, 8f / 255f);
            RenderSettings.ambientIntensity = 0.0f;
        }
        else
        {
            if (VRConfig.thematype == (int)Thema.Beach)
            {
                GameMgr.GetInstance().SetPostProcess(SceneState.Island);
                RenderSettings.fog = true;
            }
            else
            {
                GameMgr.GetInstance().SetPostProcess(SceneState.Main);
                RenderSettings.fog = false;
            }

            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
            RenderSettings.ambientLight = new Color(178f / 255f, 178f / 255f, 178f / 255f);
            RenderSettings.ambientIntensity = 0.0f;
        }

        if (objPlayer != null)
        {
            objPlayer.gameObject.transform.SetPositionAndRotation(transPos[0].localPosition, transPos[0].localRotation);
        }


        // Moves the system UI to the healing slot, entry 1.
        UISystemR.OffsetMove(transSystemUIPos[1].position, transSystemUIPos[1].rotation);

        if (GameMgr.GetInstance().objStudyUI.activeSelf)
        {
            GameMgr.GetInstance().objStudyUI.SetActive(false);
        }

        GameObject Room = GameObject.Find("Room");
        GameObject Ani_Room = GameObject.Find("Ani_Room");
        GameObject Exam_Room = GameObject.Find("Exam_Room");
        GameObject Free_Room = GameObject.Find("Free_Room");

        if (Room != null)
        {
            Destroy(Room);
        }

        if (Ani_Room != null)
        {
            Destroy(Ani_Room);
        }

        if (Exam_Room != null)
        {
            Destroy(Exam_Room);
        }
        if (Free_Room != null)
        {
            Destroy(Free_Room);
        }

        for (int i = 0; i < arrThemas.Length; i++)
        {
            arrThemas[i].SetActive(false);
            arrHealing[i].SetActive(false);
        }

        // Healing layout: door entry 1 on, door entry 0 off and snow entry 0 on; this is the only
        // place door entry 1 is turned on.
        arrDoor[0].SetActive(false);
        arrDoor[1].SetActive(true);

        arrSnow[0].SetActive(true);
        arrSnow[1].SetActive(false);

        arrThemas[VRConfig.thematype].SetActive(true);
        // The healing object shares the theme index, so arrHealing needs an entry at
        // VRConfig.thematype.
        arrHealing[VRConfig.thematype].SetActive(true);

        objGame.SetActive(false);
        OVRScreenFadeCustom.instance.FadeIn(() =>
        {
            GameMgr.GetInstance().HeallingMode();
        });
    }
    /// <summary>
    /// 게임모드 시 각 맵 위치 이동 처리
    /// </summary>
    /// <returns></returns>
    IEnumerator OnGame()
    {
        // Waits one fixed-update step before rebuilding the scene for the game.
        yield return new WaitForFixedUpdate();

        GameObject objPlayer = GameObject.Find("Player");

        Camera.main.farClipPlane = 300f;
        RenderSettings.skybox = matSkybox[VRConfig.thematype];

        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(178f / 255f, 178f / 255f, 178f / 255f);
        RenderSettings.ambientIntensity = 0.0f;
        GameMgr.GetInstance().SetPostProcess(SceneState.InGame);
        RenderSettings.fog = false;

        if (objPlayer != null)
        {
            objPlayer.gameObject.transform.SetPositionAndRotation(transPos[1].localPosition, transPos[1].localRotation);
        }

        if (GameMgr.GetInstance().objStudyUI.activeSelf)
        {
            GameMgr.GetInstance().objStudyUI.SetActive(false);
        }

        GameObject Room = GameObject.Find("Room");
        GameObject Ani_Room = GameObject.Find("Ani_Room");
        GameObject Exam_Room = GameObject.Find("Exam_Room");
        GameObject Free_Room = GameObject.Find("Free_Room");

        if (Room != null)
        {
            Destroy(Room);
        }

        if (Ani_Room != null)
        {
            Destroy(Ani_Room);
        }

        if (Exam_Room != null)
        {
            Destroy(Exam_Room);
        }
        if (Free_Room != null)
        {
            Destroy(Free_Room);
        }

        for (int i = 0; i < arrThemas.Length; i++)
        {
            arrThemas[i].SetActive(false);
            arrHealing[i].SetActive(false);
        }


        arrSnow[0].SetActive(false);
        arrSnow[1].SetActive(true);

        arrDoor[0].SetActive(true);
        arrDoor[1].SetActive(false);

        arrThemas[VRConfig.thematype].SetActive(true);

        // Game mode always sets GameMgr's theme number to ShotEx2 before spawning, replacing any
        // earlier recipe choice.
        GameMgr.GetInstance().nCurThemaNo = (int)ThemaInfo.ShotEx2;
        GameMgr.GetInstance().SpawnCook();

        objGame.SetActive(true);      // 게임 대기 상태 UI

        OVRScreenFadeCustom.instance.FadeIn(() =>
        {
            GameMgr.GetInstance().PlayGame();
        });
    }

    /// <summary>
    /// UI 초기화 처리
    /// </summary>
    public void InitUI()
    {
        // AllDetach runs before the menus are hidden. objThema and objSetting are not touched
        // here, so callers hide those themselves.
        GameMgr.GetInstance().AllDetach();
        objMenu.SetActive(false);
        objSolo.SetActive(false);
        objUI.SetActive(false);
    }

    private void DrawUI()
    {
        if (!objUI.activeSelf)
        {
            objUI.SetActive(true);
        }

        GameMgr.GetInstance();
    }

    /// <summary>
    /// 실습 모드 다시 시작 처리
    /// </summary>
    public void OnSilsip()
    {
        // Restarts practice with the theme number last stored in GameMgr, through the same fade
        // and coroutine as a fresh selection.
        OnSelectSilsipRecipe(GameMgr.GetInstance().nCurThemaNo);
    }

    /// <summary>
    /// 다시 듣기 부분 처리
    /// </summary>
    public void Replay()
    {
        // Re-runs OnSelectRecipe with the current number, which mutes the volume again and repeats
        // the full study setup.
        OnSelectRecipe(GameMgr.GetInstance().nCurThemaNo);

    }


    /// <summary>
    /// Each label table holds a Korean row at index 0 and an English row at index 1, with labels in
    /// the same order in both rows.
    /// </summary>
    string[][] strMenu = new string[][] { new string[] { "모드 선택", "설정", "종료", "학습모드", "자유모드", "시험모드" },
                                           new string[] { "Mode Select", "Setting", "Exit", "Training\nMode", "Game\nMode", "Exam\nMode" } };
    string[][] strSetting = new string[][] { new string[] { "설정", "자유모드", "6분 모드", "무한 모드", "뒤로가기" },
                                             new string[] { "Setting", "Game Mode", "6 Minutes", "Infinite", "Back" } };

    string[][] strSingle =  new string[][] { new string[] { "학습 선택", "사전준비", "에스프레소\n만들기", "따듯한\n아메리카노\n만들기", "아이스\n아메리카노\n만들기", 
                                             "우유 스티밍", "카푸치노\n만들기", "카라멜\n마끼아또\n만들기", "카페모카\n만들기", "정리정돈", "설거지", "주문응대", "뒤로가기" },
                                             new string[] { "Select", "Preparation", "Esspresso", "Hot\nAmericano", "Iced\nAmericano", "Steaming\nMilk", 
                                             "Cappuchino", "Caramel\nMacchiato", "Cafe\nMocha", "Cleaning", "Washing\nDishes", "Taking\nan Order", "Back" } };
    string[][] strOnline =  new string[][] { new string[] { "서버 접속 중", "명령 대기중", "접속 실패", " 접속 끊어짐" },
                                             new string[] { "Connecting to server...", "Waiting for command..", "Connection failure", "Server disconnected" } };
    string[][] strThema =  new string[][] { new string[] { "테마 선택", "멋진도시", "열대해변", "겨울왕국", "멋진도시\n무한모드", "열대해변\n무한모드", "겨울왕국\n무한모드", "열대해변\n힐링모드", "겨울왕국\n힐링모드", "뒤로가기" },
                                             new string[] { "테마 선택", "멋진도시", "열대해변", "겨울왕국", "멋진도시\n무한모드", "열대해변\n무한모드", "겨울왕국\n무한모드", "열대해변\n힐링모드", "겨울왕국\n힐링모드", "Back" } };
    string[][] strGrade =  new string[][] { new string[] { "교육생", "2급 바리스타", "1급 바리스타", "커피왕" },
                                             new string[] { "교육생", "2급 바리스타", "1급 바리스타", "커피왕" } };

    /// <summary>
    /// The member order defines the ints BtnEvent receives, from Solo 0 to Thema 12, so inserting
    /// or reordering members changes what every button index means.
    /// </summary>
    public enum ButtonInfo
    {
        Solo,
        Back,
        Prev,
        Next,
        Start,
        Online,
        Retry,
        Setting,
        Exit,
        ServerQuit,
        Game,
        Exam,
        Thema
    }
}
