/*
 * Makes an Oculus Interaction grabbable show a hover outline and forward grabs to a
 * ThrowObject_Renew helper on the same object. Awake fetches or adds the helper, gives it the
 * Grabbable and this event wrapper, and injects the Grabbable as the pointable whose events this
 * wrapper relays. OnEnable then subscribes the hover, unhover, select and unselect handlers and
 * OnDisable removes them again. Hover turns the outline on, every other event turns it off, and
 * select and unselect call the helper's pick and detach methods.
 */
using Oculus.Interaction;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(Interactive_Permission))]
[RequireComponent(typeof(ObjectSoundPlay))]
[RequireComponent(typeof(Grabbable))]
public class Interactive_Object : PointableUnityEventWrapper
{
    /// <summary>
    /// Optional; both highlight methods do nothing while it is unassigned.
    /// </summary>
    public Outline outline;
    private Interactive_Permission irPermit;

    private ThrowObject_Renew attachObject;
    protected override void OnEnable()
    {
        base.OnEnable();
        // Starts unhighlighted on every enable, clearing an outline left on when the object was
        // disabled.
        SetHighlightsFalse();
        if (WhenHover != null)
        {
            WhenHover.AddListener(OnHoverEvent);
        }
        if (WhenUnhover != null)
        {
            WhenUnhover.AddListener(OnUnhoverEvent);
        }
        if (WhenSelect != null)
        {
            WhenSelect.AddListener(OnSelectEvent);
        }
        if (WhenUnselect != null)
        {
            WhenUnselect.AddListener(OnUnselectEvent);
        }
    }

    protected override void OnDisable()
    {
        // Removing exactly the handlers added in OnEnable keeps a disable and enable cycle from
        // registering them twice.
        base.OnDisable();
        if (WhenHover != null)
        {
            WhenHover.RemoveListener(OnHoverEvent);
        }
        if (WhenUnhover != null)
        {
            WhenUnhover.RemoveListener(OnUnhoverEvent);
        }
        if (WhenSelect != null)
        {
            WhenSelect.RemoveListener(OnSelectEvent);
        }
        if (WhenUnselect != null)
        {
            WhenUnselect.RemoveListener(OnUnselectEvent);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        irPermit = gameObject.GetComponent<Interactive_Permission>();

        // Reuses an existing ThrowObject_Renew so a second one isn't added.
        attachObject = gameObject.GetComponent<ThrowObject_Renew>();
        if (attachObject == null)
        {
            attachObject = gameObject.AddComponent<ThrowObject_Renew>();
        }
        if (attachObject != null)
        {
            attachObject.grabbable = gameObject.GetComponent<Grabbable>();
            // GetComponent returns the first PointableUnityEventWrapper on the object, which is
            // this component when it is the only one.
            attachObject.eventWrapper = gameObject.GetComponent<PointableUnityEventWrapper>();
        }
        // Awake runs before OnEnable, so the Grabbable is injected before the listeners are
        // attached there.
        if (attachObject.grabbable != null)
        {
            InjectPointable(attachObject.grabbable);
        }
    }

    private void OnHoverEvent(PointerEvent pointerEvent)
    {
        SetHighlightsTrue();
    }

    private void OnUnhoverEvent(PointerEvent pointerEvent)
    {
        SetHighlightsFalse();
    }

    private void OnSelectEvent(PointerEvent pointerEvent)
    {
        // Selecting clears the highlight, so the outline stays off while the object is held.
        SetHighlightsFalse();
        Grab_Object();
    }

    private void OnUnselectEvent(PointerEvent pointerEvent)
    {
        SetHighlightsFalse();
        Release_Object();
    }

    public void SetHighlightsTrue()
    {
        if (outline != null)
        {
            outline.enabled = true;
        }
    }

    public void SetHighlightsFalse()
    {
        if (outline != null)
        {
            outline.enabled = false;
        }
    }

    public void Grab_Object()
    {
        if (attachObject != null)
        {
            attachObject.OnPickHand();
        }
    }

    public void Release_Object()
    {
        if (attachObject != null)
        {
            attachObject.OnDetachHand();
        }
    }
}
