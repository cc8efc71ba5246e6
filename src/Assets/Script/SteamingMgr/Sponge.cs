/*
 * Swaps the sponge mesh as it is picked up or released, and sets or clears the PickHangju pitcher
 * flag to match. In an active event, pickup hides the effect and advances the steam pitcher hint.
 * Release finishes the event and reverses that hint.
 */
using UnityEngine;

public class Sponge : ThrowObject_Renew
{
    [SerializeField]
    private Mesh[] meshRender;
    private MeshFilter meshFilter;

    protected override void DynamicInfo()
    {
        meshFilter = GetComponent<MeshFilter>();
    }

    public override void OnHint()
    {
        base.OnHint();

        if (isAttach)
        {
            DynamicEffect();
        }
    }

    public override void AttachEffect()
    {
        SetRender(1);

        GameMgr.GetInstance().AddState(PitcherState.PickHangju);

        if (bActiveEvent)
        {
            HideEffect();
            GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
        }
    }

    public override void DetachEffect()
    {
        SetRender(0);

        GameMgr.GetInstance().RemoveState(PitcherState.PickHangju);

        if (bActiveEvent)
        {
            FinishEvent();
            GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DeDynamicEffect();
        }
    }

    private void SetRender(int index)
    {
        // Index 0 is the released mesh and 1 the held mesh, so meshRender needs at least two
        // entries.
        meshFilter.mesh = meshRender[index];
    }
}
