/*
 * Base behaviour for grabbable props. It handles theme-based visibility and pickability, hover
 * materials, hint and guide effects found as child objects, success and fail reports to GameMgr,
 * and return to the starting pose. Start tests the current theme against the showState and
 * pickState bit masks. GetComponent then caches the parent, rigidbody, permission, start pose and
 * effect children, and only after that does DynamicInfo let a subclass add its setup. OnPickHand
 * and OnDetachHand keep isAttach in step with the hand.
 */
using Oculus.Interaction;
using Oculus.Interaction.HandGrab;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ThrowObject_Renew : MonoBehaviour
{
    protected Transform tranParent; //부모 위치(복귀를 위하여 필요) ex)Cup에는 sink, Pitcher에는 Table
    protected Material baseMaterial;//기본 머테리얼
    protected Material hoverMaterial;//Hover 머테리얼(Object에 따라서 다름 ex)cup-초록색, pitcher-하얀색
    protected Renderer baseRender;//material에 해당 Render
    protected bool bActiveEvent; //Object가 활성화가 되었는지 체크
    protected bool isClear = false;//Cup에만 필요하고 cup에 coffee가 들어갔다가 나오면 다시 planet으로 나가도록 체크
    [HideInInspector]
    public bool isAttach = false;//oculus interaction에서 인터렉션 체크

    [CEnumFlags]
    [SerializeField]
    private ThemaInfo_Bit pickState;

    [CEnumFlags]
    [SerializeField]
    private ThemaInfo_Bit showState = (ThemaInfo_Bit)int.MaxValue;

    [HideInInspector]
    public bool isReposit = false;
    private bool isSuccess = false;

    protected GameObject objEffect;

    protected Rigidbody rigid;
    protected Interactive_Permission permission;
    protected HandGrabInteractor curHand = null;

    public int nOrderNum = -1;//카페 연습모드에서 순서를 지정

    protected Vector3 oldPosition;    //리포지션시 원상 복귀 할 위치
    protected Quaternion oldRotation; //리포지션시 원상 복귀 할 회전 값

    protected string sOwnKey = string.Empty;

    public float fRepositTime = 1f;  //lerning 모드 리포지션 시간
    public float fFinishEventTime = 0.5f;  //FinishEvent를 설정하지 않고 시간이 지나면 FinishEvent를 호출하도록
 
    protected GameObject objSuccess; //Success가 커졌다 작아지는 객체 이펙트 효과 

    protected GameObject objGuide; //이 오브젝트가 가리키는 가이드
    [SerializeField]
    private float fAfterLerningTime = 1f; // 3D 가이드를 보여주고 이시간만큼 뒤에 Lerning이 끝난다.
    /// <summary>
    /// 오퍼레이터 
    /// </summary>
    public Grabbable grabbable;
    /// <summary>
    /// event 용
    /// </summary>
    [HideInInspector]
    public PointableUnityEventWrapper eventWrapper;

    private void Start()
    {

        // A prop hidden for this theme returns before caching anything, so nothing below runs for
        // it.
        if (!ShowingObject())
        {
            gameObject.SetActive(false);
            return;
        }
        if(VRConfig.gamemode==(int)Game_Mode.Silsip)
        {
            // Theme n maps to bit 1 << n; theme 3 tests bit 8, and the prop stays grabbable only
            // if pickState has that bit.
            ThemaInfo_Bit themaInfo = (ThemaInfo_Bit)(1 << GameMgr.GetInstance().nCurThemaNo);
            if ((pickState & themaInfo) != themaInfo)
            {
                if(grabbable != null)
                    grabbable.enabled = false;
            }
        }

        // DynamicInfo runs after the cache is filled, so subclass setup can use rigid and the
        // effect children.
        GetComponent();
        DynamicInfo();
    }

    protected virtual void DynamicInfo()
    {

    }

    public virtual bool ShowingObject()
    {
        ThemaInfo_Bit themaInfo = (ThemaInfo_Bit)(1 << GameMgr.GetInstance().nCurThemaNo);
        return (showState & themaInfo) == themaInfo;
    }

    public void GetComponent()
    {
        tranParent = transform.parent;
        rigid = GetComponent<Rigidbody>();
        permission = GetComponent<Interactive_Permission>();

        // This start pose is where ImmediatelyReposit puts the prop back.
        oldPosition = transform.position;
        oldRotation = transform.rotation;

        GetEffect();
    }

    public virtual bool GetGrab()
    {
        return permission.GetGrab();
    }

    public bool GetEvent()
    {
        return bActiveEvent;
    }

    //마이크로 일때 버튼을 눌렀을때 파티클 보여주기
    public void ShowParticle()
    {
        if (objSuccess != null)
        {
            StartCoroutine(aniSuccess());
        }
    }

    public void ShowSuccess()
    {
        // The success count rises even with no Success child; ShowParticle plays the same pulse
        // without counting.
        GameMgr.GetInstance().nResult_Success++;

        if (objSuccess != null)
        {
            StartCoroutine(aniSuccess());
        }
    }

    /// <summary>
    /// The Success child is shown for one second of unscaled time, with the completion sound.
    /// </summary>
    protected IEnumerator aniSuccess()
    {
        objSuccess.SetActive(true);
        GameMgr.GetInstance().PlayEffect2(SoundEffect.Complete);
        yield return new WaitForSecondsRealtime(1f);
        objSuccess.SetActive(false);
    }

    public void ShowGuide()
    {
        Debug.Log("Call ShowGuide");        
        if (objGuide != null)
        {
            objGuide.SetActive(true);
        }
    }

    public virtual void HideGuide()
    {
        if (objGuide != null)
        {
            objGuide.SetActive(false);
        }

        ShowSuccess();

        // AfterLerning is called by name after fAfterLerningTime seconds.
        Invoke("AfterLerning", fAfterLerningTime);
    }

    protected virtual void AfterLerning()
    {

    }

    public bool GetGuide()
    {
        if (objGuide == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Assumes a Guide child exists; Learning_Guide checks GetGuide first.
    /// </summary>
    public bool GetCurrentGuide()
    {
        if (!objGuide.activeSelf)
        {
            return false;
        }

        return true;
    }

    public void Fail()
    {
        GameMgr.GetInstance().Fail_Renew();
    }

    public void Learning_Guide()//잡았을때 Effect제거
    {
        // Grabbing while the guide shows counts as success; grabbing while it exists but is hidden
        // reports a fail; with no guide nothing happens.
        if (GetGuide())
        {
            if (GetCurrentGuide())
            {
                HideGuide();
            }
            else
            {
                Fail();
            }
        }
    }

    public virtual void DynamicEffect()
    {

    }

    public virtual void DeDynamicEffect()
    {

    }

    public bool CheckThema()
    {
        // Outside Silsip mode every prop passes; inside it, the same pickState bit test as Start
        // applies.
        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
            ThemaInfo_Bit themaInfo = (ThemaInfo_Bit)(1 << GameMgr.GetInstance().nCurThemaNo);
            return (pickState & themaInfo) == themaInfo;
        }
        return true;
    }

    protected virtual void SubHover()
    {

    }

    protected virtual void SubRelease()
    {

    }

    public virtual void OnHover()
    {
        if (!CheckThema())
        {
            return;
        }

        // The materials swap only when baseRender has been assigned, which this class does not do.
        if (baseRender)
        {
            baseRender.material = hoverMaterial;
        }

        SubHover();
    }

    public virtual void OnRelease()
    {
        if (!CheckThema())
        {
            return;
        }

        if (baseRender)
        {
            baseRender.material = baseMaterial;
        }

        SubRelease();
    }

    public virtual void OnRelease(OVRGrabber_Custom hand)
    {

    }

    private void GetEffect()
    {
        // A missing child leaves its field null, and the methods that use it skip it.
        Transform txEffect = gameObject.transform.Find("Effect");
        if (txEffect != null)
        {
            objEffect = txEffect.gameObject;
        }
        else
        {
            objEffect = null;//이펙트가 없으면 null
        }

        txEffect = transform.Find("Success");
        if (txEffect != null)
        {
            objSuccess = txEffect.gameObject;
        }
        else
        {
            objSuccess = null;//이펙트가 없으면 null
        }

        txEffect = transform.Find("Guide");
        if (txEffect != null)
        {
            objGuide = txEffect.gameObject;
        }
        else
        {
            objGuide = null;//이펙트가 없으면 null
        }
    }

    public virtual void OnHint()
    {
        bActiveEvent = true;
        SetEffect(true);
    }

    public virtual void FinishEvent()
    {
        bActiveEvent = false;
        if (objEffect != null)
        {
            objEffect.SetActive(false);
        }
    }

    public virtual void FinishEventIntval()
    {
        // Ends the event after fFinishEventTime seconds instead of at once.
        Invoke("FinishEvent", fFinishEventTime);
    }

    public virtual void SetEffect(bool state)
    {
        // A held prop never changes its effect, and with VRConfig.isGuide off no effect is
        // switched here.
        if (isAttach == true)
        {
            return;
        }

        if (objEffect == null)
        {
            return;//이펙트가 없으면 null
        }

        if (VRConfig.isGuide)
        {
            objEffect.SetActive(state);
        }
    }

    //object를 잡아졌을때 Raycast에 의해서 체크
    public virtual void AttachEffect()
    {
    }

    //object를 놨을때 Raycast에 의해서 체크
    public virtual void DetachEffect()
    {

    }

    public void CheckSetEffect(bool state)
    {
        if (bActiveEvent == true)
        {
            SetEffect(state);//Active시 보여줌
        }
    }

    public virtual void ShowEffect()
    {
        if (VRConfig.isGuide && bActiveEvent)
        {
            SetEffect(true);
        }
    }

    public virtual void HideEffect()
    {
        if (objEffect != null)
        {
            objEffect.SetActive(false);
        }
    }

    public virtual void Reposit()
    {
        // The flag blocks repeats while the delay runs, so repeated calls report one fail.
        if (isReposit == false)
        {
            isReposit = true;
            GameMgr.GetInstance().Fail();
            StartCoroutine(PlayReposit());
        }
    }

    protected virtual IEnumerator PlayReposit()
    {
        if (isReposit == true)
        {
            yield return new WaitForSeconds(fRepositTime);
            ImmediatelyReposit();
        }
    }

    public virtual void ImmediatelyReposit()
    {
        if (curHand != null)
        {
            curHand = null;
        }
        // Velocities are cleared and the body put to sleep before the move, so no leftover motion
        // carries over; calling this directly reports no fail.
        rigid.linearVelocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
        rigid.Sleep();

        transform.position = oldPosition;
        transform.rotation = oldRotation;

        rigid.WakeUp();

        isReposit = false;
    }

    public virtual void OnPickHand()
    {
        OnPickHand(null);
    }

    public void OnPickHand(HandGrabInteractable grabObj)
    {
        if (!CheckThema())
        {
            return;
        }

        Debug.Log("In OnPickHand");
        // isAttach is set before AttachEffect, so SetEffect ignores effects requested there. The
        // pick sound goes to any OnPickSound receiver, and is skipped without error when there is
        // none.
        isAttach = true;
        Debug.Log("In OnPickHand isAttach : " + isAttach);

        AttachEffect();

        //object잡을때 sound
        gameObject.SendMessage("OnPickSound", SendMessageOptions.DontRequireReceiver);
    }

    public void OnDetachHand()
    {
        Debug.Log("Call OnDetachHand!!!");

        if (!CheckThema())
        {
            return;
        }

        isAttach = false;
        if (curHand != null)
            curHand = null;

        DetachEffect();
    }

    public void DetachObject()
    {
        if (curHand != null)
            curHand.ForceRelease();
    }

    public void GlueComponent(bool never = false)
    {
        this.DetachObject();
        // Released, kinematic and without gravity; only never = true also disables grabbing.
        rigid.isKinematic = true;
        rigid.useGravity = false; //중력 체크 해제
        if (never)
        {
            grabbable.enabled = !never;
        }
    }

    public Transform GetParent()
    {
        return tranParent;
    }

    //isClear 세팅 cup에 coffee가 들어 갔엇다 나왔는지 체크
    public void SetClear(bool state)
    {
        isClear = state;
    }

    public bool GetClear()
    {
        return isClear;
    }

    public bool GetSuccess()
    {
        return isSuccess;
    }

    //nOrderNum이 -1일때는 점수를 올리지 않도록
    public bool GetSuccess(int ordernum)
    {
        // -1 means no order and never matches. nOrderNum 2 with ordernum 2 gives true; nOrderNum
        // -1 with ordernum -1 gives false.
        if (nOrderNum != -1 && nOrderNum == ordernum)
        {
            Debug.Log("GetSuccess true orderNum : " + nOrderNum + ", receive ordernum : " + ordernum);
            return true;
        }
        return false;
    }

    public string OwnKey
    {
        get { return sOwnKey; }
        set { sOwnKey = value; }
    }

    public void ReleaseRigid()
    {
        // Same physics freeze as GlueComponent, without forcing a release.
        rigid.isKinematic = true;
        rigid.useGravity = false; //중력 체크 해제
    }

    public void SetSuccess()
    {
        isSuccess = true;
    }

    public void SetOrderNum(int order)
    {
        nOrderNum = order;
    }

    public virtual void TrayDelivery()
    {

    }
}
