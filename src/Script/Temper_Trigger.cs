/*
 * Tamps the parent porter filter on entry, at most once every half second. In Silsip mode and
 * above, or in Help mode, it calls Temping and sets a flag that Invoke clears 0.5 seconds later.
 */
using UnityEngine;

public class Temper_Trigger : CustomTrigger_Event
{
    private bool isTemping = false;
    private bool isSuccess = false;
    private PorterFilter_Renew porterFilter;

    protected override void DynamicInfo()
    {
        porterFilter = transform.parent.GetComponent<PorterFilter_Renew>();
    }

    protected override void SendMessage(GameObject obj)
    {
        if (!isTemping)
        {
            if (VRConfig.gamemode >=(int)Game_Mode.Silsip)
            {
                int nTmp = porterFilter.Temping();
                isTemping = true;
                // Invoke finds Set_IsTemping by its name, so renaming that method stops the reset
                // and leaves tamping locked.
                Invoke("Set_IsTemping", 0.5f);

                // The first Temping call that returns 0 sets isSuccess, which stays set for the
                // component's life.
                if (nTmp == 0 && !isSuccess)
                {
                    isSuccess = true;
                    return;
                }
            }
            else if (VRConfig.gamemode == (int)Game_Mode.Help)
            {
                porterFilter.Temping();
                isTemping = true;
                Invoke("Set_IsTemping", 0.5f);
            }
        }
    }

    private void Set_IsTemping()
    {
        isTemping = false;
    }
}
