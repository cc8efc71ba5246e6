/*
 * Routes interaction events, identified by an integer index, to components on a fixed array of
 * scene objects, and hands out a few scene references. GetInstance finds the manager on one of two
 * named scene objects and caches it. OnEnable picks decoration textures and label text by
 * VRConfig.nLanguage. In CallMessage, each index chooses an array slot and a component call, and
 * the bool separates placing or holding an object from releasing it. Many branches also move
 * tutorial hints through GameMgr. Pour counters persist between calls, so repeated pour events
 * build up an amount until a cap.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ObjectManager : MonoBehaviour        // 조작해야할 오브젝트별 입섷트를 관리
{
    /// <summary>
    /// Filled lazily by GetInstance; if neither named scene object exists it stays null, and each
    /// later call searches the scene again.
    /// </summary>
    static ObjectManager instance;
    [SerializeField]
    private GameObject[] arrObj;
    [SerializeField]
    private Grinder grinder;
    [SerializeField]
    private DrainingBoard dboard;
    [SerializeField]
    private EspressoMachine_Renew machine;
    [SerializeField]
    private PosManager posmanager;
    [SerializeField]
    private Transform pos_grinder;
    [SerializeField]
    private Transform pos_espressoMachine;
    [SerializeField]
    private Transform[] pos_MachineCup;
    [SerializeField]
    private Transform[] pos_DispenserCup;
    /// <summary>
    /// Indexed directly by the message index, so only slots 60–64 are used; 65 entries is the
    /// minimum that makes index 64 valid. Nothing shown resets them.
    /// </summary>
    private int[] nLiquidCount = new int[65];
    /// <summary>
    /// Cap on pour events for indices 60–63; at this count each cup's fill amount has reached 1.0.
    /// </summary>
    private const int MAX_COLL_COUNT = 100;
    [SerializeField]
    private Renderer[] renderDeco;
    [SerializeField]
    private Texture[] texDeco;
    public Transform tranGuest;
    [SerializeField]
    private TextMeshPro[] txtLearning;
    [SerializeField]
    private Animator anim;

    public Animator GetAlba()
    {
        return anim;
    }

    private void OnEnable()
    {
        int id;
        // Language 1 shifts the texture lookup by two; every other language value uses offset 0.
        if (VRConfig.nLanguage == 1)
            id = 2;
        else
            id = 0;

        // renderDeco[i] takes texDeco[i+id], so texDeco needs renderDeco.Length + 2 entries. With
        // two renderers, texDeco[0..1] serve the offset-0 languages and texDeco[2..3] serve
        // language 1.
        for (int i = 0; i < renderDeco.Length; i++)
            renderDeco[i].material.mainTexture = texDeco[i+id];

        // nLanguage selects the strLearningText row directly, so it must be 0 or 1 here.
        // txtLearning may hold at most ten labels.
        for (int i=0; i < txtLearning.Length; i++)
            txtLearning[i].text = strLearningText[VRConfig.nLanguage][i];
    }
    public static ObjectManager GetInstance()   // 싱글톤 함수
    {
        GameObject obj = null;
        if (instance == null)
        {
            // Modes at or above Silsip look for "Room", and lower modes look for "AniRoom". A
            // match without an ObjectManager component leaves instance null.
            if (VRConfig.gamemode >= (int)Game_Mode.Silsip)
                obj = GameObject.Find("Room");
            else
                obj = GameObject.Find("AniRoom");

            if (obj != null)
            {
                instance = obj.GetComponent<ObjectManager>();
            }
        }
        return instance;
    }

    /// <summary>
    /// state is true when an object enters or is held and false when it leaves. Cases that never
    /// read state act on every call, and unlisted indices do nothing.
    /// </summary>
    public void CallMessage(int index, bool state)
    {
        switch (index)
        {
            case 0: // 포터 필터를 그라인더 라이트로 홀드
                PorterFilter_Renew temp = arrObj[0].GetComponent<PorterFilter_Renew>();
                if (state)
                {
                    // Seats the portafilter at the grinder and links it to the grinder; the
                    // grinder only fills it when it holds no coffee yet.
                    temp.InGrinder(pos_grinder);
                    grinder.porterFilter = temp;

                    if (temp.GetCoffee() == 0)
                        grinder.FillCoffee();
                }
                else
                {
                    temp.RestoreComponent();
                    grinder.porterFilter = null;
                }
                break;
            case 2: // 포터 필터 레벨링
                PorterFilter_Renew temp2 = arrObj[0].GetComponent<PorterFilter_Renew>();
                if (state)
                {
                    temp2.GetTempingCount();
                    temp2.Temping();
                }
                break;

            case 3: // 포터 필터를 에스프레소 머신 그룹헤드로 홀드
                PorterFilter_Renew temp3 = arrObj[0].GetComponent<PorterFilter_Renew>();
                if (state)
                {
                    // Passes the group-head position plus a fixed 0 to InMachine.
                    object[] param = { pos_espressoMachine, 0 };
                    temp3.InMachine(param);
                }
                else
                    temp3.OutMachine();
                break;

            // espressoUpLeft
            case 4:
            case 5:
            case 6:
            case 7:
                // Traced: index 4 → arrObj[3], index3 0; 5 → arrObj[4], 1; 6 → arrObj[5], 0; 7 →
                // arrObj[6], 1. Each pair gets index3 values 0 and 1, and the cup position is
                // pos_MachineCup[0..3].
                int index2 = index-1;
                int index3 = 0;
                if (index < 6)
                    index3 = index2 - 3;
                else
                    index3 = index2 - 5;

                ThrowObject_Espreso temp7 = arrObj[index2].GetComponent<ThrowObject_Espreso>();
                if (state)
                {
                    object[] param = { pos_MachineCup[index - 4], 0, index3 };
                    temp7.InMachine(param);
                }
                else
                {
                    object[] param = { 0, index3 };
                    temp7.OutMachine(param);
                }
                break;

            case 9:
                
                // Cases 9 and 10 ignore state: they seat the mug or the ice cup at its dispenser
                // slot and give the matching water handle that cup.
                WaterHandle_Renew temp12 = arrObj[10].GetComponent<WaterHandle_Renew>();
                MugCup_Renew temp13 = arrObj[8].GetComponent<MugCup_Renew>();
                temp13.InMachine(pos_DispenserCup[0]);
                temp12.SetInTheCup(temp13.gameObject);
                break;
            case 10:
                WaterHandle_Renew temp14 = arrObj[11].GetComponent<WaterHandle_Renew>();
                IceCup temp15 = arrObj[9].GetComponent<IceCup>();
                temp15.InMachine(pos_DispenserCup[1]);
                temp14.SetInTheCup(temp15.gameObject);
                break;

            // 핫컵에 에스프레소 붓기
            case 13:
                arrObj[8].GetComponent<MugCup_Renew>().FillEspreso();
                break;
            // 칠링컵에 에스프레소 붓기
            case 14:
                arrObj[9].GetComponent<IceCup>().FillEspreso();
                break;
            case 15:        // 캬라멜 드리즐 주입
            case 16:
                // 15 → arrObj[5] and 16 → arrObj[6], which must carry CappuchinoCup_Renew.
                arrObj[index - 10].GetComponent<CappuchinoCup_Renew>().FillDredge();
                break;
            case 17: // 칠링컵에 얼음 붓기
                arrObj[9].GetComponent<IceCup>().FillIce();
                break;
            case 18: // 아이스스파츌라에 얼음 붓기
                arrObj[12].GetComponent<IceSpoon>().FillIce();
                break;
            case 19: // 스틸러에 밀크 붓기
                arrObj[14].GetComponent<Pitcher>().Fill_Milk_In_Pitcher();
                break;

            // Pitcher in Nozzle
            case 22:
                Pitcher temp5 = arrObj[14].GetComponent<Pitcher>();
                SteamNozzle temp6 = arrObj[16].GetComponent<SteamNozzle>();
                if (state)
                {
                    // Flags and the bubble count are reset before the states are registered.
                    // Steaming starts right away only if the lever is already on.
                    temp5.bInNozzle = true;
                    temp5.bInBubble = true;
                    temp5.nBubbleCnt = 0;
                    temp6.AddState(SteamNozzleState.InPitcher);

                    GameMgr.GetInstance().AddState(PitcherState.Pitcher_in_Nozzle);
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();

                    if (GameMgr.GetInstance().GetCheckState(PitcherState.Lever_On))
                    {
                        temp6.Steaming(true);
                    }
                    else
                    {
                        temp6.Steaming(false);
                    }
                }
                else
                {
                    arrObj[15].GetComponent<Steam_Lever_Button>();
                    temp5.SetBubble(false);
                    temp5.OutInNozzle();

                    GameMgr.GetInstance().RemoveState(PitcherState.Pitcher_in_Nozzle);
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DeDynamicEffect();

                    // On removal, steaming fails when this combined state check passes,
                    // NozzleDensity is not set and the lever is still on. Steaming is switched off
                    // in every case.
                    if (GameMgr.GetInstance().GetCheckState(PitcherState.LessFOAM | PitcherState.TorrentState))
                    {
                        if (!GameMgr.GetInstance().GetCheckState(PitcherState.NozzleDensity) && GameMgr.GetInstance().GetCheckState(PitcherState.Lever_On))
                            GameMgr.GetInstance().FailSteaming();
                    }

                    temp6.Steaming(false);
                }
                break;

            // 클린 업 할 경우 스파츌라 상태 변환
            case 23:
                SteamNozzle temp8 = arrObj[16].GetComponent<SteamNozzle>();
                temp8.SuccessClean();
                break;
            // 더블 베럴 곱게 가는어
            case 24:
            case 25:
                // 24 → arrObj[18] and 25 → arrObj[19]. Each links the mug arrObj[8] on entry and
                // clears the link on exit.
                PumpHandle_Renew temp20 = arrObj[index - 6].GetComponent<PumpHandle_Renew>();
                if (state)
                {
                    temp20.SetInCup(arrObj[8]);
                }
                else
                {
                    temp20.SetInCup(null);
                }
                break;

            case 28: // 쉐이크 시럽
                arrObj[8].GetComponent<MugCup_Renew>().ShakeSyrup();
                break;
            case 29: // 카라멜
            case 30: // 모카
                MugCup_Renew temp4 = arrObj[8].GetComponent<MugCup_Renew>();
                if (index == 29)
                    temp4.FillCaramelDredge();
                else
                    temp4.FillMochaDredge();
                break;
            case 31:    // 탈거 후 포터필터 설거지
                // Each cleanup step finishes its own hint and lights the next one: knock box, then
                // sponge (case 32), then portafilter.
                arrObj[0].GetComponent<PorterFilter_Renew>().EmptyCoffee();

                GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.KnockBox).FinishEvent();
                GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.Sponge_Porter).OnHint();
                break;
            case 32:    // 스펀지로 포터필터 청소하기
                arrObj[0].GetComponent<PorterFilter_Renew>().CleanPorter();

                GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.Sponge_Porter).FinishEvent();
                GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.PorterFilter).OnHint();
                break;
            case 33:    // 물로 입가심 트리거 했을 경우
                arrObj[33].GetComponent<CleanTable_Trigger>().ServerToTrigger();
                break;

            case 34: // 행주 꺼냈는지 확인
                DeterPumpHandle temp9 = arrObj[25].GetComponent<DeterPumpHandle>();

                ThemaMgr curThema = GameMgr.GetInstance().nCurThema;
                // The Hangju hint object is cast outright, so it must be a ThrowObject_Wash.
                ThrowObject_Wash temp10 = (ThrowObject_Wash)curThema.GetHintObject(Washing_Info.Hangju);
                if (state)
                {
                    temp9.SetInHangju(temp10.gameObject);

                    // Once the cloth has bubbles, the pump hints are left alone. Before that,
                    // holding and releasing the cloth swap the hint between the pump and its
                    // trigger.
                    if (temp10.GetBubble())
                        break;

                    curThema.GetHintObject(Washing_Info.DetPumpTrg).FinishEvent();
                    curThema.GetHintObject(Washing_Info.DetPump).OnHint();
                    
                }
                else
                {
                    temp9.OutHangju();

                    if (temp10.GetBubble())
                        break;

                    curThema.GetHintObject(Washing_Info.DetPump).FinishEvent();
                    curThema.GetHintObject(Washing_Info.DetPumpTrg).OnHint();
                }
                break;
            // Coffee Mark Clean
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
                // 36–41 map to arrObj[27..32].
                arrObj[index - 9].GetComponent<DirtyObject>().TouchHangju();
                break;

            // Coffee Mark Clean
            case 42:
            case 43:
            case 44:
            case 45:
            case 46:
            case 47:
                // 42–47 map to the same arrObj[27..32] as the touch cases, here showing particles
                // and hiding bubbles.
                DirtyObject temp11 = arrObj[index - 15].GetComponent<DirtyObject>();
                temp11.ShowParticle();
                temp11.HideBubble();
                break;

            case 48:
            case 49:
            case 50:
                Debug.Log("CAlling index : "+ index.ToString());
                // Only proceeds when the washing theme's Destroy_RandomPick returns true. Indices
                // 48–50 remove arrObj[27..29] as cups and set the first-draining state.
                if(((Washing)GameMgr.GetInstance().nCurThema).Destroy_RandomPick())
                {
                    DirtyObject temp21 = arrObj[index - 21].GetComponent<DirtyObject>();
                    temp21.DetachObject();
                    // Deactivating first hides the object in this frame, because Unity defers
                    // Destroy until the end of the frame.
                    temp21.gameObject.SetActive(false);
                    Destroy(temp21.gameObject);

                    dboard.CupOnBoard();
                    ((Washing)GameMgr.GetInstance().nCurThema).SetFirstDraining();

                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DrainingBoard).FinishEvent();
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).OnHint();
                }
                break;

            // else
            case 51:
            case 52:
            case 53:
                // 51–53 remove arrObj[30..32] and place a dish, rather than a cup, on the draining
                // board.
                if (((Washing)GameMgr.GetInstance().nCurThema).Destroy_RandomPick())
                {
                    DirtyObject temp21 = arrObj[index - 21].GetComponent<DirtyObject>();
                    temp21.DetachObject();
                    temp21.gameObject.SetActive(false);
                    Destroy(temp21.gameObject);

                    dboard.DishOnBoard();
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DrainingBoard).FinishEvent();
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).OnHint();
                }
                break;

            // 캬푸치노 컵에 우유붓기
            case 60:
            case 61:
            case 62:
            case 63:
                // Example: the first event on index 60 raises the counter to 1 and fills arrObj[3]
                // to 0.01. After 100 events the amount is 1.0, and further events are ignored.
                // Indices 60–63 address arrObj[3..6].
                if (nLiquidCount[index] >= MAX_COLL_COUNT)
                    break;

                nLiquidCount[index]++;
                float amount = nLiquidCount[index] / 100.0f;
                arrObj[index-57].GetComponent<CappuchinoCup_Renew>().FillMilk(amount);
                break;

            // ETC
            case 64:
                // The mug caps at 50 events, so each event adds 0.02 and the fill reaches 1.0.
                if (nLiquidCount[index] >= 50)
                    break;

                nLiquidCount[index]++;
                float amount2 = nLiquidCount[index] / 50.0f;
                arrObj[8].GetComponent<MugCup_Renew>().FillMilk(amount2);
                break;
        }


    }
    // 이름으로 인덱스 변환
    private int GetObjectIndex(string objname)
    {
        // The name must match an ObjectInfo member exactly, since Enum.Parse throws on unknown
        // names. The member's numeric value becomes the array index.
        return (int)System.Enum.Parse(typeof(ObjectInfo), objname);
    }
    // 이름으로 오브젝트 반환
    public GameObject GetObject(string objname)
    {
        return arrObj[GetObjectIndex(objname)];
    }

    /// <summary>
    /// Row 0 holds Korean labels and row 1 English, ten each, in txtLearning order. The English row
    /// uses \n to wrap long labels.
    /// </summary>
    private string[][] strLearningText = { new string[] {"컵 워머", "스팀버튼", "자동 추출버튼", "수동 추출버튼", "스팀노즐", "압력게이지", "그룹헤드", "포터필터", "온수버튼", "전원버튼"},
                                            new string[] {"Cup Warmer", "Steam Button", "Automatic\nExtraction\nButton", "Manual\nExtraction\nButton", "Steam Nozzle", "Pressure\nGauge", "Group Head", "Portafilter", "Hot Water\nButton", "Power Button" } };
    #region GET_MEMBER
    /// <summary>
    /// Plain accessors for references assigned in the inspector.
    /// </summary>
    public PosManager GetPosManager()
    {
        return posmanager;
    }

    public EspressoMachine_Renew GetMachine()
    {
        return machine;
    }
    #endregion
}
