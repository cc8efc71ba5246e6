/*
 * Button hover effect driven by polling: callers invoke LaserHoverUpdate each frame a pointer is
 * on the button, which shows the HoverEffect child with a focus sound. Update hides it once a
 * frame passes without such a call. Laser_Click plays a choice sound and fires the Button's
 * onClick.
 */
using UnityEngine;
using UnityEngine.UI;
using Oculus.Interaction.HandGrab;

public class UIElement_Oculus : MonoBehaviour
{
    GameObject objHover;
    Button button;
    public bool isHovering { get; protected set; }
    public bool wasHovering { get; protected set; }

    void Start()
    {
        // Needs a child named HoverEffect and a Button on this object.
        objHover = transform.Find("HoverEffect").gameObject;
        button = GetComponent<Button>();
    }

    public void LaserHoverUpdate()
    {
        HandHoverUpdate();
    }

    void OnHover()
    {
        // The focus sound plays only when the effect switches on, once per hover.
        if (!objHover.activeSelf)
        {
            GameMgr.GetInstance().PlayOntShotSound(SoundEffect.Control_Focus);
            objHover.SetActive(true);
        }
    }

    void OnRelease()
    {
        objHover.SetActive(false);
    }

    protected void HandHoverUpdate()
    {
        OnHover();
        isHovering = true;
    }

    public void Laser_Click(OVRGrabber_Custom hand)
    {
        GameMgr.GetInstance().PlayOntShotSound(SoundEffect.Control_Choice);
        button.onClick.Invoke();
    }

    protected void Update()
    {    
        // isHovering is cleared at the end of each Update, so it is true here only if a hover call
        // came after the previous Update.
        wasHovering = isHovering;

        if (!wasHovering && !isHovering)
        {
            OnRelease();
        }

        isHovering = false;
    }
}
