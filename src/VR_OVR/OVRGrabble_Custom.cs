/*
 * Grabbable that reads attach rules from Interactive_Permission at Start and sets the object's
 * Rigidbody itself instead of running the base grab and release. Objects flagged TurnOnKinematic
 * without ParentToHand disallow offhand grabbing, which makes OVRGrabber_Custom hand them the grab
 * directly, and they stay kinematic after release.
 */
using UnityEngine;

public class OVRGrabble_Custom : OVRGrabbable
{
    private ThrowObject_Renew throwObject;
    private Interactive_Permission.AttachmentFlags permission;
    protected override void Start()
    {
        // Interactive_Permission and a Rigidbody must be on the object, since both are fetched by
        // GetComponent and used directly.
        permission = GetComponent<Interactive_Permission>().GetAttachmentFlags();
        throwObject = GetComponent<ThrowObject_Renew>();
        if (permission.HasFlag(Interactive_Permission.AttachmentFlags.TurnOnKinematic) && !permission.HasFlag(Interactive_Permission.AttachmentFlags.ParentToHand))
        {
            m_allowOffhandGrab = false;
        }
        else
        {
            // base.Start runs only for the other flag combinations.
            base.Start();
        }
    }


    public override void GrabBegin(OVRGrabber hand, Collider grabPoint)
    {
        m_grabbedBy = hand;
        m_grabbedCollider = grabPoint;
        // The body turns kinematic while held so physics forces don't move it.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        if (throwObject != null)
        {
            throwObject.OnRelease();
        }
    }

    public override void GrabEnd(Vector3 linearVelocity, Vector3 angularVelocity)
    {
        Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();

        if (permission.HasFlag(Interactive_Permission.AttachmentFlags.TurnOnKinematic) && !permission.HasFlag(Interactive_Permission.AttachmentFlags.ParentToHand))
        {
            rigidbody.isKinematic = true;
        }
        else
        {
            rigidbody.isKinematic = false;
        }
        // Velocities come from OVRGrabber_Custom: controller motion from GrabEnd, zero from
        // GrabEnd_Public.
        rigidbody.linearVelocity = linearVelocity;
        rigidbody.angularVelocity = angularVelocity;
        m_grabbedBy = null;
        m_grabbedCollider = null;
    }
}
