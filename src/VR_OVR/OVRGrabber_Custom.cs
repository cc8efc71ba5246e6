/*
 * Extends the Oculus OVRGrabber hand so grabs can be started and ended from code, and tells
 * objects about hover and release by SendMessage. Trigger enter and exit keep a reference-counted
 * set of candidate grabbables. GrabBegin picks the nearest free candidate by distance from the
 * grip point, records position and rotation offsets and moves it to the hand, while grabbables
 * that disallow offhand grabbing are handed the grab directly. GrabEnd and GrabEnd_Public release
 * the held object through GrabbableRelease, with controller velocity or with none, and reopen the
 * grab volumes.
 */
using System.Collections.Generic;
using UnityEngine;

public class OVRGrabber_Custom : OVRGrabber
{
    /// <summary>
    /// Toggled by Show and Hide; both do nothing while it is unassigned.
    /// </summary>
    [SerializeField]
    private Renderer baseRender;

    /// <summary>
    /// Exposes the base controller field, which picks the controller read in GrabEnd and the
    /// left-hand mirroring in GrabBegin.
    /// </summary>
    public OVRInput.Controller handType
    {
        get { return m_controller; }
        set { m_controller = value; }
    }

    public void Show()
    {
        if (baseRender != null)
        {
            baseRender.enabled = true;
        }
    }
    public void Hide()
    {
        if (baseRender != null)
        {
            baseRender.enabled = false;
        }
    }

    public void GrabBegin_Public()
    {
        GrabBegin();
    }

    public void GrabEnd_Public()
    {
       // Drops the held object with zero linear and angular velocity, so it falls without a throw,
       // and reopens the grab volumes even when nothing was held.
       if (m_grabbedObj != null) GrabbableRelease(Vector3.zero, Vector3.zero);
       GrabVolumeEnable(true);
    }

    void GrabBegin()
    {
        // Squared distances avoid a square root; starting at MaxValue lets the first grab point
        // checked win until a nearer one appears.
        float closestMagSq = float.MaxValue;
        OVRGrabbable closestGrabbable = null;
        Collider closestGrabbableCollider = null;

        // Iterate grab candidates and find the closest grabbable candidate
        foreach (OVRGrabbable grabbable in m_grabCandidates.Keys)
        {
            // A candidate is skipped for picking when already grabbed or when it forbids offhand
            // grabbing.
            bool canGrab = !grabbable.isGrabbed && grabbable.allowOffhandGrab;
            if (!canGrab)
            {
                // Such grabbables get GrabBegin at their first grab point at once without becoming
                // m_grabbedObj, so each needs at least one grab point.
                if (grabbable.allowOffhandGrab == false)
                {
                    GrabVolumeEnable(false);
                    grabbable.GrabBegin(this, grabbable.grabPoints[0]);
                }
                continue;
            }
            for (int j = 0; j < grabbable.grabPoints.Length; ++j)
            {
                Collider grabbableCollider = grabbable.grabPoints[j];
                // Store the closest grabbable
                Vector3 closestPointOnBounds = grabbableCollider.ClosestPointOnBounds(m_gripTransform.position);
                // Example: grip at the origin and nearest bounds point (0.1, 0, 0.2) give 0.01 +
                // 0.04 = 0.05.
                float grabbableMagSq = (m_gripTransform.position - closestPointOnBounds).sqrMagnitude;
                if (grabbableMagSq < closestMagSq)
                {
                    closestMagSq = grabbableMagSq;
                    closestGrabbable = grabbable;
                    closestGrabbableCollider = grabbableCollider;
                }
            }
        }

        // Runs even when no candidate qualified, leaving the volumes off until GrabEnd or
        // GrabEnd_Public.
        GrabVolumeEnable(false);
        // Disable grab volumes to prevent overlaps

        if (closestGrabbable != null)
        {
            if (closestGrabbable.isGrabbed)
            {
                ((OVRGrabber_Custom)closestGrabbable.grabbedBy).OffhandGrabbed(closestGrabbable);
            }

            // GrabbableRelease relies on this field being set and clears it on release.
            m_grabbedObj = closestGrabbable;
            m_grabbedObj.GrabBegin(this, closestGrabbableCollider);

            m_lastPos = transform.position;
            m_lastRot = transform.rotation;
            // Set up offsets for grabbed object desired position relative to hand.
            if (m_grabbedObj.snapPosition)
            {
                // Snapping places the object at the grip's local position plus the snap offset's
                // position.
                m_grabbedObjectPosOff = m_gripTransform.localPosition;
                if (m_grabbedObj.snapOffset)
                {
                    Vector3 snapOffset = m_grabbedObj.snapOffset.position;
                    if (m_controller == OVRInput.Controller.LTouch)
                    {
                        // Left controller mirrors the offset on x: (0.05, 0, 0.1) becomes (-0.05,
                        // 0, 0.1).
                        snapOffset.x = -snapOffset.x;
                    }
                    m_grabbedObjectPosOff += snapOffset;
                }
            }
            else
            {
                // Without snapping, the object's current position is kept by storing its offset in
                // the hand's local frame.
                Vector3 relPos = m_grabbedObj.transform.position - transform.position;
                relPos = Quaternion.Inverse(transform.rotation) * relPos;
                m_grabbedObjectPosOff = relPos;
            }

            if (m_grabbedObj.snapOrientation)
            {
                // Snap offset rotation is applied on top of the grip's local rotation.
                m_grabbedObjectRotOff = m_gripTransform.localRotation;
                if (m_grabbedObj.snapOffset)
                {
                    m_grabbedObjectRotOff = m_grabbedObj.snapOffset.rotation * m_grabbedObjectRotOff;
                }
            }
            else
            {
                // Keeps the object's current orientation relative to the hand.
                Quaternion relOri = Quaternion.Inverse(transform.rotation) * m_grabbedObj.transform.rotation;
                m_grabbedObjectRotOff = relOri;
            }

            // Note: force teleport on grab, to avoid high-speed travel to dest which hits a lot of other objects at high
            // speed and sends them flying. The grabbed object may still teleport inside of other objects, but fixing that
            // is beyond the scope of this demo.
            MoveGrabbedObject(m_lastPos, m_lastRot, true);
            if (m_parentHeldObject)
            {
                // With parenting on, the object also follows this transform through the hierarchy.
                m_grabbedObj.transform.parent = transform;
            }
        }
    }


