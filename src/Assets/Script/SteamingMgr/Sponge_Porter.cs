/*
 * Swaps the sponge mesh on pickup and release. In an active event, pickup points the next hint at
 * the PorterFilter hint object until it reports clear, and at the clean table after that. Release
 * restores mesh 0 and shows the effect again whether or not an event is active.
 */
using UnityEngine;

public class Sponge_Porter : ThrowObject_Renew
{
    [SerializeField]
    private Mesh[] meshRender;
    private MeshFilter meshFilter;

    protected override void DynamicInfo()
    {
        meshFilter = GetComponent<MeshFilter>();
    }

    public override void AttachEffect()
    {
        SetRender(1);
        DynamicEffect();
    }

    public override void DetachEffect()
    {
        SetRender(0);
        ShowEffect();
    }

    public override void DynamicEffect()
    {
        if (bActiveEvent)
        {
            HideEffect();

            ThrowObject_Renew filter = GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.PorterFilter);

            if (filter.GetClear() == false)
            {
                filter.OnHint();
            }
            else
            {
                GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.CleanTable).OnHint();
            }
        }
    }

    private void SetRender(int index)
    {
        meshFilter.mesh = meshRender[index];
    }
}
