/*
 * Drives one customer through a cafe visit: it walks by NavMesh to a goal point, reacts to named
 * trigger zones reported by GuestBodyCollider, orders, sits, waits with a countdown, then eats or
 * gets angry and walks out. Progress is held in State plus the isOrder, isChair and isReverse
 * flags, and the Animator integer "State" is set alongside them. OnCompleteAnimation waits for
 * each animation, picks the next one and moves a guest left in Wait to Exit. Waiting, Eating,
 * Happy, Angry_Fail and Eat_Object are called from outside, so the countdown only advances while a
 * caller keeps invoking Waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class Guest : MonoBehaviour
{
    [SerializeField]
    private Animator anim;

    [SerializeField]
    private GuestDrink drink;

    [SerializeField]
    private GameObject obj;

    public NavMeshAgent nv;

    private OrderIcon orderIcon;

    [SerializeField]
    private Material[] matEyes;

    [SerializeField]
    private Material[] matCloths;

    [SerializeField]
    private Texture[] texEyes;

    [SerializeField]
    private Texture[] texCloths;

    [SerializeField]
    private SkinnedMeshRenderer meshChar;

    /// <summary>
    /// Target yaws used by Update: 90° when seated or in a TurnUp zone, 180° for TurnLeft and 270°
    /// for TurnDown.
    /// </summary>
    private Vector3 vecRotateface = new Vector3(0f, 90f, 0f);
    private Vector3 vecRotatefaceLeft = new Vector3(0f, 180f, 0f);
    private Vector3 vecRotatefaceDown = new Vector3(0f, 270f, 0f);

    /// <summary>
    /// Spawn position saved by Init. A guest whose nChair is 3 walks back here on exit.
    /// </summary>
    private Vector3 vecStart = Vector3.zero;


    public bool isReverse;
    private bool isHit;
    public bool isChair;
    public bool isOrder;
    /// <summary>
    /// Seconds left before the guest's patience runs out. Order fills it and Waiting decrements it.
    /// </summary>
    private float nWaitingCount;

    /// <summary>
    /// Eat sets this to 4 and Eating counts it down. It stops decreasing once it reaches zero or
    /// goes slightly below.
    /// </summary>
    public float fEatTimeCount;

    [SerializeField]
    private GameObject objCoinEffect;


    /// <summary>
    /// Index into vecGoal, set by Init; it stays -1 until then.
    /// </summary>
    public int nChair = -1;
    /// <summary>
    /// A guest whose nChair equals this per-theme value leaves at the Stop trigger instead of
    /// drawing a recipe.
    /// </summary>
    public int nCurrentMaxChair = -1;
    private int nLevel;

    [SerializeField]
    private GameObject objBubble;
    public GuestTimer gst;

    [SerializeField]
    private Material matRecipe;
    [SerializeField]
    private Material matFood;

    [SerializeField]
    private Image imgFood;
    [SerializeField]
    private Image imgRecipe;

    /// <summary>
    /// Source of nCurrentMaxChair, indexed by VRConfig.thematype.
    /// </summary>
    public int[] arrChairMAX = new int[] { 3, 3, 6 };

    Collider coll;

    private PlayerStatus pState;

    private bool isAngry;

    /// <summary>
    /// Patience in seconds for each level returned by GameMgr.GetLevel; level 3 gives 85.
    /// </summary>
    private int[] enduranceTime = { 90, 90, 90, 85, 85, 80, 75 };
    /// <summary>
    /// Coins paid per food number after Happy; food 1 pays 40.
    /// </summary>
    private int[] arrGoldTable = { 25, 40, 45, 50, 60, 60};


    private int nFoodNum = -1;

    private bool isPosOrder;

    private bool isCheckUp;
    private bool isCheckLeft;
    private bool isCheckDown;


    /// <summary>
    /// Weights indexed as [theme][level][food]. Every row sums to 100, and GetFoodNum picks a food
    /// with probability proportional to its weight.
    /// </summary>
    private int[][][] recipeTable = new int[][][] {
        new int[][] {
            new int[] {100, 0, 0, 0, 0, 0 },
            new int[] { 60, 40, 0, 0, 0, 0},
            new int[] { 50, 40, 0,10, 0, 0},
            new int[] { 40, 50, 0,10, 0, 0},
            new int[] { 40, 40, 0,20, 0, 0},
        },


        new int[][] { // 캐릭터 여행
            new int[] { 100, 0,  0, 0, 0, 0},
            new int[] {  50, 30, 20, 0, 0, 0},
            new int[] {  50, 20, 30, 0, 0, 0},
            new int[] {  40, 20, 30,10, 0, 0},
            new int[] {  30, 20, 30,20, 0, 0},
            new int[] {  30, 10, 40,20, 0, 0},
        },

        new int[][] { // 베니스
            new int[] { 100, 0, 0, 0, 0, 0 },
            new int[] { 50, 30, 20, 0, 0, 0 },
            new int[] { 40, 30, 20, 10, 0, 0 },
            new int[] { 40, 20, 20,10, 10, 0 },
            new int[] { 20, 20, 20, 20,10, 10 },
            new int[] { 10, 20, 10, 20, 20, 20 }
        }
    };

    /// <summary>
    /// Init sends the agent to vecGoal[nChair].
    /// </summary>
    public Vector3[] vecGoal = new Vector3[] {
        new Vector3(2.792f, 0f, -1.57f), 
        new Vector3(1.109f, 0f, -1.57f), 
        new Vector3(-0.58f, 0f, -1.57f), 
        new Vector3(0.4500005f, 0f, -4.35f)
    };

    public PlayerStatus State
    {
        get { return pState; }
        set { pState = value; }
    }

    public float WaitingTime
    {
        get { return nWaitingCount;}
        // The setter adds rather than assigns. So WaitingTime = 0 in Init leaves the count
        // unchanged, and Order's assignment adds the level's endurance to whatever remains.
        private set
        {
              nWaitingCount += value;
        }
    }

    public int FoodNum // 음식 번호
    {
        get { return nFoodNum; }
    }

    public bool PosOrder
    {
        get { return isPosOrder; }
        set { isPosOrder = value; }
    }

    void Start()
    {
        coll = GetComponent<Collider>();
        nCurrentMaxChair = arrChairMAX[VRConfig.thematype];
    }

    /// <summary>
    /// Records the spawn point for the way back, stores the goal index, sets Animator State 1 and
    /// starts navigation. index must be within vecGoal.
    /// </summary>
    public void Init(int index)
    {
        vecStart = transform.position;

        nChair = index;
        WaitingTime = 0;
        anim.SetInteger("State", 1);

        nv.SetDestination(vecGoal[nChair]);
    }

    public void Init(int index, GuestTimer gst)
    {
        if(index < 3)
        {
            _ = GameMgr.GetInstance().GetPlayer().objDeliveryParent[index];
        }
        Init(index);
    }

    public bool CompareOrder(int index)
    {
        if(FoodNum == index)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each frame eases the rotation toward a target. Lerp with Time.deltaTime covers a fraction of
    /// the remaining angle, so turns slow down as they finish.
    /// </summary>
    void Update()        
    {

        // A guest that is neither seated nor ordering is held at Animator State 1 while Idle or
        // Exit.
        if(!isChair && !isOrder)
        {
            if (State.Equals(PlayerStatus.Idle) || State.Equals(PlayerStatus.Exit))
            {
                anim.SetInteger("State", 1);
            }
        }
        
        if (isChair && !isReverse) 
        {  
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(vecRotateface), Time.deltaTime);
        }
        else
        {
            // Turn zones only apply when the guest is not seated or is leaving. Up takes priority
            // over Left, and Left over Down.
            if(isCheckUp)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(vecRotateface), Time.deltaTime * 2f);
            }
            else if(isCheckLeft)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(vecRotatefaceLeft), Time.deltaTime * 3f);
            }
            else if(isCheckDown)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(vecRotatefaceDown), Time.deltaTime * 2f);
            }
            else
            {
                // With no zone active, a leaving guest faces its direction of travel. The epsilon
                // check avoids calling LookRotation on a zero velocity.
                if(isReverse)
                {
                    if(nv.velocity.sqrMagnitude > Mathf.Epsilon)
                    {
                        Vector3 angle = Quaternion.LookRotation(nv.velocity.normalized).eulerAngles;
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(angle), Time.deltaTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first call after the timer was hidden only shows it full and requests the order icon;
    /// later calls count down by the frame time.
    /// </summary>
    public void Waiting()
    {
        if(gst != null)
        {
            if (!gst.gameObject.activeSelf)
            {
                gst.SetText(1.0f, WaitingTime);
                gst.gameObject.SetActive(true);
                orderIcon = GameMgr.GetInstance().GetPlayer().ShowOrder(nChair.ToString(), nFoodNum);

                
                if (orderIcon != null)
                {
                    Debug.Log("here call?");
                    orderIcon.gst.SetText(1.0f, WaitingTime);
                    orderIcon.gst.gameObject.SetActive(true);
                }

            }
            else
            {

                nWaitingCount -= 1.0f * Time.deltaTime;
                // fValue equals remaining / endurance. With endurance 90 and 45 seconds left, 1 -
                // (90 - 45) / 90 = 0.5.
                float fValue  = 1.0f - (enduranceTime[nLevel] - nWaitingCount) / enduranceTime[nLevel];

                gst.SetText(fValue, WaitingTime);
                if (orderIcon != null)
                {
                    orderIcon.gst.SetText(fValue, WaitingTime);
                }
            }
        }
    }

    /// <summary>
    /// Only a guest whose order icon was shown can cancel. The icon is queued on the player's
    /// removal list rather than destroyed here, and the return value tells Angry_Fail whether to go
    /// on.
    /// </summary>
    public bool CancelOrder()
    {
        if(orderIcon != null)
        {
            gst.gameObject.SetActive(false);
            GameMgr.GetInstance().GetPlayer().lstRemoveOrderIcon.Add(orderIcon);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plays the fail sounds and costs one life only if CancelOrder succeeded, so an angry guest
    /// without an icon costs nothing.
    /// </summary>
    public void Angry_Fail()
    {
        if(!CancelOrder())
        {
            return;
        }
        GameMgr.GetInstance().PlayTwoSound(SoundEffect.OrderFail, SoundEffect.CatAngry, 1.0f);
        GameMgr.GetInstance().GetPlayer().CurrentLife--;
        Angry();
    }

    /// <summary>
    /// Setting State to Wait lets OnCompleteAnimation switch it to Exit later. isAngry makes that
    /// coroutine hide the timer and pause 2 seconds.
    /// </summary>
    public void Angry()
    {
        if (!isHit)
        {
            objBubble.SetActive(false);
            State = PlayerStatus.Wait;
            isAngry = true;
        }
 
        anim.SetInteger("State", 6);
        StartCoroutine(OnCompleteAnimation());

    }

    public void CloseOrder()
    {
        objBubble.SetActive(false);
        gst.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaving starts one second later through Invoke, which finds OnCallback_Exit by its name, so
    /// renaming that method stops guests from leaving.
    /// </summary>
    public void Exit()
    {
        Invoke("OnCallback_Exit", 1f);
    }

    public void OnCallback_Exit()
    {
        // isReverse makes Update turn the guest toward its direction of travel while it walks out.
        isReverse = true;
        Debug.Log("ExitWalk : " + NavMesh.GetAreaFromName("ExitWalk").ToString());
        nv.areaMask = 8;
        // Index 3 walks back to the spawn point recorded by Init.
        if(nChair == 3)
        {
            nv.SetDestination(vecStart);
            return;
        }
        nv.SetDestination(vecGoal[6]);
    }

    /// <summary>
    /// Leaving a turn zone clears its flag. The Chair flag is only cleared for a guest already in
    /// Exit.
    /// </summary>
    public void OnBodyTriggerExit(Collider other)
    {
        switch (other.name)
        {
            case "Chair":
                if (State.Equals(PlayerStatus.Exit) && isChair)
                {
                    isChair = false;
                }
                break;

            case "TurnUp":
                isCheckUp = false;
                break;

            case "TurnLeft":
                isCheckLeft = false;
                break;

            case "TurnDown":
                isCheckDown = false;
                break;
        }
    }

    public void OnBodyTriggerEnter(Collider other)
    {
        switch(other.name)
        {
            case "Stop":
                // A guest at the per-theme limit counts an order with GameMgr and leaves at once.
                // Others, unless already exiting, draw their dish here, which sets FoodNum; until
                // then FoodNum is -1.
                if(nChair == nCurrentMaxChair)
                {
                    State = PlayerStatus.Exit;
                    GameMgr.GetInstance().nOrderCnt++;
                    Exit();
                }
                else
                {
                    if(!State.Equals(PlayerStatus.Exit))
                    {
                        DrawRecipe();
                    }
                }
                break;

            case "Finish":
                // Only exiting guests are removed at Finish.
                if(State.Equals(PlayerStatus.Exit))
                {
                    Destroy(gameObject);
                }
                break;

            case "TurnUp":
                isCheckUp = true;
                break;

            case "TurnLeft":
                isCheckLeft = true;
                break;

            case "TurnDown":
                isCheckDown = true;
                // TurnDown also snaps the rotation to 270° at once instead of waiting for Update's
                // easing.
                transform.localRotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
                break;

            case "Order":                               // 주문
                if (State.Equals(PlayerStatus.Idle))    // 앉은 상태가 아니면
                {
                    // isOrder makes the order run only once, even if the trigger is entered again.
                    if(!isChair && !isOrder)
                    {
                        isOrder = true;
                        nv.isStopped = true;

                        transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));

                        anim.SetInteger("State", 9);  // 주문 애니메이션
                        
                        StartCoroutine(OnCompleteAnimation());

                        // Order schedules navigation to resume. Alba_Order receives the FoodNum
                        // drawn by DrawRecipe, or -1 if none was drawn.
                        Order();
                        GameMgr.GetInstance().Alba_Order(FoodNum);
                    }
                }
                break;

            case "Chair":   // 의자
                // isChair blocks re-entry. State becomes Order 3 seconds later, through the Chair
                // method invoked by name.
                if(!isChair)
                {
                    anim.SetInteger("State", 0);
                    isChair = true;

                    
                    objDetectChar.SetActive(false);
                                       
                    StartCoroutine(OnCompleteAnimation());
                    Invoke("Chair", 3.0f);       // 3초 후에 Chair 함수 호출
                }
                break;
        }
    }

    [SerializeField]
    private GameObject objDetectChar;

    /// <summary>
    /// Weighted pick: sums the row, draws iRandom in [0, total), then walks the cumulative sums.
    /// Example: theme 0, level 1, row {60, 40, ...}, iRandom 75 fails 75 &lt; 60, then 75 &lt; 100
    /// holds, giving food 1. Levels past the last row use the last row.
    /// </summary>
    private int GetFoodNum(int level)
    {
        int i = 0;
        int[] table = null;
        int iMaxWeigh = 0;
        int iRandom = 0;

        int iMaxLength = recipeTable[VRConfig.thematype].Length;

        if (level >= iMaxLength)
        {
            table = recipeTable[VRConfig.thematype][iMaxLength - 1];
        }
        else
        {
            Debug.Log("foodTable thematype : " + VRConfig.thematype + ", level : " + level);
            table = recipeTable[VRConfig.thematype][level];
        }

        for (i = 0; i < table.Length; i++)
        {
            iMaxWeigh += table[i];
        }

        iRandom = Random.Range(0, iMaxWeigh);

        iMaxWeigh = 0;
        for (i = 0; i < table.Length; i++)
        {
            if (table[i] == 0)
            {
                break;
            }
            if (iRandom < (table[i] + iMaxWeigh))
            {
                break;
            }
            iMaxWeigh += table[i];
        }
        // If the loop ran off the end without a match, food 0 is returned.
        if (i == table.Length)
        {
            i = 0;
        }
        // In the City theme a result of 2 is replaced by 3.
        if(VRConfig.thematype == (int)Thema.City && i == 2) // 오버라이딩
        {
            i = 3;
        }
        return i;
    }


    /// <summary>
    /// nLevel indexes enduranceTime, so GetLevel must return a value from 0 to 6.
    /// </summary>
    private void Order()
    {
        nLevel = GameMgr.GetInstance().GetLevel();
        WaitingTime = enduranceTime[nLevel];

        // Timeline after the Order trigger: 4 s later Animator State goes to 1, and 1.9 s after
        // that (2.5 - 0.6) navigation resumes, 5.9 s in total.
        Invoke("InvokeOrder", 4.0f);
    }

    private void InvokeOrder()
    {
        anim.SetInteger("State", 1);
        Invoke("ResumeNavigation", 2.5f - 0.6f);
    }

    private void ResumeNavigation()
    {
        nv.isStopped = false;
       
    }

    private void Chair()    // 의자에 앉는 함수
    {
        State = PlayerStatus.Order;
    }

    /// <summary>
    /// Each call gives imgRecipe a fresh material copy, so the recipe texture stays on this guest.
    /// The texture is fetched from the player by the newly drawn FoodNum.
    /// </summary>
    private void DrawRecipe()
    {
        nLevel = GameMgr.GetInstance().GetLevel();
        imgRecipe.material = Instantiate(matRecipe);


        nFoodNum = GetFoodNum(nLevel);

        imgRecipe.material.SetTexture("_BaseMap", Instantiate(GameMgr.GetInstance().GetPlayer().GetTexture(nFoodNum)));
        objBubble.SetActive(true);
    }

    /// <summary>
    /// Parents the delivered object under the drink slot for FoodNum with a zeroed local pose, so
    /// FoodNum must index drink.tranCoffee.
    /// </summary>
    public void Eat_Object(GameObject obj)
    {
        obj.transform.SetParent(this.drink.tranCoffee[FoodNum], false);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;

        Eat();
    }

    /// <summary>
    /// Hides the bubble and the timer and starts the 4-second eating countdown that Eating
    /// advances.
    /// </summary>
    public void Eat()
    {
        fEatTimeCount = 4.0f;
        State = PlayerStatus.Eat;
        objBubble.SetActive(false);
        gst.gameObject.SetActive(false);
        anim.SetInteger("State", 4);
    }

    public void Eating()
    {
        if(fEatTimeCount > 0)
        {
            fEatTimeCount -= 1.0f * Time.deltaTime;
        }
    }

    /// <summary>
    /// The Wait check makes repeated calls act only once, and setting Wait lets OnCompleteAnimation
    /// move the guest to Exit afterwards. The coin payout happens in that coroutine.
    /// </summary>
    public void Happy()
    {
        if(State != PlayerStatus.Wait)
        {
            State = PlayerStatus.Wait;

            if(drink != null)
            {
                Destroy(drink.gameObject);
            }

            GameMgr.GetInstance().PlayTwoSound(SoundEffect.CatHappy, SoundEffect.CatCoin, 0.25f);
            objCoinEffect.SetActive(true);

            anim.SetInteger("State", 5);

            StartCoroutine(OnCompleteAnimation());
        }
    }

    IEnumerator OnCompleteAngry()
    {
        int state = anim.GetInteger("State");
        yield return new WaitUntil(() =>
            (state == 6) &&
            (!anim.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("cat_angry")) &&
            (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        );
        anim.SetInteger("State", 2);
    }

    /// <summary>
    /// Captures the Animator State value set just before the call, then waits. For value 6 it waits
    /// until the clip is no longer cat_angry; otherwise it waits until normalizedTime is below 1.
    /// The captured value then picks the next Animator state.
    /// </summary>
    IEnumerator OnCompleteAnimation()
    {
        int state = anim.GetInteger("State");
        yield return new WaitUntil(() =>
            ((anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) && (state != 6)) ||
            (state == 6) && (!anim.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("cat_angry"))
        );

        // After value 6, angry guests hide the timer, pause 2 s and go on to value 1. Other guests
        // are treated as 3 and go to 2.
        if ((state == 6) && (!anim.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("cat_angry")))
        {
            if(isAngry)
            {
                state = 11;
                gst.Hide();
                yield return new WaitForSeconds(2.0f);
            }
            else
            {
                state = 3;
            }
        }

        // After Happy's value 5, the food's gold is queued on GameMgr (food 2 queues 45). After 2
        // s the guest goes to value 1.
        if(state == 5)  // Happy
        {
            int gold = arrGoldTable[nFoodNum];

            objCoinEffect.SetActive(false);
            GameMgr.GetInstance().queueCoin.Enqueue(gold);

            yield return new WaitForSeconds(2.0f);
            state = 11;
        }


        // Mapping of the captured value: 11 goes to 1, 9 goes to 8, 0 or anything 3 and above goes
        // to 2, and anything else goes to 0.
        if (state == 11) // angry and smile
        {
            anim.SetInteger("State", 1);
        }
        else if (state == 9)  // Order
        {
            anim.SetInteger("State", 8);
        }
        else
        {
            if ((state >= 3) || (state == 0))
            {
                if(state != 5)
                {
                    Debug.Log("SitSIt");
                    anim.SetInteger("State", 2);
                }
            }
            else
            {
                anim.SetInteger("State", 0);
            }
        }

        // Guests left in Wait by Angry or Happy start exiting here.
        if (State.Equals(PlayerStatus.Wait))
        {
            State = PlayerStatus.Exit;
        }


    }

}
