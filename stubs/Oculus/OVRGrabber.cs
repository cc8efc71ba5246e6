// Stand-in for Meta's legacy OVRGrabber: a hand that collects grabbables through its trigger volumes; the host calls GrabBegin/GrabEnd as the grip would.
using System.Collections.Generic;
using UnityEngine;

public class OVRGrabber : MonoBehaviour
{
    public OVRInput.Controller m_controller;
    public Transform m_gripTransform;
    public Collider[] m_grabVolumes;
    public bool m_parentHeldObject;

    protected bool m_grabVolumeEnabled = true;
    protected Vector3 m_lastPos, m_anchorOffsetPosition;
    protected Quaternion m_lastRot = Quaternion.identity, m_anchorOffsetRotation = Quaternion.identity;
    protected OVRGrabbable m_grabbedObj;
    protected Vector3 m_grabbedObjectPosOff;
    protected Quaternion m_grabbedObjectRotOff = Quaternion.identity;
    protected Dictionary<OVRGrabbable, int> m_grabCandidates = new Dictionary<OVRGrabbable, int>();


    protected virtual void Awake()
    {
        m_anchorOffsetPosition = transform.localPosition;
        m_anchorOffsetRotation = transform.localRotation;
        if (m_gripTransform == null) m_gripTransform = transform;
    }

    // 잡은 물체는 손을 따라간다 (손에 붙이지 않았을 때)
    void Update()
    {
        if (m_grabbedObj != null && !m_parentHeldObject) MoveGrabbedObject(transform.position, transform.rotation);
    }

    void OnTriggerEnter(Collider other)
    {
        OVRGrabbable g = Grabbable(other);
        if (g == null) return;
        int n;
        m_grabCandidates.TryGetValue(g, out n);
        m_grabCandidates[g] = n + 1;
    }

    void OnTriggerExit(Collider other)
    {
        OVRGrabbable g = Grabbable(other);
        int n;
        if (g == null || !m_grabCandidates.TryGetValue(g, out n)) return;
        if (n > 1) m_grabCandidates[g] = n - 1; else m_grabCandidates.Remove(g);
    }

    static OVRGrabbable Grabbable(Collider c)
    {
        OVRGrabbable g = c.GetComponent<OVRGrabbable>();
        return g != null ? g : c.GetComponentInParent<OVRGrabbable>();
    }

    // 그립을 쥘 때: 잡는 점이 손에 가장 가까운 후보를 잡는다
    public virtual void GrabBegin()
    {
        OVRGrabbable best = null;
        Collider bestPoint = null;
        float bestSq = float.MaxValue;
        Vector3 grip = m_gripTransform.position;
        foreach (OVRGrabbable g in m_grabCandidates.Keys)
        {
            if (g == null || (g.isGrabbed && !g.allowOffhandGrab) || g.grabPoints == null) continue;
            foreach (Collider c in g.grabPoints)
            {
                if (c == null) continue;
                float d = (c.bounds.ClosestPoint(grip) - grip).sqrMagnitude;
                if (d < bestSq) { bestSq = d; best = g; bestPoint = c; }
            }
        }
        GrabVolumeEnable(false);
        if (best == null) return;
        if (best.isGrabbed) best.grabbedBy.OffhandGrabbed(best);

        m_grabbedObj = best;
        best.GrabBegin(this, bestPoint);
        m_lastPos = transform.position;
        m_lastRot = transform.rotation;
        Quaternion inv = Quaternion.Inverse(m_lastRot);
        // snapOffset is ignored here. Meta's OVRGrabber adds its position, with x mirrored for the
        // left Touch, to a snapped position, and applies its rotation to a snapped orientation.
        m_grabbedObjectPosOff = best.snapPosition ? m_gripTransform.localPosition : inv * (best.transform.position - m_lastPos);
        m_grabbedObjectRotOff = best.snapOrientation ? m_gripTransform.localRotation : inv * best.transform.rotation;
        MoveGrabbedObject(m_lastPos, m_lastRot, true);
        if (m_parentHeldObject) best.transform.parent = transform;
    }

    // 그립을 놓을 때: 컨트롤러의 속도로 던진다
    public virtual void GrabEnd()
    {
        // Velocities pass on as OVRInput reports them, in tracking space; Meta's OVRGrabber first
        // rotates them into world space by the tracking space's orientation.
        if (m_grabbedObj != null)
            Release(OVRInput.GetLocalControllerVelocity(m_controller), OVRInput.GetLocalControllerAngularVelocity(m_controller));
        GrabVolumeEnable(true);
    }

    void Release(Vector3 linearVelocity, Vector3 angularVelocity)
    {
        OVRGrabbable g = m_grabbedObj;
        m_grabbedObj = null;
        g.GrabEnd(linearVelocity, angularVelocity);
        if (m_parentHeldObject && g != null) g.transform.parent = null;
    }

    protected virtual void OffhandGrabbed(OVRGrabbable grabbable)
    {
        if (m_grabbedObj == grabbable) Release(Vector3.zero, Vector3.zero);
    }

    protected void MoveGrabbedObject(Vector3 pos, Quaternion rot, bool forceTeleport = false)
    {
        if (m_grabbedObj == null) return;
        // forceTeleport has no effect and the transform is always set directly; Meta's OVRGrabber
        // moves the Rigidbody with MovePosition and MoveRotation unless teleporting.
        m_grabbedObj.transform.position = pos + rot * m_grabbedObjectPosOff;
        m_grabbedObj.transform.rotation = rot * m_grabbedObjectRotOff;
    }

    // 잡는 동안 트리거를 끈다; 끄면 후보를 잊는다 (새 사전: 후보를 돌고 있는 루프는 옛 것을 끝까지 돈다)
    protected void GrabVolumeEnable(bool enabled)
    {
        if (m_grabVolumeEnabled == enabled) return;
        m_grabVolumeEnabled = enabled;
        if (m_grabVolumes != null) foreach (Collider c in m_grabVolumes) if (c != null) c.enabled = enabled;
        if (!enabled) m_grabCandidates = new Dictionary<OVRGrabbable, int>();
    }
}
