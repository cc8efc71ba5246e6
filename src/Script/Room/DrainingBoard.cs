/*
 * Counts cups and dishes placed on the board. Each placement activates the next hidden placeholder
 * and raises that type's count. When both counts reach MAX_CLEAR_COUNT, the board finishes the
 * Hangju hint, stops the third repeat effect and calls GameMgr.Result. GetSeat tells callers
 * whether a type still has room.
 */
using UnityEngine;

public class DrainingBoard : MonoBehaviour
{
    const int MAX_CLEAR_COUNT = 3;

    [SerializeField] GameObject[] objCups;
    [SerializeField] GameObject[] objDishs;

    int nClearDishCount;
    int nClearCupCount;

    bool isClear;

    public void DishOnBoard()
    {
        // SendMessage reaches only components on this object, and DontRequireReceiver avoids an
        // error when none of them defines ShowSuccess.
        SendMessage("ShowSuccess", SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < objDishs.Length; i++)
        {
            // Takes the first inactive placeholder. If all placeholders are already active, the
            // count does not grow.
            if (!objDishs[i].activeSelf)
            {
                objDishs[i].SetActive(true);
                nClearDishCount++;
                break;
            }
        }

        if (nClearDishCount == MAX_CLEAR_COUNT) isClear = true;

        // Both placement methods run this check, so Result fires from whichever placement
        // completes the second set of three.
        if ((nClearCupCount == MAX_CLEAR_COUNT) && (nClearDishCount == MAX_CLEAR_COUNT))
        {
            GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).FinishEvent();            
            GameMgr.GetInstance().RepeatEffectOff3();            
            GameMgr.GetInstance().Result();
        }
    }

    public void CupOnBoard()
    {
        SendMessage("ShowSuccess", SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < objCups.Length; i++)
        {
            if (!objCups[i].activeSelf)
            {
                objCups[i].SetActive(true);
                nClearCupCount++;
                break;
            }
        }

        if (nClearCupCount == MAX_CLEAR_COUNT) isClear = true;

        if ((nClearCupCount == MAX_CLEAR_COUNT) && (nClearDishCount == MAX_CLEAR_COUNT))
        {
            GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).FinishEvent();            
            GameMgr.GetInstance().RepeatEffectOff3();            
            GameMgr.GetInstance().Result();
        }
    }

    /// <summary>
    /// Returns true until that type reaches three placements. Any other type returns false.
    /// </summary>
    public bool GetSeat(CleanObjectType type)
    {
        switch (type)
        {
            case CleanObjectType.Cup:
                return !(nClearCupCount == MAX_CLEAR_COUNT);
            case CleanObjectType.Dish:
                return !(nClearDishCount == MAX_CLEAR_COUNT);
        }
        return false;
    }
    public delegate void CB_Function();
}
