/*
 * Central MonoBehaviour for the VR café training scenes. It spawns the room prefab for the current
 * mode and runs the demonstration, practice ("Silsip"), exam and guest-serving game flows as
 * coroutines, forwarding most sound requests to SoundMgr. Other scripts reach it through
 * GetInstance and report pickups, successes and failures; these update nResult_Success and
 * nResult_Failed, which Result turns into a 1–5 rank using nThemaScoreCnt as each theme's target.
 * Theme changes and restarts follow one order: destroy every room object found by name, call
 * SpawnCook (often delayed by Invoke), then let StartThema or StartStudy load sounds and theme
 * objects. The running flow coroutine is kept in corPlay so menu and next-theme actions can stop
 * it, and VRConfig's static gamemode, playmode and isServer fields pick the branch in most
 * methods.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Rendering;

public class GameMgr : MonoBehaviour
{
    [SerializeField] UI_TouchEvent touchEvent       = null;

    /// <summary>
    /// Keyed by an int id; nothing in this class reads or writes it, so any use comes from other
    /// scripts through this public field.
    /// </summary>
    public Dictionary<int, GameObject> in_tray_object = new Dictionary<int, GameObject>();

    /// <summary>
    /// Both grabbers; RestartThema calls GrabEnd_Public on every element before the room holding
    /// the grabbed objects is destroyed.
    /// </summary>
    public OVRGrabber_Custom[]                      hands;                                 //     [Renew]

    /// <summary>
    /// One post-process volume per SceneState value, indexed by the enum's integer value;
    /// SetPostProcess keeps exactly one of them active.
    /// </summary>
    [SerializeField] public GameObject[]            objPostProcess;


    [SerializeField] private GameObject             objReady                    = null;     //  준비 UI
    [SerializeField] private Animator               aniReady                    = null;     //  준비 애니메이션

    #region [GameObject] Thema List
    public GameObject                               objBoom                     = null;     // 폭발

    public GameObject                               objCommonNextEffect         = null;     // 챕터 변경 선물

    public Transform                                transParentGuest            = null;     // 손님 부모
    public GameObject                               transParentTray             = null;     // 트레이 부모

    public GameObject                               objTrayIn                   = null;     // 트레이에 넣은 시럽 or 드리즐 
    /// <summary>
    /// Set through SetTray or SetTrayObject and read back by GetUseTray; nothing else in this class
    /// changes it.
    /// </summary>
    private bool                                    isUseTray;                              //  트레이에 설탕 넣기
    /// <summary>
    /// Becomes true when GameLoop finishes a game; it ends EarnCoinEvent's loop and, in Exam, stops
    /// the countdown without calling examTray.Result a second time.
    /// </summary>
    public bool                                     isResult                    = false;    //  결과 표시 여부
    public bool                                     isHealingLaser              = false;    //  힐링모드 

    private bool                                    isGas_Pan                   = false;
    private bool                                    isGas_Pot                   = false;

    /// <summary>
    /// Only SetOrder increments this counter, and it never resets it.
    /// </summary>
    public int                                      nOrderCnt                   = 0;        //  주문 순서                                                                                                                       
    public int                                      nEarnCoin                   = 0;        //  코인 보상
    public int                                      nGameScore                  = 0;        //  시험 점수

    /// <summary>
    /// Eighteen entries made of the same six-value block three times.
    /// </summary>
    int[] nThemaCnt                                                             = new int[] { 6, 7, 4, 7, 7, 7,
                                                                6, 7, 4, 7, 7, 7,
                                                                6, 7, 4, 7, 7, 7 };


    #endregion

    #region [GameObject] 게임 캐쉬객체
    /// <summary>
    /// Serialized player; GameLoop, GameTimer and EarnCoinEvent read its life, timers, coin flag
    /// and order lists directly.
    /// </summary>
    [SerializeField]    private Game_Player        player;                                 //  플레이어

    /// <summary>
    /// Filled by SpawnCook only in Game mode, from every prefab under "Guest/&lt;theme name&gt;";
    /// Create_Guest picks from this array.
    /// </summary>
    GameObject[]                                    prefabGuest;
    #endregion

    #region [Sound]    
    [SerializeField] private SoundMgr               soundMgr                    = null;                                // 사운드    
    #endregion

    #region [Object] Food, sandwich, Thema_Menu
    [SerializeField] private GameObject             objDish                     = null;
    [SerializeField] private GameObject             objSandwich                 = null;

    [SerializeField] private GameObject             objThema                    = null;
    /// <summary>
    /// Last object passed to PickUp; the teardown paths destroy it so a held object does not
    /// survive into the next room.
    /// </summary>
    GameObject curAttchObj;
    GameObject moveObj; //  집는 즉시 플레이어를 따라다니게 하는 오브젝트                             
    #endregion

    #region [Class] 테마 클래스 목록
    /// <summary>
    /// The active theme component, chosen by Init_Food_ingredients from nCurThemaNo; ShowHint asks
    /// it for hint objects in the Steaming and Learning themes.
    /// </summary>
    public ThemaMgr                                 nCurThema;

    public ThemaMgr[]                               arrThemas;

    public Animator                                 aniAlbaGirl;
    #endregion

    #region [Object] manager
    /// <summary>
    /// Replaced every time SpawnCook instantiates a room prefab, so any object lookup made before
    /// the first spawn has no manager to use.
    /// </summary>
    private ObjectManager                           objManager;
    /// <summary>
    /// Assigned only when SpawnCook builds the exam room; in other modes it keeps whatever value it
    /// had before, possibly null.
    /// </summary>
    private ExamTray                                examTray;

    #endregion

    /// <summary>
    /// Set by Success and SuccessPlay; while true, FailPlay neither counts a failure nor plays its
    /// sound.
    /// </summary>
    public bool                                     isEventExplain              = false;    // 설명중


    #region [Renew] 학습하기, 1~10번 다시시작 구분자
    [SerializeField] TextMeshProUGUI[]              txtStudyBtn;                            //  학습하기 대화 목록들

    /// <summary>
    /// Written by other scripts; GameMgr keeps no logic of its own on these two values.
    /// </summary>
    public int                                      nCurNetworkStepNo           = -1;       //  서버를 위한 StepNo
    public int                                      nCurNetworkStepTry          = -1;       //  마지막 네트워크 단계

    public int                                      nResult_Success             = 0;
    public int                                      nResult_Failed              = 0;

    const int                                       FAIL_DELAY_TIME             = 5;        //  Fail 딜레이 초
    /// <summary>
    /// Counts down in Update once FailPlay starts it; a second failure inside this window plays the
    /// fail sound but is not counted again.
    /// </summary>
    float                                           fFailDelay                  = 0f;       //  Fail 딜레이 카운터
    bool                                            isFailDelay                 = false;    //  Fail 딜레이
    #endregion


    const int                                       nMaxSlice                   = 4;        //  슬라이스 최대 개수
    const int                                       nMaxStore                   = 6;        //  슬라이스 최대 보관 개수
    

    /// <summary>
    /// This and the three tomato fields below are not read or written anywhere in this class.
    /// </summary>
    int[]                                           nTomatoInfo                 = new int[2];
    int                                             nTomatoStoreCount;
    
    int                                             nTomatoSliceCount;                      //  슬라이스 개수
    bool                                            isTomatoSlice;

    /// <summary>
    /// Cached by GetInstance after the first successful lookup of the "GameManager" object.
    /// </summary>
    private static GameMgr                          instance                    = null;


    #region Get: get functions
    /// <summary>
    /// Delegate types only; no field or method in this class uses them.
    /// </summary>
    public delegate int                             GetStepNo                   ();
    public delegate int                             GetThemaNo                  ();


    /// <summary>
    /// True while the menu UI, the replay panel or the exam tray's UI is open; the exam tray only
    /// counts once an exam room has been spawned and examTray is set.
    /// </summary>
    public bool                                     Active_MenuUI {
        get {
            return uiMgr.Active_MenuUI || objReplay.activeSelf || (examTray != null ? examTray.bActiveUI() : false);
        }
    }
    #endregion

    #region Post Process
    /// <summary>
    /// Turns every volume off and then turns on the one at the enum's index, so the array must be
    /// at least as long as the largest SceneState value plus one.
    /// </summary>
    public void SetPostProcess(SceneState type) {
        for (int i = 0; i < objPostProcess.Length; i++)
            objPostProcess[i].SetActive(false);

        objPostProcess[(int)type].SetActive(true);
    }
    #endregion


    #region Get: GetPlayer: 플레이어 컴포넌트 획득
    public Game_Player GetPlayer() {
        return player;
    }
    #endregion
    #region Static: Instance: GetInstance: 인스턴스 획득
    /// <summary>
    /// Looks up the "GameManager" object the first time it is called. If that object is missing or
    /// inactive, null is returned and nothing is cached, so the next call searches again.
    /// </summary>
    public static GameMgr GetInstance() {
        if (instance == null) {
            GameObject gameMgr = GameObject.Find("GameManager");

            if (gameMgr != null && gameMgr.activeInHierarchy == true) {
                instance = gameMgr.GetComponent<GameMgr>();
            }
        }
        return instance;
    }
    #endregion

    #region 20220928 Add: 문열기 관련
    bool isAttachTongs = false;                                 //  집게 파지
    GameObject objAttchLeft = null, objAttchRight = null;

    bool                                            Can_PlayEffect2 = false;
    #endregion

    #region Get_Thema_Score: 테마별 시험 점수 획득
    /// <summary>
    /// 시험 점수 획득
    /// </summary>
    public int GetThemaScore(int themano) {
        // Index must be a theme number from 0 to 10; for example theme 1 returns 5, the number of
        // successes Result treats as a full score.
        return nThemaScoreCnt[themano];
    }
    #endregion
    /// <summary>
    /// Successes needed for a perfect score, one per theme number 0–10; its length also bounds
    /// Next_Study, IsNext and NextThema.
    /// </summary>
    int[] nThemaScoreCnt                            = new int[] {
        10, 5,  7,  7,  6,  10, 13, 13, 4,  14,    2
    };

    /// <summary>
    /// Shown by StudyFree and Exam when their timed phase begins.
    /// </summary>
    public GameObject                               objStudyUI                  = null;

    [SerializeField] private UI_TouchEvent          uiMgr = null;
    #region [2022-08-19] Pot Gauge

    /// <summary>
    /// Fetched and enabled by GameLoop; GetGuest returns this reference.
    /// </summary>
    Guest_Manager                                   guestManager;
    [SerializeField] Image                          imgPot                      = null;

    float curTime                                                               = 0f;
    /// <summary>
    /// Not read anywhere in this class; DrawPotGauge only sets curTime and shows the image.
    /// </summary>
    const int                                       MAX_GAUGE_TIME              = 3;
    #endregion

    #region [Renew]    
    public Text                                     txtTimer                    = null;
    public Text                                     txtSilsp                    = null;
    
    float                                           curTimer                    = 0f;
    float                                           curLimitTimer               = 0f;

    /// <summary>
    /// Blocks a second RePlay until SpawnCook or Clear resets it, so repeated button presses
    /// restart the theme only once.
    /// </summary>
    bool                                            isReplay                    = false;                                        //  재실행 여부
    bool                                            isNextStudy                 = false;                                        //  다음 시연 방식 여부
    


    public bool                                     isPause                     = false;

    /// <summary>
    /// Row chosen by VRConfig.nLanguage: row 0 holds Korean labels and row 1 English. Columns 0 and
    /// 1 are the mode captions ShowScreen uses; columns 2 and 3 label the study buttons in Start.
    /// </summary>
    string[][] strStudyMsg                                              = new string[][] {
        new string[] { "시연 중", "실습 중", "시연 반복", "직접 실습" },
        new string[] { "Demonstrating", "Practicing", "Replay\nDemonstration", "Immediate\npractice" },
    };

    #region [GameObject] UI    
    [SerializeField] AniRoom                        aniRoom                     = null;         //  실제 게임상 몸이 없는 애니메이션
    [SerializeField] GameObject                     objReplay                   = null;         //  다시보기 UI

    [SerializeField] GameObject                     objShowScreen               = null;
    [SerializeField] GameObject[]                   objGameTimer                = null;

    [SerializeField] TextMeshProUGUI                txtScreen                   = null;
    #endregion
    #endregion

    #region Timer: 실습/시험 타이머
    /// <summary>
    /// Splits seconds into whole minutes and leftover whole seconds; for example 125.7 gives minute
    /// 2 and second 5, which formats as "02:05".
    /// </summary>
    public string GetTimer(float time)
    {
        int minute = (int)(time / 60f);
        int second = (int)(time - minute * 60);

        return string.Format("{0:00}:{1:00}", minute, second);
    }

    /// <summary>
    /// Every assignment also rewrites txtTimer, so the countdown and count-up loops refresh the
    /// on-screen clock just by changing this value.
    /// </summary>
    public float CurrentLimitTimer
    {
        get { return curLimitTimer; }
        set
        {
            curLimitTimer = value;
            txtTimer.text = GetTimer(curLimitTimer);
        }
    }
    #endregion

    #region StudyFree: 직접 실습
    /// <summary>
    /// Stored in corPlay so NextThema and ThemaMenu can stop this particular coroutine as well as
    /// calling StopAllCoroutines.
    /// </summary>
    public void CallStudyFree()
    {
        corPlay = StudyFree();
        StartCoroutine(corPlay);
    }

    /// <summary>
    /// Timed free practice. It plays the intro sound and, in the Order theme, the POS animation
    /// plus the voice line for the random order. It then shows the hint and counts up until the
    /// result screen becomes active, 600 seconds pass, or isRestartSilsip is raised.
    /// </summary>
    IEnumerator StudyFree()
    {
        Debug.Log("StudyFree Call");

        CurrentLimitTimer = 0f;

        // Found by name each run; a missing "GameResult" object throws on GetComponent before the
        // null check below is reached.
        GameResult result = GameObject.Find("GameResult").GetComponent<GameResult>();

        objStudyUI.SetActive(true);

        if (result == null)
            Debug.Log("result null");

        soundMgr.PlayFreeSound(1);

        if (nCurThemaNo == (int)ThemaInfo.Order)
        {
            PosManager posmanager = objManager.GetPosManager();
            // Order number drawn earlier by RandomOrder in StartFreeStudy; it selects free sound
            // index 1 + ordernum, so order 2 plays sound 3.
            int ordernum = posmanager.GetOrderNum();

            float delay = soundMgr.GetFreeLength(0) + 1f;
            yield return new WaitForSeconds(delay);

            posmanager.ShowAni();
            soundMgr.PlayFreeSoundIdx(1 + ordernum);

            delay = soundMgr.GetFreeLength(1 + ordernum) + 2f;
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return new WaitForSeconds(soundMgr.GetFreeLength(0) + 1f);
        }

        ShowHint();

        // Clears a flag left over from an earlier run; otherwise the loop below would end on its
        // first frame.
        if (isRestartSilsip)
            isRestartSilsip = false;

        do
        {
            // Counts up in real frame time; the 600-second cap gives the practice a ten-minute
            // limit.
            CurrentLimitTimer += Time.deltaTime;
            yield return null;

        } while (!result.GetActivity() && CurrentLimitTimer < 600f && !isRestartSilsip);

        txtTimer.text = string.Empty;

        // Only a run that ended without a result and without a requested restart counts as a
        // failure. It then restarts the theme after 3 seconds, except when playmode is 1.
        if (!result.GetActivity() && !isRestartSilsip && VRConfig.playmode != 1)
        {
            nResult_Failed++;
            Invoke("RestartThema", 3f);
        }
        else
        {
            // A requested restart is consumed here so that the next StudyFree run starts with the
            // flag cleared.
            isRestartSilsip = false;
        }

        yield return null;
    }
    #endregion

    #region Exam: 시험 진행
    /// <summary>
    /// Exam countdown from 600 seconds. It waits for the first two intro sounds plus 3 seconds,
    /// then counts down each frame, announcing the remaining time once at each threshold. Once the
    /// countdown ends it asks the exam tray to grade, unless a result was already shown.
    /// </summary>
    IEnumerator Exam()
    {
        CurrentLimitTimer = 600f;

        isQuitExam = false;
        isResult = false;

        objStudyUI.SetActive(true);

        soundMgr.PlayExamSound();

        // One-shot flags so each time announcement plays only once per exam.
        bool five_minute = false;
        bool three_minute = false;
        bool two_minute = false;
        bool one_minute = false;
        bool thirty_second = false;

        yield return new WaitForSeconds(soundMgr.GetFreeLength(0) + soundMgr.GetFreeLength(1) + 3f);

        do
        {
            CurrentLimitTimer -= Time.deltaTime;
            yield return null;

            // Thresholds sit one second above 5, 3, 2, 1 minute and 30 seconds, so each
            // announcement starts just before the round figure appears on the clock. Because this
            // is an else-if chain, at most one announcement fires per frame.
            if (CurrentLimitTimer <= 301f && !five_minute)
            {
                five_minute = true;
                soundMgr.PlayFreeSoundIdx(2);
            }
            else if (CurrentLimitTimer <= 181f && !three_minute)
            {
                three_minute = true;
                soundMgr.PlayFreeSoundIdx(3);
            }
            else if (CurrentLimitTimer <= 121f && !two_minute)
            {
                two_minute = true;
                soundMgr.PlayFreeSoundIdx(4);
            }
            else if (CurrentLimitTimer <= 61f && !one_minute)
            {
                one_minute = true;
                soundMgr.PlayFreeSoundIdx(5);
            }
            else if (CurrentLimitTimer <= 31f && !thirty_second)
            {
                thirty_second = true;
                soundMgr.PlayFreeSoundIdx(6);
            }

        } while (CurrentLimitTimer > 0f && !isQuitExam && !isResult);

        // When isResult is already true the tray has produced the result, so Result is only called
        // on timeout or quit.
        if (!isResult)
        {
            txtTimer.text = string.Empty;
            examTray.Result();
        }
    }
    #endregion

    /// <summary>
    /// Forces the espresso theme in Study mode, starts it and loads its sounds, then sets the score
    /// to 100.
    /// </summary>
    public void BugTest()
    {
        nCurThemaNo = (int)ThemaInfo.Espresso;
        VRConfig.gamemode = (int)Game_Mode.Study;

        StartThema();
        LoadSound();

        nGameScore = 100;
    }

    private void Start()
    {
        // Fills the two study buttons from columns 2 and 3 of the language row chosen by
        // VRConfig.nLanguage.
        for (int i = 0; i < 2; i++)
            txtStudyBtn[i].text = strStudyMsg[VRConfig.nLanguage][i+2];

        // Only a client loads the effect sounds here; a server instance skips them.
        if (!VRConfig.isServer)
            soundMgr.LoadEffect();
    }

    /// <summary>
    /// Coin amounts waiting to be handed to the player; EarnCoinEvent releases at most one per
    /// second.
    /// </summary>
    public Queue<int> queueCoin = new Queue<int>();

    /// <summary>
    /// Pays one queued coin amount per second, and only while the player's bGetCoin flag is false;
    /// it sets the flag itself before calling EarnCoin. It stops when GameLoop sets isResult.
    /// </summary>
    IEnumerator EarnCoinEvent() {

        Game_Player player = GetPlayer();

        do {
            if (player.bGetCoin == false && queueCoin.Count > 0) {

                player.bGetCoin = true;

                player.EarnCoin(queueCoin.Dequeue());
            }
            yield return new WaitForSeconds(1f);
        } while (isResult == false);
    }
    #region Game Timer
    /// <summary>
    /// 게임 타이머 실행
    /// </summary>
    /// <returns></returns>
    IEnumerator GameTimer() {
        Debug.Log("call GameTimer");

        // Normal play gets 300, 360 or 420 seconds depending on the city, beach or winter theme;
        // any other play type gets 999 seconds.
        if (VRConfig.gametype == (int)ePlayMode.Normal)
        {
            switch (VRConfig.thematype)
            {
                case (int)Thema.City: player.CurrentLimitTimer = 300f; break;
                case (int)Thema.Beach: player.CurrentLimitTimer = 360f; break;
                case (int)Thema.Winter: player.CurrentLimitTimer = 420f; break;
            }
        }
        else
        {
            player.CurrentLimitTimer = 999f;
        }

        // The countdown only starts once VRConfig.isPlay is set, so the time set above does not
        // drain during the ready phase.
        yield return new WaitUntil(() => VRConfig.isPlay == true);

        do {
            // Counts whole seconds in real time, so Time.timeScale pausing does not stop this
            // timer.
            player.CurrentLimitTimer -= 1f;

            yield return new WaitForSecondsRealtime(1f);

        } while (this.gameObject.activeSelf && player.CurrentLife > 0 && player.CurrentLimitTimer > 0);
    }

    #endregion



    #region GameLoop: 실제 게임 플레이 테마 플레이시 문제 발생
    /// <summary>
    /// Guest-serving game loop. It resets the player and the three chairs, shows the ready UI and
    /// waits for VRConfig.isPlay, then starts the coin pump. Every fixed step it spawns guests,
    /// advances each guest's state, removes finished order icons and updates the timers. It ends
    /// when the object deactivates, the player has no lives left or the time limit runs out.
    /// </summary>
    IEnumerator GameLoop()
    {
        ChangeVolume(0.025f);
        GameMgr.GetInstance().PlayBGM((Sound_BGM)VRConfig.thematype);

        float nIndex = 0f;
        int nChairIndex = 0;

        isResult = false;
        
        // Starting with isOut true makes GetWaitTime return 0, so the first guest appears on the
        // first pass through the loop.
        isOut = true;

        int nGuestCount = 0;

        guestManager = GetComponent<Guest_Manager>();
        guestManager.enabled = true;

        player.CurrentTimer = 0f;

        // Normal play has a 300-second limit; other play types use 999 seconds, and the limit only
        // counts down in Normal play further below.
        if (VRConfig.gametype == (int)ePlayMode.Normal)
            player.CurrentLimitTimer = 300f;
        else
            player.CurrentLimitTimer = 999f;


        player.CreatePlayer();

        aniAlbaGirl = objManager.GetAlba();

        #region 손님 의자 관리
        // Three chair slots; lstGuest and nChairGuestIdx are kept in step so index i refers to the
        // same guest in both.
        nChairGuestIdx = new Guest[3];

        for (int i = 0; i < nChairGuestIdx.Length; i++)
            nChairGuestIdx[i] = null;

        lstGuest.Clear();
        #endregion

        #region [Ready] 준비 활성화
        // Turning it off first makes SetActive(true) re-enable the ready UI even if it was already
        // shown, so its enable logic runs again.
        if (objReady.activeSelf)
            objReady.SetActive(false);

        objReady.SetActive(true);

        

        yield return new WaitUntil(() => VRConfig.isPlay == true);

        #endregion

        #region [Timer]


        SetGameTimer(true);
        #endregion


        #region [Coin]
        queueCoin.Clear();
        StartCoroutine(EarnCoinEvent());
        #endregion
        #region Game Main Loop
        do
        {
            #region [Spawn] 손님 등장
            // Spawns when the elapsed seconds since the last spawn reach the wait time and fewer
            // than three guests are seated. At level 0 or 1 the wait is 20 seconds; from level 2
            // (two minutes of play) GetWaitTime returns 0, so an empty chair is refilled at once.
            if (nIndex >= GetWaitTime(0, GetLevel(), isOut) && nGuestCount != nChairGuestIdx.Length)
            {
                if (isOut) isOut = false;

                nIndex = 0f;

                GameObject temp = Instantiate(Create_Guest());

                temp.transform.SetParent(ObjectManager.GetInstance().tranGuest);

                Guest guest = temp.GetComponent<Guest>();

                // While fewer than three guests have ever been listed, the new guest takes the
                // next list slot; after that an empty (null) slot is reused.
                nChairIndex = lstGuest.Count;

                if (nChairIndex < nChairGuestIdx.Length)
                {
                    lstGuest.Add(guest);
                    nChairGuestIdx[nChairIndex] = guest;
                    guest.Init(nChairIndex++, null);
                    nGuestCount++;
                }
                else
                {
                    // Searches for the first chair emptied by an exiting guest.
                    int nTempIndex = 0;

                    for (nTempIndex = 0; nTempIndex < nChairIndex; nTempIndex++)
                    {
                        if (lstGuest[nTempIndex] == null) break;
                    }

                    // No free slot was found, so this guest is initialised with index 3 and is
                    // neither stored in a chair nor counted.
                    if (nTempIndex == nChairIndex)
                    {
                        guest.Init(nChairIndex, null);
                    }
                    else
                    {
                        lstGuest[nTempIndex] = guest;
                        nChairGuestIdx[nTempIndex] = guest;

                        nChairIndex = nTempIndex;

                        nGuestCount++;

                        guest.Init(nChairIndex, null);
                    }
                }
            }
            #endregion

            #region [AI] 손님 판단
            else
            {
                // Spawn timer advances in seconds only on passes that do not spawn.
                nIndex += 1f * Time.deltaTime;
            }

            for (int i = 0; i < lstGuest.Count; i++)
            {
                if (lstGuest[i] == null)
                {
                    continue;
                }

                // Dispatches on the guest state's name. RecipeOrder marks the POS order once;
                // Order waits or fails when WaitingTime reaches zero; Exit frees the chair; Eat
                // goes to Happy once fEatTimeCount reaches zero.
                switch(lstGuest[i].State.ToString())
                {
                    case "RecipeOrder":
                        if (false == lstGuest[i].PosOrder)
                        {
                            lstGuest[i].PosOrder = true;
                        }
                        break;
                    case "Order":
                        if (lstGuest[i].WaitingTime <= 0f)
                        {
                            lstGuest[i].Angry_Fail();
                        }
                        else
                        {
                            lstGuest[i].Waiting();
                        }
                        break;
                    case "Exit": 
                        // Exit runs first; the slot is then nulled and the count lowered so the
                        // spawn branch can refill this chair.
                        lstGuest[i].Exit();

                        if(lstGuest[i] != null)
                        {
                            lstGuest[i] = null;
                            nChairGuestIdx[i] = null;
                            nGuestCount--;
                        }
                        break;
                    case "Eat":
                        Debug.Log("GameMgr Eating..");

                        if (lstGuest[i].fEatTimeCount <= 0f)
                        {
                            Debug.Log("happy Call");
                            lstGuest[i].Happy();
                        }
                        else
                        {
                            lstGuest[i].Eating();
                        }
                        break;
                }
            }
            #endregion

            #region [Event] Order Remove
            // Icons queued by the player are removed here in one batch and the queue is then
            // cleared, so each icon is removed only once.
            if (player.lstRemoveOrderIcon.Count > 0)
            {
                for (int i = 0; i < player.lstRemoveOrderIcon.Count; i++)
                {
                    player.RemoveOrder(player.lstRemoveOrderIcon[i]);
                }

                player.lstRemoveOrderIcon.Clear();
            }
            #endregion

            #region [Timer] Count
            // CurrentTimer drives GetLevel, so it keeps counting in every play type while the
            // limit only falls in Normal play.
            player.CurrentTimer += 1f * Time.deltaTime;

            if (VRConfig.gametype == (int)ePlayMode.Normal)
                player.CurrentLimitTimer -= 1f * Time.deltaTime;
            #endregion
            // Waiting for the fixed update ties the loop to the physics step, while the timers
            // still add Time.deltaTime.
            yield return new WaitForFixedUpdate();

        } while (this.gameObject.activeSelf && player.CurrentLife > 0 && player.CurrentLimitTimer > 0);
        #endregion

        SetGameTimer(false);

        // Only an ended game (no lives or no time) produces a result. Leaving because the object
        // was deactivated skips the reward and rank UI.
        if (player.CurrentLife == 0 || player.CurrentLimitTimer <= 0)
        {
            isResult = true;

            #region [Coin] Earn
            // Each remaining life adds 20 coins; for example 3 lives add 60 to nEarnCoin.
            nEarnCoin += player.CurrentLife * 20;

            player.InitOrder();
            
            uiMgr.ShowRankUI(nEarnCoin);

            player.GameOver();
            #endregion
        }

        yield return null;
    }
    #endregion
    /// <summary>
    /// The chair index is ignored; each call just adds one order.
    /// </summary>
    public void SetOrder(int nChairIndex)
    {
        nOrderCnt++;
    }
    public Guest_Manager GetGuest()
    {
        return guestManager;
    }
    #region Level
    /// <summary>
    /// One level per full minute of CurrentTimer, capped at 5; for example 185 seconds gives level
    /// 3.
    /// </summary>
    public int GetLevel()
    {
        int level = (int)player.CurrentTimer / 60;

        if (level > 5) level = 5;

        return level;
    }
    #endregion
    #region Wait Time: 손님마다 대기
    /// <summary>
    /// Returns 0 while bOut is true. For themes 0–2 it gives 20 seconds at levels 0 and 1 and 0
    /// from level 2, and any other theme number gives -1.
    /// </summary>
    public int GetWaitTime(int thema, int level , bool bOut)
    {
        if (bOut) return 0;

        switch (thema)
        {
            case 0: return level >= 0 && level < 2 ? 20 : 0;
            case 1: return level >= 0 && level < 2 ? 20 : 0;
            case 2: return level >= 0 && level < 2 ? 20 : 0;
        }

        return -1;
    }
    #endregion
    #region Tray: Set, Use
    public void SetTray(bool state)
    {
        isUseTray = state;
    }
    public void SetTrayObject(bool state , GameObject obj)
    {
        isUseTray = state;
        objTrayIn = obj;
    }
    public bool GetUseTray()
    {
        return isUseTray;
    }
    #endregion
    #region Sound
    public void                                     StopBgm()                   => soundMgr.StopBGM();
    public void                                     ChangeVolume(float volume)  => soundMgr.ChangeVolume(volume);
    public void                                     PlayBGM(Sound_BGM state)    => soundMgr.PlayBGM(state);
    
    #endregion


    #region PlayExam, PlayGame
    /// <summary>
    /// Loads the theme objects and the exam sounds before the countdown coroutine starts, and
    /// stores that coroutine in corPlay.
    /// </summary>
    public void PlayExam()
    {
        Init_Food_ingredients();
        LoadExamSound();

        corPlay = Exam();
        StartCoroutine(corPlay);
    }
    public void PlayGame()
    {
        corPlay = GameLoop();
        StartCoroutine(corPlay);
    }

    #endregion

    public void PlayTwoSound(SoundEffect first, SoundEffect two , float delayTime)
    {
        soundMgr.PlayTwoSound(first, two, delayTime);
    }

    #region unity_update
    // Update is called once per frame
    void Update()
    {
        #region Pause
        // Mirrors Time.timeScale into isPause: 0 sets it and 1 clears it, while any other scale
        // leaves it as it was.
        if(isPause == false && Time.timeScale == 0f)
        {
            isPause = true;
        }else if (isPause == true && Time.timeScale == 1f)
        {
            isPause = false;
        }
        #endregion

        #region [Resul Fail] 3연속 Fail 고정
        // Counts down the window that FailPlay opens; when it reaches zero the next failure is
        // counted again.
        if (isFailDelay == true)
        {
            if (fFailDelay <= 0f)
            {
                fFailDelay = 0f;
                isFailDelay = false;
            }
            else
                fFailDelay -= Time.deltaTime;
        }
        #endregion
    }
    #endregion
    /// <summary>
    /// Does nothing in Study mode. Otherwise it reads the theme list from the "Room" object and
    /// picks the theme component by scene path from nCurThemaNo, falling back to CafeMocha for
    /// unknown numbers. It relies on SpawnCook having already created an object named "Room".
    /// </summary>
    public void Init_Food_ingredients()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Study) return;

        Room room = GameObject.Find("Room").GetComponent<Room>();

        arrThemas = room.GetThemas();

        switch ((ThemaInfo)nCurThemaNo)
        {
            case ThemaInfo.Espresso: nCurThema = GameObject.Find("Room/Study/Espreso").GetComponent<Espreso>(); break;
            case ThemaInfo.Steaming: nCurThema = GameObject.Find("Room/Study/Steaming").GetComponent<Steaming>(); break;
            case ThemaInfo.Americano_Hot: nCurThema = GameObject.Find("Room/Study/Americano_Hot").GetComponent<Americano_Hot>(); break;
            case ThemaInfo.Cappuccino: nCurThema = GameObject.Find("Room/Study/Cappuchino").GetComponent<Cappuchino>(); break;
            case ThemaInfo.CaramelMacchiato: nCurThema = GameObject.Find("Room/Study/Caramel").GetComponent<CaramelM>(); break;
            case ThemaInfo.CafeMocha: nCurThema = GameObject.Find("Room/Study/CafeMocha").GetComponent<CafeMocha>(); break;
            case ThemaInfo.Learning: nCurThema = GameObject.Find("Room/Study/Learning").GetComponent<Learning>(); break;
            case ThemaInfo.Americano_Ice: nCurThema = GameObject.Find("Room/Study/Americano_Ice").GetComponent<Americano_Ice>(); break;
            case ThemaInfo.CleanUp: nCurThema = GameObject.Find("Room/Study/CleanUp").GetComponent<CleanUp>(); break;
            case ThemaInfo.WashingDishes: nCurThema = GameObject.Find("Room/Study/Washing").GetComponent<Washing>(); break;
            case ThemaInfo.Order: nCurThema = GameObject.Find("Room/Study/Order").GetComponent<Order>(); break;
            default: nCurThema = GameObject.Find("Room/Study/CafeMocha").GetComponent<CafeMocha>(); break;
        }
        Debug.Log("ThemaMgr Call");

    }

    public void StartTextStudy() {
        soundMgr.StudyResult();
    }

    /// <summary>
    /// If the screen is not faded, it fades out first and starts the practice from the fade
    /// callback; otherwise it starts right away. Both paths load the free-play sounds before
    /// StartFreeStudy.
    /// </summary>
    public void StartStudy()
    {
        Debug.Log("StartStudy Call");

        if (!OVRScreenFadeCustom.instance.IsFade())
        {
            OVRScreenFadeCustom.instance.FadeOut(() => {
                LoadFreeSound();

                corPlay = StartFreeStudy();
                StartCoroutine(corPlay);
            });

            return;
        }

        LoadFreeSound();

        corPlay = StartFreeStudy();
        StartCoroutine(corPlay);
    }

    /// <summary>
    /// The flow coroutine currently running (study, exam or game); NextThema and ThemaMenu stop it
    /// through this reference.
    /// </summary>
    IEnumerator corPlay;

    /// <summary>
    /// Switches to practice mode at step 1 and removes every room. It spawns the practice room
    /// after 1 second and binds the theme objects after 2, so Init_Food_ingredients finds the new
    /// "Room". After a 2-second wait it draws a random order for the Order theme, then fades in and
    /// starts the timed practice if the mode is still Silsip.
    /// </summary>
    IEnumerator StartFreeStudy()
    {
        VRConfig.gamemode = (int)Game_Mode.Silsip;

        nCurStepNo = 1;

        ShowScreen();

        GameObject room = GameObject.Find("Room");
        GameObject objanim = GameObject.Find("Ani_Room");
        GameObject objexam = GameObject.Find("Exam_Room");
        GameObject obj = GameObject.Find("Free_Room");

        if (room != null) Destroy(room);
        if (objanim != null) Destroy(objanim);
        if (objexam != null) Destroy(objexam);
        if (obj != null) Destroy(obj);

        // Destroy takes effect only at the end of the frame, so the delay keeps the new room from
        // being created while the old one with the same name still exists.
        Invoke("SpawnCook", 1f);
        Invoke("Init_Food_ingredients", 2f);

        #region Attach Object Destroy
        if (curAttchObj != null)
            Destroy(curAttchObj);
        #endregion

        #region [renew]
        txtSilsp.gameObject.SetActive(false);

        yield return new WaitForSeconds(2f);

        if(nCurThemaNo == (int)ThemaInfo.Order)
        {
            objManager.GetPosManager().RandomOrder(objManager);
        }

        OVRScreenFadeCustom.instance.FadeIn(() => {

            // Checked again inside the callback because the mode may have changed while the fade
            // was running.
            if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            {
                CallStudyFree();                
            }

        });
        #endregion


    }


    /// <summary>
    /// Passes an order number chosen elsewhere to the POS manager instead of drawing one locally.
    /// </summary>
    public void ServerToRandomOrder(int ordernum)
    {
        objManager.GetPosManager().ServerTo_RandomOrder(ordernum);
    }

    #region 시연 중단 -  실습 시작
    public void ResultToSound()
    {
        // Cancels only a StudyFree scheduled with Invoke; a running StudyFree coroutine is not
        // affected.
        CancelInvoke("StudyFree");

        soundMgr.PlayOneShot_ResultSound();
    }
    #endregion

    #region 시연 중단
    /// <summary>
    /// Ends the demonstration and ranks the attempt, doing nothing while VRConfig.isGame is set.
    /// The score is successes divided by the theme's target, times 100; for example 4 of 5 gives 80
    /// and rank 4. Scores of 90–100 give 5, 70+ give 4, 50+ give 3, 10+ give 2 and anything lower
    /// gives 1.
    /// </summary>
    public void Result()
    {
        if (VRConfig.isGame == true) return;

        CancelInvoke("StudyFree");

        soundMgr.StudyToFreePlay();

        int rank = 1;

        GameResult result = GameObject.Find("GameResult").GetComponent<GameResult>();


        int nSuccessCnt = nThemaScoreCnt[nCurThemaNo];

        nGameScore = (int)(((nResult_Success * 1.0f) / (nSuccessCnt * 1.0f)) * 100f);
        // Success count is cleared after scoring so the next attempt starts from zero.
        nResult_Success = 0;

        // A score above 100 fails the first test and is ranked 4 by the second.
        if (nGameScore >= 90 && nGameScore <= 100)
            rank = 5;
        else if (nGameScore >= 70)
            rank = 4;
        else if (nGameScore >= 50)
            rank = 3;
        else if (nGameScore >= 10)
            rank = 2;


        result.ShowResult(rank);

        #region Renew: 2023.07.17 최종 시연으로 이동
        // In practice mode the rank screen is followed by a fade-out and CheatThema, which tears
        // the room down and returns to the theme menu.
        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            OVRScreenFadeCustom.instance.FadeOut(() =>
            {
                CheatThema();
            });
        #endregion
    }
    #endregion
    /// <summary>
    /// Hides the practice and replay UI, clears the timer and the failure count, removes every room
    /// and spawns a new one for the current mode. Sounds load only after the fade-in finishes.
    /// </summary>
    public void StartThema()
    {
        if(txtSilsp.gameObject.activeSelf)
            txtSilsp.gameObject.SetActive(false);

        if (objReplay.activeSelf)
            objReplay.SetActive(false);

        Debug.Log("StartThema Call");

        txtTimer.text = string.Empty;

        Debug.Log("txtTimer : " + txtTimer.text);

        nResult_Failed = 0;

        GameObject room = GameObject.Find("Room");
        GameObject objanim = GameObject.Find("Ani_Room");
        GameObject objexam = GameObject.Find("Exam_Room");
        GameObject obj = GameObject.Find("Free_Room");

        if (room != null) Destroy(room);
        if (objanim != null) Destroy(objanim);
        if (objexam != null) Destroy(objexam);
        if (obj != null) Destroy(obj);

        SpawnCook();

        OVRScreenFadeCustom.instance.FadeIn(() =>{
            LoadSound();
        });
    }

    public void LoadExamSound()
    {
        soundMgr.LoadExamState();
    }
    public void LoadFreeSound() {
        soundMgr.LoadFreeState((ThemaInfo)nCurThemaNo);
    }
    public void LoadSound()
    {
        // Loads the theme's step sounds starting from state 0, then the effects. In Study mode it
        // also shows the mode caption and starts the theme's animation on the room.
        soundMgr.LoadState((ThemaInfo)nCurThemaNo , 0);

        soundMgr.LoadEffect();

        if (VRConfig.gamemode == (int)Game_Mode.Study)
        {
            ShowScreen();

            aniRoom.SetAnim(nCurThemaNo);
        }
    }

    /// <summary>
    /// Keeps nCurStepNo in step with the step the server asked to play, so GetRequireObject checks
    /// against that step.
    /// </summary>
    public void PlaySound_Server(int step)
    {
        nCurStepNo = step;

        soundMgr.PlaySound(step);
    }

    public void PlayOntShotSound(SoundEffect effect)
    {
        soundMgr.PlayOneshotSound(effect);
    }
    public void PlayAlbaOneShotSound(int orderidx) {
        soundMgr.PlayAlbaOneshotSound(orderidx);
    }
    public float Get_PlayOneshotSound(SoundEffect effect)
    {
        return soundMgr.Get_PlayOneshotSound(effect);
    }

    #region NextStep
    public void NextStep(int step)
    {
        soundMgr.NextStep(step);
    }
    #endregion

    #region NextPlay,StopSound
    public void NextPlay()
    {
        soundMgr.NextPlay();
    }
    #endregion


    public float Get_Success_Length()
    {
        return soundMgr.Get_Success_Length();
    }

    #region 성공 사운드 효과
    /// <summary>
    /// Sets isEventExplain, so FailPlay stays silent until the flag is cleared elsewhere.
    /// </summary>
    public void Success()
    {
        isEventExplain = true;
        nResult_Success++;

        soundMgr.Success();
    }
    #endregion
    #region 성공 사운드 효과
    /// <summary>
    /// Every call counts toward the score; only outside practice mode does it also set
    /// isEventExplain and play the success sound.
    /// </summary>
    public void SuccessPlay()
    {
        Debug.Log("SuccessPlay Call");

        nResult_Success++;

        if (VRConfig.gamemode != (int)Game_Mode.Silsip)
        {
            isEventExplain = true;

            soundMgr.SuccessPlay();            
        }
    }

    public void FailSteaming()
    {
        soundMgr.FailSteaming();
    }
    #endregion

    public void Danger()
    {
        soundMgr.Danger();
    }

    public void LearningWord(int idx)
    {
        soundMgr.LearningWord(idx);
    }
    public void DiffSyrup()
    {
        soundMgr.DiffSyrup();
    }
    public void DiffDrizzle()
    {
        soundMgr.DiffDrizzle();
    }
    public void ExplainPlay()
    {
        soundMgr.ExplainPlay();
    }
    #region [Sound] Fail
    public void Fail()
    {
        soundMgr.Fail();
    }
    /// <summary>
    /// Unlike Fail, this also counts a failure, with no delay window.
    /// </summary>
    public void Fail_Renew()
    {
        soundMgr.Fail();

        nResult_Failed++;
    }
    /// <summary>
    /// Does nothing while an explanation is running. Otherwise it plays the fail sound each time
    /// but counts a failure only when no 5-second delay is active, then opens a new delay window.
    /// </summary>
    public void FailPlay()
    {
        if (!GetEventExplain())
        {
            if (!isFailDelay)
            {
                nResult_Failed++;

                fFailDelay = FAIL_DELAY_TIME;
                isFailDelay = true;
            }
            soundMgr.FailPlay();
        }
    }
    #endregion
    #region [X] Set_Can_PlayEffect2 // 2번 알리는 boolean 값
    /// <summary>
    /// Invoked 2 seconds after each SpawnCook, which also resets the flag to false.
    /// </summary>
    void Set_Can_PlayEffect2()
    {
        Can_PlayEffect2 = true;
    }
    #endregion

    #region 버블 사운드 재생
    public void PlayBubble(bool state) {
        soundMgr.PlayBubble(state);
    }
    #endregion

    #region SteamPitcher: 스팀 재생
    public void StartSteaming(Pitcher pitcher, Steam_Lever_Button button) {
        soundMgr.StartSteaming(pitcher, button);
    }
    public void StopSteaming(GameObject obj)
    {
        soundMgr.StopSteaming(obj);
    }
    #endregion

    #region [X] Repeat Sound
    public void RepeatEffectOn(SoundEffect eff)
    { 
        soundMgr.RepeatEffectOn(eff); 
    }
    public void RepeatEffectOff() { 
        soundMgr.RepeatEffectOff(); 
    }
    #endregion
    #region [X] Repeat3 Sound
    public void RepeatEffectOn3(SoundEffect eff) {
        soundMgr.RepeatEffectOn3(eff);
    }
    public void RepeatEffectOff3() {
        soundMgr.RepeatEffectOff3();
    }
    #endregion

    #region [X] 에스프레소 머신 소리 켜고 끄기
    public void CoffeeMachine_On(int type) {
        soundMgr.CoffeeMachine_On(type);
    }
    public void CoffeeMachine_Off(int type) {
        soundMgr.CoffeeMachine_Off(type);
    }
    #endregion

    #region PlayUHT , PlayMilkBox , StopUHT , StopMilkBox 소리 재생
    public void PlayMilkBox() {
        soundMgr.PlayMilkBox();
    }
    public void StopMilkBox() {
        soundMgr.StopMilkBox();
    }

    /// <summary>
    /// Uses the same sounds as the milk box methods.
    /// </summary>
    public void PlayPitcherMilk()
    {
        soundMgr.PlayMilkBox();
    }
    public void StopPitcherMilk()
    {
        soundMgr.StopMilkBox();
    }
    #endregion

    #region 분말
    public void PlayPowder() {
        soundMgr.PlayPowder();
    }
    public void StopPowder() {
        soundMgr.StopPowder();
    }
    #endregion

    #region 시험용
    public void PlayEffect_Water() {
        soundMgr.PlayEffect_Water();
    }
    public void StopEffect_Water() {
        soundMgr.StopEffect_Water();
    }
    public void PlayEffect(int index)
    {
        soundMgr.PlayEffect(index);
    }
    /// <summary>
    /// Despite the name, this overload calls SetEffect on SoundMgr, not PlayEffect.
    /// </summary>
    public void PlayEffect(SoundEffect eff) {
        soundMgr.SetEffect(eff);
    }
    public void PlayEffect2(SoundEffect eff)
    {
        soundMgr.PlayEffect2(eff);
    }
    public void PlayEffect3(SoundEffect eff)
    {
        soundMgr.PlayEffect3(eff);
    }
    public void PlayEffect_Loop(int index) {
        soundMgr.PlayEffectLoop(index);
    }
    public void StopEffect()
    {
        soundMgr.StopEffect();
    }
    public void StopEffect2()
    {
        soundMgr.StopEffect2();
    }
    #endregion

    /// <summary>
    /// True while an object picked up through PickUp is still referenced.
    /// </summary>
    public bool GetMoveObjStatus() {

        if (moveObj == null)
            return false;

        return true;
    }

    public GameObject GetMoveObject()
    {
        return moveObj;
    }
    #region Add Sanewich: 빵에 토마토 넣기
    /// <summary>
    /// Places a sandwich under the dish and then advances to step 4.
    /// </summary>
    public void MakeSandwich()
    {
        Instantiate<GameObject>(objSandwich, objDish.transform);

        NextStep(4);
    }
    #endregion

    #region PickUp: 플레이어가 물건을 집었을 경우 동작 정리

    /// <summary>
    /// Only in the espresso theme at steps 7, 8 and 9 does the picked object get a NextEffect
    /// message; DontRequireReceiver lets objects without that handler ignore it.
    /// </summary>
    public void CheckPickUp(GameObject obj , int hand) {

        Debug.Log("CheckPickup");

        if (nCurThemaNo == (int)ThemaInfo.Espresso)
        {
            switch (nCurStepNo)
            {
                case 7:
                case 8:
                case 9:
                    obj.SendMessage("NextEffect", SendMessageOptions.DontRequireReceiver);
                    break;
            }
        }
    }

    /// <summary>
    /// Records the object as held, then checks it against GetRequireObject. For the cup step the
    /// object's name must appear in the comma list, so "Cup_2" passes; for other steps the name
    /// must contain the required text, so "Temper(Clone)" passes for "Temper".
    /// </summary>
    public void PickUp(GameObject obj, int hand)
    {
        curAttchObj = obj;
        moveObj = obj;

        string sInfo = GetRequireObject();

        if (sInfo.Equals("EspresoCup,Cup_2"))
        {
            // Unmatched cups are ignored without a fail sound, unlike the other steps.
            if(sInfo.Contains(obj.name))
            {
                CheckPickUp(obj, hand);
            }
            else
            {
                return;
            }
        }
        else // 다른 항목들
        {
            // "none" accepts any object. An espresso step outside 7–9 returns an empty string,
            // which every name contains, so those steps accept anything too.
            if (!sInfo.Equals("none") && !obj.name.Contains(sInfo))
            { // fail sound

                // A server running practice mode ignores a wrong pickup without sounding a
                // failure.
                if(VRConfig.gamemode == (int)Game_Mode.Silsip && VRConfig.isServer)
                {
                    return;
                }

                FailPlay();
                return;
            }

            CheckPickUp(obj, hand);
        }
    }
    #endregion

    #region RequireObject :

    /// <summary>
    /// Returns the object name the current espresso step expects, "none" for every other theme, and
    /// an empty string for espresso steps other than 7–9.
    /// </summary>
    public string GetRequireObject()
    {
        string sInfo = string.Empty;

        if (nCurThemaNo == (int)ThemaInfo.Espresso)
        {
            switch (nCurStepNo)
            {
                case 7: sInfo = "Temper"; break;
                case 8: sInfo = "PorterFilter"; break;
                case 9: sInfo = "EspresoCup,Cup_2"; break;
            }
        }
        else
        {
            sInfo = "none";
        }

        return sInfo;
    }
    #endregion
    #region ShowHint()
    /// <summary>
    /// Lights the first hint for the current theme: the milk box for Steaming, the sink handle for
    /// WashingDishes, the POS hint for Order, the warmer (after word 9) for Learning, and the
    /// porter filter for all others.
    /// </summary>
    public void ShowHint()
    {
        switch ((ThemaInfo)nCurThemaNo)
        {
            case ThemaInfo.Steaming: nCurThema.GetHintObject(Steaming_Info.MilkBox).OnHint(); break;
            case ThemaInfo.WashingDishes: GetHintObject(ObjectInfo.SinkHandle).OnHint(); break;
            case ThemaInfo.Order: objManager.GetPosManager().ShowHint(); break;
            case ThemaInfo.Learning: LearningWord(9); nCurThema.GetHintObject(Learning_Info.Warmer).OnHint(); break;
            default: GetHintObject(ObjectInfo.PorterFilter).OnHint(); break;
        }
    }
    #endregion
    #region HintObject: 힌트 오브젝트 반환
    /// <summary>
    /// Looks the object up by the enum's name through the current room's ObjectManager, so the room
    /// must already be spawned.
    /// </summary>
    public ThrowObject_Renew GetHintObject(ObjectInfo objName)
    {
        return objManager.GetObject(objName.ToString()).GetComponent<ThrowObject_Renew>();
    }
    #endregion
    #region 설명 중확인
    public bool GetEventExplain()
    {
        return isEventExplain;
    }
    #endregion


    /// <summary>
    /// Clears the held-object reference before handing the release on to HandRelease.
    /// </summary>
    public void DetachFromHand(GameObject obj , OVRGrabber_Custom hand) {
        curAttchObj = null;

        HandRelease(hand , obj);
    }

    public void HandRelease(OVRGrabber_Custom hand , GameObject obj)
    {
        if(!VRConfig.isServer && VRConfig.playmode == 1)
        {
            Vector3 pos = obj.transform.position;
            Quaternion rot = obj.transform.rotation;
            Vector3 velo = obj.GetComponent<Rigidbody>().linearVelocity;
            Vector3 angularVelo = obj.GetComponent<Rigidbody>().angularVelocity;                        
        }

    }

    public bool GetAttachObj()
    {
        if (curAttchObj == null)
            return false;

        return true;
    }

    public string GetAttachName()
    {
        if (curAttchObj != null)
            return curAttchObj.name;

        return "";
    }

    public string GetHintName() {
        return sHintName;
    }

    #region 애니메이션
    /// <summary>
    /// Looks up "Woman_Set" on every call and does nothing when it is absent, as in exam and free
    /// rooms where SpawnCook deactivates it.
    /// </summary>
    public void StartTalking()
    {
        GameObject obj = GameObject.Find("Woman_Set");

        if(obj != null)
        {
            Woman woman = obj.GetComponent<Woman>();
            woman.StartTalking();
        }
    }
    public void StopTalking()
    {
        GameObject obj = GameObject.Find("Woman_Set");

        if (obj != null)
        {
            Woman woman = obj.GetComponent<Woman>();
            woman.StopTalking();
        }
    }
    public void Success_Action()
    {
        StartAction(1);
    }

    public void Failed_Action()
    {
    }

    public void StartAction(int type)
    {
        GameObject obj = GameObject.Find("Woman_Set");

        if (obj != null)
        {
            Woman woman = obj.GetComponent<Woman>();
            woman.StartAction(type);
        }
    }
    #endregion

    public void AttachTongs()
    {
        isAttachTongs = true;
    }

    public void DetachTongs()
    {
        isAttachTongs = false;
    }

    public bool GetTongs()
    {
        return isAttachTongs;
    }

    /// <summary>
    /// Only the first call after HidePot shows the gauge and resets curTime to 1; calls while it is
    /// visible change nothing.
    /// </summary>
    public void DrawPotGauge()
    {
        if(imgPot.gameObject.activeSelf == false)
        {
            curTime = 1f;
            imgPot.gameObject.SetActive(true);
        }
    }

    public void HidePot()
    {
        imgPot.gameObject.SetActive(false);
        imgPot.fillAmount = 0f;
    }

    public void CookDelivery(int index , bool state)
    {
    }

    public int GetThemaNumber()
    {
        return nCurThemaNo;
    }

    #region Next Study , Prev Study , IsPrev , IsNext
    /// <summary>
    /// Moves to the next theme but stops at the last index, 10; calling it at 10 leaves it at 10.
    /// </summary>
    public void Next_Study()
    {
        int len = nThemaScoreCnt.Length;

        if (nCurThemaNo + 1 == len)
        {
            nCurThemaNo = len - 1;
        }
        else
        {
            nCurThemaNo += 1;
        }
    }
    public void Prev_Study()
    {
        // Going back from theme 1 or 0 both end at 0.
        if (nCurThemaNo - 1 <= 0)
        {
            nCurThemaNo = 0;
        }
        else
        {
            nCurThemaNo -= 1;
        }


    }

    public bool IsPrev()
    {
        if (nCurThemaNo > 0)
            return true;
        else
            return false;
    }

    public bool IsNext()
    {
        if (nCurThemaNo < nThemaScoreCnt.Length - 1)
            return true;
        else
            return false;
    }
    #endregion

    #region [Restart] 재시작 Thema
    /// <summary>
    /// Stops effects, releases both hands and removes every room, then spawns a fresh room. It
    /// schedules StartStudy after 2 seconds in practice mode or StartThema after 4 seconds
    /// otherwise, and LoadSound after 5 seconds; StartThema itself removes and respawns the room
    /// again.
    /// </summary>
    public void RestartThema()
    {
        soundMgr.AllStopEffect();

        for (int i = 0; i < hands.Length; i++)
        {
            hands[i].GrabEnd_Public();
        }


        GameObject room = GameObject.Find("Room");
        GameObject objanim = GameObject.Find("Ani_Room");
        GameObject objexam = GameObject.Find("Exam_Room");
        GameObject obj = GameObject.Find("Free_Room");

        if (room != null) Destroy(room);
        if (objanim != null) Destroy(objanim);
        if (objexam != null) Destroy(objexam);
        if (obj != null) Destroy(obj);

        SpawnCook();

        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            Invoke("StartStudy", 2f);
        else
            Invoke("StartThema", 4f);

        #region [작동해서는 안됨] Destroy
        if (curAttchObj != null)
            Destroy(curAttchObj);
        #endregion

        // Resets the replay and next-study guards so the buttons work again in the new run.
        Clear();

        Invoke("LoadSound", 5f);
    }
    #endregion

    #region AllStopSound
    public void AllStopSound()
    {
        soundMgr.Main_AllStop();
    }
    public void AllStopEffect()
    {
        soundMgr.AllStopEffect();
    }
    #endregion

    #region [강제 오류 복구]
    /// <summary>
    /// On any theme but the last it stops sound, all coroutines and the stored flow, hides the
    /// screen and timer, and fades out into NextThema_Interval. On the last theme it goes back to
    /// the theme menu.
    /// </summary>
    public void NextThema()
    {
        if (nCurThemaNo < nThemaScoreCnt.Length - 1)
        {
            ChangeVolume(0.25f);
            AllStopSound();

            StopAllCoroutines();

            if(corPlay != null)
            {
                StopCoroutine(corPlay);
                corPlay = null;
            }
            
            HideScreen();
            SetGameTimer(false);

            OVRScreenFadeCustom.instance.FadeOut(()=> { NextThema_Interval(); });
        }
        else
        {
            ThemaMenu();
        }
    }
    /// <summary>
    /// Cancels pending Hide and CheatThema invokes first so they cannot fire after the return to
    /// the main menu. It then tears down the rooms, coroutines, sounds, orders and UI from inside
    /// the fade-out callback.
    /// </summary>
    public void MainMenu()
    {
        CancelInvoke("Hide");

        CancelInvoke("CheatThema");

            OVRScreenFadeCustom.instance.FadeOut(() => {
                soundMgr.isHealingMode = false;

                GameObject room = GameObject.Find("Room");
                GameObject objanim = GameObject.Find("Ani_Room");
                GameObject objexam = GameObject.Find("Exam_Room");
                GameObject obj = GameObject.Find("Free_Room");

                if (room != null) Destroy(room);
                if (objanim != null) Destroy(objanim);
                if (objexam != null) Destroy(objexam);
                if (obj != null) Destroy(obj);

                StopAllCoroutines();

                // Relies on the Game_Mode numbering: modes numbered at or above Silsip go back to
                // Study mode on the way out.
                if (VRConfig.gamemode >= (int)Game_Mode.Silsip)
                {
                    Debug.Log("stop coroutine");
                    txtTimer.text = string.Empty;
                    VRConfig.gamemode = (int)Game_Mode.Study;
                }

                soundMgr.Main_AllStop();
                soundMgr.StopBGM();

                player.InitOrder();
                uiMgr.CloseRankUI();
                HideScreen();
                HidePause();
                SetGameTimer(false);
                
                uiMgr.OnMainMenu();
            });
    }
    /// <summary>
    /// Tears down the rooms right away. Coroutines stop and the mode goes back to Study only for
    /// modes at or above Silsip, then Thema_Menu_Interval shows the theme menu.
    /// </summary>
    public void CheatThema()
    {
        Debug.Log("CheatThema Call");

        GameObject room = GameObject.Find("Room");
        GameObject objanim = GameObject.Find("Ani_Room");
        GameObject objexam = GameObject.Find("Exam_Room");
        GameObject obj = GameObject.Find("Free_Room");

        if (room != null) Destroy(room);
        if (objanim != null) Destroy(objanim);
        if (objexam != null) Destroy(objexam);
        if (obj != null) Destroy(obj);

        if (VRConfig.gamemode >= (int)Game_Mode.Silsip)
        {
            Debug.Log("stop coroutine");
            StopAllCoroutines();
            txtTimer.text = string.Empty;
            VRConfig.gamemode = (int)Game_Mode.Study;
        }

        soundMgr.Main_AllStop();

        Thema_Menu_Interval();
    }

    /// <summary>
    /// Clears VRConfig.isPlay first, which halts any loop still waiting on it, then stops sound and
    /// coroutines and fades out to the theme menu.
    /// </summary>
    public void ThemaMenu()
    {
        VRConfig.isPlay = false;

        ChangeVolume(0.25f);
        AllStopSound();

        StopAllCoroutines();

        if (corPlay != null)
        {
            StopCoroutine(corPlay);
            corPlay = null;
        }

        HideScreen();
        SetGameTimer(false);

        OVRScreenFadeCustom.instance.FadeOut(()=> { 
            Thema_Menu_Interval();
        });
    }
    #endregion
    #region [X] NextThema_Interval (이전/다음 테마)
    /// <summary>
    /// Advances the theme number without a bounds check; NextThema only calls it when another theme
    /// exists. Spawn and start are delayed 1 and 3 seconds so the old rooms are gone first.
    /// </summary>
    public void NextThema_Interval()
    {
        nCurThemaNo += 1;

        GameObject room = GameObject.Find("Room");
        GameObject objanim = GameObject.Find("Ani_Room");
        GameObject objexam = GameObject.Find("Exam_Room");
        GameObject obj = GameObject.Find("Free_Room");

        if (room != null) Destroy(room);
        if (objanim != null) Destroy(objanim);
        if (objexam != null) Destroy(objexam);
        if (obj != null) Destroy(obj);

        Invoke("SpawnCook", 1f);
        Invoke("StartThema", 3f);



        #region Attach Object Destroy
        if (curAttchObj != null)
            Destroy(curAttchObj);
        #endregion

        Clear();


    }
    #endregion

    #region [Renew] 게임 타이머 표시 설정
    /// <summary>
    /// Expects at least two timer objects and shows or hides the first two together.
    /// </summary>
    public void SetGameTimer(bool state)
    {
        objGameTimer[0].SetActive(state);
        objGameTimer[1].SetActive(state);
    }
    #endregion

    #region Thema_Menu_Interval : 다시시작
    /// <summary>
    /// Destroys the held object and every room, then switches the UI to the theme menu and resets
    /// the button guards.
    /// </summary>
    public void Thema_Menu_Interval()
    {
        #region Attach Object Destroy
        if (curAttchObj != null)
            Destroy(curAttchObj);
        #endregion

        GameObject room = GameObject.Find("Room");
        GameObject objanim = GameObject.Find("Ani_Room");
        GameObject objexam = GameObject.Find("Exam_Room");
        GameObject obj = GameObject.Find("Free_Room");

        if (room != null) Destroy(room);
        if (objanim != null) Destroy(objanim);
        if (objexam != null) Destroy(objexam);
        if (obj != null) Destroy(obj);

        uiMgr.OnMove_Menu();

        Clear();
    }
    #endregion
    #region Restart_Interval : Restart Timer
    /// <summary>
    /// Same teardown as RestartThema without releasing hands; spawns after 1 second and starts the
    /// theme after 4.
    /// </summary>
    public void Restart()
    {
        Debug.Log("Restart");

        soundMgr.AllStopEffect();

        GameObject room = GameObject.Find("Room");
        GameObject objanim = GameObject.Find("Ani_Room");
        GameObject objexam = GameObject.Find("Exam_Room");
        GameObject obj = GameObject.Find("Free_Room");

        if (room != null) Destroy(room);
        if (objanim != null) Destroy(objanim);
        if (objexam != null) Destroy(objexam);
        if (obj != null) Destroy(obj);

        Invoke("SpawnCook", 1f);
        Invoke("StartThema", 4f);

        #region [작동해서는 안됨] Destroy
        if (curAttchObj != null)
            Destroy(curAttchObj);
        #endregion

        Clear();
    }
    #endregion

    #region 다시보기
    /// <summary>
    /// Enters practice mode and swaps the mode caption for the replay panel.
    /// </summary>
    public void ShowReplay()
    {
        VRConfig.gamemode = (int)Game_Mode.Silsip;
        VRConfig.isShowReplay = true;

        if (objShowScreen.activeSelf)
            objShowScreen.SetActive(false);

        objReplay.SetActive(true);
    }
    public void CloseReplay()
    {
        ControlMgr.GetInstance().HideControl();
        VRConfig.isShowReplay = false;

        objReplay.SetActive(false);
    }

    /// <summary>
    /// Ignored when playmode is 1. The first press returns to Study mode and restarts the theme; in
    /// playmode 0 it also stops the room animation and closes the replay panel.
    /// </summary>
    public void RePlay()
    {
        #region 반복할 필요 없는 버튼들
        if (VRConfig.playmode == 1) return;
        #endregion

        if (isReplay == false)
        {
            isReplay = true;

            VRConfig.gamemode = (int)Game_Mode.Study;
            VRConfig.isShowReplay = false;

            ControlMgr.GetInstance().HideControl();

            if(VRConfig.playmode == 0)  // 다시하기
            {
                aniRoom.StopAnimation();
                objReplay.SetActive(false);
            }

            RestartThema();
        }
    }

    /// <summary>
    /// Ignored when playmode is 1. The first press leaves replay and starts practice, and only
    /// playmode 0 also stops the animation and closes the panel.
    /// </summary>
    public void NextDirectFreeStudy()
    {
        #region 반복할 필요 없는 버튼들
        if (VRConfig.playmode == 1) return;
        #endregion

        if (isNextStudy == false)
        {
            isNextStudy = true;

            VRConfig.isShowReplay = false;


            if (VRConfig.playmode == 0)
            {
                aniRoom.StopAnimation();

                objReplay.SetActive(false);
            }

            StartStudy();
        }
    }

    /// <summary>
    /// Same as NextDirectFreeStudy but with no playmode check, and it always stops the animation
    /// and closes the replay panel.
    /// </summary>
    public void NextFreeStudy()
    {
        if (isNextStudy == false)
        {
            isNextStudy = true;

            VRConfig.isShowReplay = false;
            aniRoom.StopAnimation();
            objReplay.SetActive(false);

            StartStudy();
        }
    }

    /// <summary>
    /// Builds the room for the current mode from Resources. Study mode gets "Ani_Room" and keeps
    /// its AniRoom; practice, exam and free modes are all named "Room", which later Find calls
    /// depend on. Exam and free rooms hide "Woman_Set", and the exam room also provides the
    /// ExamTray.
    /// </summary>
    public void SpawnCook()
    {
        isReplay = false;
        isNextStudy = false;
        Can_PlayEffect2 = false;

        #region [Thema] 테마 (샌드위치) 및 공통 관리 오브젝트 생성
        if (VRConfig.gamemode == (int)Game_Mode.Study)
        {
            GameObject obj = Instantiate<GameObject>(Resources.Load<GameObject>("Thema/Ani_Room"));

            obj.name = "Ani_Room";


            aniRoom = obj.GetComponent<AniRoom>();
            objManager = obj.GetComponent<ObjectManager>();
        }
        else if (VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
            GameObject obj = Instantiate<GameObject>(Resources.Load<GameObject>("Thema/Room"));

            obj.name = "Room";

            objManager = obj.GetComponent<ObjectManager>();
        }
        else if (VRConfig.gamemode == (int)Game_Mode.Exam)
        {
            GameObject obj = Instantiate<GameObject>(Resources.Load<GameObject>("Thema/Exam_Room"));

            obj.name = "Room";
            obj.gameObject.transform.Find("Woman_Set").gameObject.SetActive(false);

            objManager = obj.GetComponent<ObjectManager>();

            examTray = obj.transform.Find("Tray").GetComponent<ExamTray>();
        }
        else
        {
            GameObject obj = Instantiate<GameObject>(Resources.Load<GameObject>("Thema/Free_Room"));

            obj.name = "Room";
            obj.gameObject.transform.Find("Woman_Set").gameObject.SetActive(false);

            objManager = obj.GetComponent<ObjectManager>();
        }
        #endregion
        // Sets Can_PlayEffect2 two seconds after the room is spawned.
        Invoke("Set_Can_PlayEffect2", 2f);

        if (VRConfig.gamemode == (int)Game_Mode.Game)
            prefabGuest = Resources.LoadAll<GameObject>("Guest/" + ((Thema)VRConfig.thematype).ToString());
    }

    #endregion

    private void Clear()
    {
        isReplay = false;
        isNextStudy = false;
    }

    public void Hide()
    {
        if(!VRConfig.isServer)
        {
            for (int i = 0; i < hands.Length; i++)                              //  [Renew]
            {
            }
        }
    }

    public void Destroy_AttachObj() {
        Destroy(curAttchObj);
    }

    public void Success_Put_Fruit() {
        soundMgr.Success_Put_Fruit();
    }

    #region 화면에 표시
    /// <summary>
    /// Shows the "demonstrating" caption in Study mode and the "practicing" caption in Silsip;
    /// other modes leave the caption unchanged.
    /// </summary>
    public void ShowScreen()
    {
        switch (VRConfig.gamemode)
        {
            case (int)Game_Mode.Study: txtScreen.text = strStudyMsg[VRConfig.nLanguage][0]; objShowScreen.SetActive(true); break;
            case (int)Game_Mode.Silsip: txtScreen.text = strStudyMsg[VRConfig.nLanguage][1]; objShowScreen.SetActive(true); break;
        }
    }

    public void HideScreen()
    {
        txtScreen.text = string.Empty;
        objShowScreen.SetActive(false);
    }
    #endregion

    #region 에스프레소 머신
    public EspressoMachine_Renew GetMachine()
    {
        return objManager.GetMachine();
    }
    #endregion

    #region Get: Get State object
    /// <summary>
    /// Dispatches on the runtime type's full name: a PorterFilterState goes to the porter filter's
    /// hint object, and every other flag goes to the steam pitcher.
    /// </summary>
    public bool GetCheckState(System.Object flag)
    {
        if (flag.GetType().ToString() == "PorterFilterState")
        {
            PorterFilter_Renew pf = (PorterFilter_Renew)GetHintObject(ObjectInfo.PorterFilter);

            // pf.GetCheckState is called even after this null log.
            if (pf == null)
                Debug.Log("Porter null " + pf);

            return pf.GetCheckState(flag);
        }
        else
        {
            Pitcher pitcher = (Pitcher)GetHintObject(ObjectInfo.SteamPitcher);
            return pitcher.GetCheckState(flag);
        }

    }
    public void RemoveState(System.Object flag)
    {
        if (flag.GetType().ToString() == "PorterFilterState")
        {
            ((PorterFilter_Renew)GetHintObject(ObjectInfo.PorterFilter)).RemoveState(flag);
        }
        else
        {
            ((Pitcher)GetHintObject(ObjectInfo.SteamPitcher)).RemoveState(flag);
        }
    }
    public void AddState(System.Object flag)
    {
        // Ignored when gamemode is 1.
        if (VRConfig.gamemode == 1) return; // 시험중

        if (flag.GetType().ToString() == "PorterFilterState")
        {
            ((PorterFilter_Renew)GetHintObject(ObjectInfo.PorterFilter)).AddState(flag);
        }
        else
        {
            ((Pitcher)GetHintObject(ObjectInfo.SteamPitcher)).AddState(flag);
        }
    }
    #endregion

    #region 장착 해제
    public void AllDetach()
    {
        
    }
    #endregion
    #region 힐링모드 진입 x
    public void HeallingMode()
    {
        soundMgr.LoadHealingBGM();
    }
    public void Exit_HealingMode()
    {
        soundMgr.Exit_HealingMode();
    }
    #endregion

    #region 손님 생성 [Split]    
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so every prefab index from 0 to
    /// Length - 1 can be picked; prefabGuest must be loaded and non-empty.
    /// </summary>
    public GameObject Create_Guest()
    {
        int size = prefabGuest.Length;
        int index = UnityEngine.Random.Range(0, size);

        return prefabGuest[index];
    }
    #endregion

    #region Alba Order
    /// <summary>
    /// 알바생 주문 실행
    /// </summary>
    public void Alba_Order(int ordernum)
    {
        // Ignored when gamemode is -1.
        if (VRConfig.gamemode == -1) return; // 시험 중

        aniAlbaGirl.SetInteger("State", 1);

        StartCoroutine(OnCompleteAnimation(ordernum));
    }
    #endregion

    #region OnCompleteAnimation
    /// <summary>
    /// 알바생 애니메이션 대기 후 원상 복귀
    /// </summary>
    /// <returns></returns>
    IEnumerator OnCompleteAnimation(int ordernum)
    {
        yield return new WaitForSeconds(5f);

        if (aniAlbaGirl != null)
        {
            aniAlbaGirl.SetInteger("State", 0);

        }

        yield return new WaitForSeconds(1f);

        if (VRConfig.isPlay)
        {             
            PlayAlbaOneShotSound(ordernum);
        }
    }
    #endregion
    #region Delivery
    /// <summary>
    /// True only when the chair's guest is waiting in the Order state; idx must be below the
    /// current lstGuest count.
    /// </summary>
    public bool GetGuestDelivery(int idx)
    {
        if (lstGuest[idx] != null)
        {
            if (lstGuest[idx].State == PlayerStatus.Order)
                return true;
            else
                return false;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Parallel to nChairGuestIdx: GameLoop writes both at the same index and nulls both when a
    /// guest exits.
    /// </summary>
    List<Guest>                                 lstGuest                        = new List<Guest>();                    //  손님 리스트
    List<OrderIcon>                             removeOrder                     = new List<OrderIcon>();                //  제거할 주문
    public Guest[]                              nChairGuestIdx                  = new Guest[3];                         //  저장된 손님 리스트
    public int                                  nCurThemaNo                     = -1;
    public int                                  nCurStepNo                      = -1;

    /// <summary>
    /// GameLoop sets it true at start and false after the first spawn, so only the first guest
    /// skips the wait.
    /// </summary>
    bool                                        isOut                           = true;
    int                                         TIMEOUT                         = 10;
    int                                         TIME_SPAWN                      = 20;                                   //  등장 간격                                                                     



    public void TogglePause()
    {
        if (pause.activeSelf)
            pause.SetActive(false);
        else
            pause.SetActive(true);
    }
    public void ShowPause()
    {
        pause.SetActive(true);
    }
    public void HidePause()
    {
        pause.SetActive(false);
    }

    /// <summary>
    /// Set from outside to end StudyFree's loop early without counting a failure.
    /// </summary>
    public bool isRestartSilsip = false;
    bool isPlayingHint = true;

    /// <summary>
    /// Set from outside to stop the exam countdown; Exam clears it at start.
    /// </summary>
    public bool isQuitExam = false;

    public string sHintName = string.Empty;
    public GameObject               pause;


}
