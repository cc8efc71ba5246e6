// Stand-in for Meta's Interaction SDK core (Oculus.Interaction): pointer events, Grabbable and the UnityEvent wrapper the host drives as a hand would.
using UnityEngine;
using UnityEngine.Events;

namespace Oculus.Interaction
{
    public interface IActiveState { bool Active { get; } }
    public interface IGameObjectFilter { bool Filter(GameObject gameObject); }

    // 손(포인터) 하나가 보낸 사건: 누가(Identifier), 덧붙은 값(Data)
    public struct PointerEvent
    {
        public int Identifier;
        public object Data;
        public PointerEvent(int identifier, object data = null) { Identifier = identifier; Data = data; }
    }

    // 손으로 잡을 수 있는 물체; 꺼져 있으면(enabled=false) 손이 잡지 못한다. MaxGrabPoints: 한 번에 잡는 손의 수(-1 제한 없음), 값만 둔다
    public class Grabbable : MonoBehaviour
    {
        public int MaxGrabPoints = -1;
    }

    // 있는 동안 리지드바디를 kinematic으로 묶어 두는 컴포넌트 (여기선 표시뿐)
    public class RigidbodyKinematicLocker : MonoBehaviour { }

    // 포인터 사건을 UnityEvent로 내보낸다; 호스트(테스트)가 손 대신 WhenSelect.Invoke(...)를 부르거나 HandGrabInteractor.Select를 쓴다
    public class PointableUnityEventWrapper : MonoBehaviour
    {
        public UnityEvent<PointerEvent> WhenHover = new UnityEvent<PointerEvent>();
        public UnityEvent<PointerEvent> WhenUnhover = new UnityEvent<PointerEvent>();
        public UnityEvent<PointerEvent> WhenSelect = new UnityEvent<PointerEvent>();
        public UnityEvent<PointerEvent> WhenUnselect = new UnityEvent<PointerEvent>();
        public Grabbable pointable;

        public void InjectPointable(Grabbable pointable) { this.pointable = pointable; }

        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }
}
