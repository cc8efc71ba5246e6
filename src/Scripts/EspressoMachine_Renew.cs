/*
 * Tracks which cup and porter filter objects sit in the espresso machine, and pours into cups two
 * at a time. A cup claims a seat with GetEmptySeat and frees it with OutSeat, and each change also
 * switches the theme's machine guide through DynamicGuide. Seats form pairs: 0 and 1 for mtype 0,
 * and 2 and 3 for any other mtype. The readiness check and both fill methods act only when both
 * seats of a pair hold a cup. The arrays are created in Start, so seat calls must come after it.
 */
using Oculus.Interaction.Input;
using UnityEngine;
using UnityEngine.Animations;

public class EspressoMachine_Renew : MonoBehaviour
{
    /// <summary>
    /// 현재 들어간 컵을 관리 배열
    /// 2개의 cup + 2개의 porterfilter
    /// </summary>
    private GameObject[] objCups;
    /// <summary>
    /// Indexed directly by mtype, so only 0 and 1 are valid slots.
    /// </summary>
    private GameObject[] objPorterFilter;

    /// <summary>
    /// cup 객체
    /// </summary>
    private ThrowObject_Espreso[] tmpCups;

    /// <summary>
    /// 이미지 보이도록 trigger 활성화 비활성화 
    /// </summary>
    [SerializeField]
    private GameObject[] objTrigger;



    [SerializeField]
    MachineCup_Trigger[] MachinInCupTrigger;

    private void Start()
    {
        // Four cup seats cover every index CalcIdx can return, 0 to 3.
        objCups = new GameObject[4];
        objPorterFilter = new GameObject[2];
        tmpCups = new ThrowObject_Espreso[2];
    }

    /// <summary>
    /// mtype 0 gives base 0 and any other mtype gives base 2, and a ptype other than 0 adds one; so
    /// mtype 0 with ptype 1 gives 1, and mtype 1 with ptype 1 gives 3.
    /// </summary>
    private int CalcIdx(int mtype, int ptype)
    {
        int idx = -1;

        //왼쪽 : 0, 2, 오른쪽 : 1, 3
        idx = (mtype == 0) ? 0 : 2;

        idx = (ptype == 0) ? idx : idx + 1;

        return idx;
    }

    /// <summary>
    /// 기계 이미지 제어
    /// mtype 0 : 기존 1, 2 플랜 3, 4
    /// mtype 1 : 기존 3, 4 플랜 1, 2
    /// ptype 0 : 위 칸
    /// ptype 1 : 아래 칸
    /// </summary>
    /// <param name="mtype"></param>
    /// <param name="ptype"></param>
    /// <param name="state"></param>
    public void DynamicGuide(int mtype, int ptype, bool state)
    {
        // Only ptype and state reach the theme. Theme numbers 1, 2, 3, 6 and 7 cast the manager to
        // Espreso, 5 casts it to Cappuchino, and any other number leaves the guide untouched.
        ThemaMgr obj = GameMgr.GetInstance().nCurThema;

        switch (GameMgr.GetInstance().nCurThemaNo) //Order
        {
            case 1: //Espreso
            case 2: //White
            case 3: //Black
            case 6: //Glack
            case 7: //Blitz search

                ((Espreso)obj).SetMachine(ptype, state);
                break;
            case 5: //latte                
                ((Cappuchino)obj).SetMachine(ptype, state);
                break;
        }
    }

    /// <summary>
    /// 해당 좌석이 비어 있는지... mtype : 0  ptype : 0, 1 index 
    /// 바깥에서 ptype이 0이면 mtype 0번 
    /// 
    /// 기존 : mtype : 한칸에 2개의 에스프레소 번호
    ///  0(1,2) 1(3,4) ptype : 0(위), 1(아래)
    /// </summary>
    /// <param name="mtype"></param>
    /// <param name="ptype"></param>
    /// <returns></returns>
    public bool GetEmptySeat(int mtype, int ptype, GameObject obj)
    {
        int idx = CalcIdx(mtype, ptype);

        Debug.Log(string.Format("GetEmptySeat : " + idx));

        // An occupied seat is left as it is and false is returned, so a second cup cannot replace
        // the first.
        if (objCups[idx] == null)
        {
            //cups에 컵을 연결해줌
            objCups[idx] = obj;
            DynamicGuide(mtype, ptype, true);
            return true;
        }

        return false;
    }