    void GrabEnd()
    {
        if (m_grabbedObj != null)
        {
            // Controller pose in tracking space with the anchor offset applied; combined with this
            // transform's world pose it yields the tracking space's world pose.
            OVRPose localPose = new OVRPose { position = OVRInput.GetLocalControllerPosition(m_controller), orientation = OVRInput.GetLocalControllerRotation(m_controller) };
            OVRPose offsetPose = new OVRPose { position = m_anchorOffsetPosition, orientation = m_anchorOffsetRotation };
            localPose = localPose * offsetPose;

            OVRPose trackingSpace = transform.ToOVRPose(false) * localPose.Inverse();
            // Controller velocities are reported in tracking space; rotating them by that space's
            // orientation gives world-space velocities for the throw.
            Vector3 linearVelocity = (trackingSpace.orientation * OVRInput.GetLocalControllerVelocity(m_controller));
            Vector3 angularVelocity = (trackingSpace.orientation * OVRInput.GetLocalControllerAngularVelocity(m_controller));

            GrabbableRelease(linearVelocity, angularVelocity);
        }
        GrabVolumeEnable(true);
    }

    /// <summary>
    /// Expects a held object; both callers check m_grabbedObj first.
    /// </summary>
    void GrabbableRelease(Vector3 linearVelocity, Vector3 angularVelocity)
    {
        m_grabbedObj.GrabEnd(linearVelocity, angularVelocity);
        if (m_parentHeldObject)
        {
            m_grabbedObj.transform.parent = null;
        }
        // Uses SendMessage's default of requiring a receiver, so Unity logs an error if nothing on
        // the object has an OnRelease method.
        m_grabbedObj.gameObject.SendMessage("OnRelease");
        m_grabbedObj = null;
    }

    void OnTriggerEnter(Collider otherCollider)
    {
        // Get the grab trigger
        OVRGrabbable grabbable = otherCollider.GetComponent<OVRGrabbable>() ?? otherCollider.GetComponentInParent<OVRGrabbable>();
        // Colliders with no OVRGrabbable on them or on a parent are ignored.
        if (grabbable == null) return;

        // Add the grabbable
        int refCount = 0;
        // One grabbable can have several colliders inside the volume; the count tracks how many,
        // starting at 0 for a new one.
        m_grabCandidates.TryGetValue(grabbable, out refCount);
        m_grabCandidates[grabbable] = refCount + 1;
        // OnHover is sent for every entering collider, not only the first one.
        grabbable.gameObject.SendMessage("OnHover");
    }

    void OnTriggerExit(Collider otherCollider)
    {
        // Get the grab trigger
        OVRGrabbable grabbable = otherCollider.GetComponent<OVRGrabbable>() ?? otherCollider.GetComponentInParent<OVRGrabbable>();
        if (grabbable == null) return;

        // Remove the grabbable
        Debug.Log("exit");
        int refCount = 0;
        bool found = m_grabCandidates.TryGetValue(grabbable, out refCount);
        // Exits for grabbables that were never counted are ignored.
        if (!found)
        {
            return;
        }

        // Stays a candidate until its last collider leaves; only then is it removed and told
        // OnRelease.
        if (refCount > 1)
        {
            m_grabCandidates[grabbable] = refCount - 1;
        }
        else
        {
            m_grabCandidates.Remove(grabbable);
            grabbable.gameObject.SendMessage("OnRelease");
        }
    }

    /// <summary>
    /// Logs, then defers to the base handling of a grab taken over by the other hand.
    /// </summary>
    protected override void OffhandGrabbed(OVRGrabbable grabbable)
    {
        Debug.Log("Offhand call");
        base.OffhandGrabbed(grabbable);
    }
}
