// Stand-in for the headset's controller tracking: the host sets each Touch controller's pose and velocity.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static partial class Host
    {
        public sealed class TrackedController
        {
            public Vector3 position, velocity, angularVelocity;
            public Quaternion rotation = Quaternion.identity;
        }
        static readonly Dictionary<OVRInput.Controller, TrackedController> controllerStates = new Dictionary<OVRInput.Controller, TrackedController>();
        static bool controllerResetHooked;

        // 컨트롤러의 현재 상태 (처음에는 원점, 정지); Reset()이 지운다
        public static TrackedController ControllerState(OVRInput.Controller c)
        {
            if (!controllerResetHooked) { controllerResetHooked = true; InputResetHooks += () => controllerStates.Clear(); }
            TrackedController s;
            if (!controllerStates.TryGetValue(c, out s)) controllerStates[c] = s = new TrackedController();
            return s;
        }
        public static void SetController(OVRInput.Controller c, Vector3 position, Quaternion rotation)
        {
            TrackedController s = ControllerState(c);
            s.position = position; s.rotation = rotation;
        }
    }
}