    public bool GetEmptyPorterFilterSeat(int mtype, GameObject obj)
    {
        // Same first-come rule as the cup seats, but with no guide change.
        if (objPorterFilter[mtype] == null)
        {
            objPorterFilter[mtype] = obj;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 해당 위치가 비게 세팅해줌
    /// </summary>
    /// <param name="mtype"></param>
    /// <param name="ptype"></param>
    public void OutSeat(int mtype, int ptype)
    {
        int idx = CalcIdx(mtype, ptype);

        objCups[idx] = null;

        DynamicGuide(mtype, ptype, false);

        // tmpCups is cleared by ptype alone, so both sides share its two slots.
        switch (ptype)
        {
            case 0:
                tmpCups[0] = null;
                break;
            case 1:
                tmpCups[1] = null;
                break;
        }
    }

    public void OutPorterFilter(int mtype)
    {
        objPorterFilter[mtype] = null;
    }

    public PorterFilter_Renew GetPorterFilter(MachineType mtype)
    {
        Debug.Log(string.Format("GetPorterFilter mtype : " + mtype));

        // The MachineType value is the slot index; an empty slot gives null.
        if (objPorterFilter[(int)mtype] != null)
            return objPorterFilter[(int)mtype].GetComponent<PorterFilter_Renew>();
        return null;
    }

    public void SetCollider(int mtype, bool state)
    {
        // Needs four triggers. mtype 0 toggles triggers 0 and 1, and any other value toggles 2 and
        // 3.
        if (mtype == 0)
        {
            MachinInCupTrigger[0].SetCollider(state);
            MachinInCupTrigger[1].SetCollider(state);
        }
        else
        {
            MachinInCupTrigger[2].SetCollider(state);
            MachinInCupTrigger[3].SetCollider(state);
        }
    }

    public bool IsGetReadyInMachine(int mtype)
    {
        // Ready means both seats of the pair hold a cup and neither already has coffee; a missing
        // cup or a filled one gives false.
        int idx = CalcIdx(mtype, 0);

        if (objCups[idx] == null)
        {
            Debug.Log(string.Format("objCups[calcIdx] null : " + idx));
        }
        else if (objCups[idx + 1] == null)
        {
            Debug.Log(string.Format("objCups[calcIdx+1] null : " + idx + (1)));
        }


        if (objCups[idx] != null && objCups[idx + 1] != null)
        {
            if (objCups[idx].GetComponent<ThrowObject_Espreso>().GetCoffee() == true ||
                 objCups[idx + 1].GetComponent<ThrowObject_Espreso>().GetCoffee() == true)
            {
                return false;
            }
            return true;
        }

        return false;
    }

    public void Fill_In_Cup_GetML(int mtype, float value, int getML)
    {
        int idx = CalcIdx(mtype, 0);

        // If either seat is empty nothing is poured; otherwise both cups get the same value and
        // amount.
        if (objCups[idx] != null && objCups[idx + 1] != null)
        {
            var espreso = objCups[idx].GetComponent<ThrowObject_Espreso>();
            var espreso2 = objCups[idx + 1].GetComponent<ThrowObject_Espreso>();
           
            espreso.FillCoffee_GetML(value, getML);
            espreso2.FillCoffee_GetML(value, getML);
        }
    }


    public void Fill_In_Cup(int mtype, float value)
    {
        int idx = CalcIdx(mtype, 0);

        if (objCups[idx] != null && objCups[idx + 1] != null)
        {
            var espreso = objCups[idx].GetComponent<ThrowObject_Espreso>();
            var espreso2 = objCups[idx + 1].GetComponent<ThrowObject_Espreso>();

            espreso.FillCoffee(value);
            espreso2.FillCoffee(value);
        }
    }
}
