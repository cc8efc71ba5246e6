/*
 * Holds per-object grab rules as a bit-flag set that grab code reads through GetAttachmentFlags
 * and GetGrab.
 */
using UnityEngine;

public class Interactive_Permission : MonoBehaviour
{
    /// <summary>
    /// Default is DetachFromOtherHand, ParentToHand and TurnOnKinematic, value 4 + 8 + 32 = 44.
    /// </summary>
    [CEnumFlags]
    public AttachmentFlags attachmentFlags = AttachmentFlags.DetachFromOtherHand | AttachmentFlags.ParentToHand | AttachmentFlags.TurnOnKinematic;

    public enum AttachmentFlags : int
    {
        SnapOnAttach = 1 << 0,
        DetachOthers = 1 << 1,
        DetachFromOtherHand = 1 << 2,
        ParentToHand = 1 << 3,
        VelocityMovement = 1 << 4,
        TurnOnKinematic = 1 << 5,
        TurnOffGravity = 1 << 6,
        AllowSidegrade = 1 << 7
    }

    public AttachmentFlags GetAttachmentFlags()
    {
        return attachmentFlags;
    }

    /// <summary>
    /// True only when the ParentToHand bit is set; with the default, 44 &amp; 8 = 8 gives true.
    /// </summary>
    public bool GetGrab()
    {
        AttachmentFlags flags = AttachmentFlags.ParentToHand;
        return ((attachmentFlags & flags) == flags);
    }
}
