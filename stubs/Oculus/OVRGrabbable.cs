// Stand-in for Meta's legacy OVRGrabbable: an object a legacy OVRGrabber hand can hold.
using UnityEngine;

public class OVRGrabbable : MonoBehaviour
{
    public bool m_allowOffhandGrab = true;
    public bool snapPosition, snapOrientation;
    public Transform snapOffset;
    public Collider[] m_grabPoints;

    protected bool m_grabbedKinematic;
    protected Collider m_grabbedCollider;
    protected OVRGrabber m_grabbedBy;

    public bool allowOffhandGrab { get { return m_allowOffhandGrab; } }
    public bool isGrabbed { get { return m_grabbedBy != null; } }
    public OVRGrabber grabbedBy { get { return m_grabbedBy; } }
    public Collider[] grabPoints { get { return m_grabPoints; } }

    // 잡는 점을 정하지 않았으면 자기 콜라이더
    protected virtual void Awake()
    {
        if (m_grabPoints != null && m_grabPoints.Length > 0) return;
        Collider c = GetComponent<Collider>();
        // With no grab point and no collider this stub leaves an empty array; Meta's OVRGrabbable
        // throws an ArgumentException there.
        m_grabPoints = c != null ? new[] { c } : new Collider[0];
    }

    protected virtual void Start()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        m_grabbedKinematic = rb != null && rb.isKinematic;
    }

    public virtual void GrabBegin(OVRGrabber hand, Collider grabPoint)
    {
        m_grabbedBy = hand;
        m_grabbedCollider = grabPoint;
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null) rb.isKinematic = true;
    }

    public virtual void GrabEnd(Vector3 linearVelocity, Vector3 angularVelocity)
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.isKinematic = m_grabbedKinematic;
            rb.linearVelocity = linearVelocity;
            rb.angularVelocity = angularVelocity;
        }
        m_grabbedBy = null;
        m_grabbedCollider = null;
    }
}
