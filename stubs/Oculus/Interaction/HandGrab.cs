// Stand-in for Meta's Interaction SDK hand grab (Oculus.Interaction.HandGrab): the hand that selects and the object side it grabs.
using UnityEngine;

namespace Oculus.Interaction.HandGrab
{
    public class HandGrabInteractable : MonoBehaviour { }

    // 손 하나: 호스트가 Select로 쥐게 하고, ForceRelease(게임이나 호스트)가 놓게 한다
    public class HandGrabInteractor : MonoBehaviour
    {
        public PointableUnityEventWrapper Selected { get; private set; }

        // 켜진 물체(래퍼와 그 Grabbable)만 잡힌다; 잡으면 WhenHover, WhenSelect를 보낸다
        public bool Select(PointableUnityEventWrapper target)
        {
            if (target == null || !target.isActiveAndEnabled) return false;
            if (target.pointable != null && !target.pointable.isActiveAndEnabled) return false;
            if (Selected != null) ForceRelease();
            Selected = target;
            PointerEvent e = new PointerEvent(GetInstanceID(), this);
            target.WhenHover.Invoke(e);
            target.WhenSelect.Invoke(e);
            return true;
        }

        // 쥔 것을 놓는다: WhenUnselect, WhenUnhover
        public void ForceRelease()
        {
            PointableUnityEventWrapper target = Selected;
            Selected = null;
            if (target == null) return;
            PointerEvent e = new PointerEvent(GetInstanceID(), this);
            target.WhenUnselect.Invoke(e);
            target.WhenUnhover.Invoke(e);
        }
    }
}
