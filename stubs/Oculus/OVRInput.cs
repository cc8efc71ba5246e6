// Stand-in for Meta's legacy OVRInput (controller pose and velocity), OVRPose and Transform.ToOVRPose.
using StandIn;
using UnityEngine;

/// <summary>
/// Controller poses and velocities come from state the host sets, not from tracked hardware;
/// OVRPose composes and inverts rigid poses.
/// </summary>
public static class OVRInput
{
    public enum Controller { None = 0, LTouch = 1, RTouch = 2 }

    // 값은 호스트가 Host.SetController로 정한다 (트래킹 공간 기준)
    public static Vector3 GetLocalControllerPosition(Controller controller) { return Host.ControllerState(controller).position; }
    public static Quaternion GetLocalControllerRotation(Controller controller) { return Host.ControllerState(controller).rotation; }
    public static Vector3 GetLocalControllerVelocity(Controller controller) { return Host.ControllerState(controller).velocity; }
    public static Vector3 GetLocalControllerAngularVelocity(Controller controller) { return Host.ControllerState(controller).angularVelocity; }
}

public struct OVRPose
{
    public Vector3 position;
    public Quaternion orientation;

    public static OVRPose operator *(OVRPose a, OVRPose b)
    {
        return new OVRPose { position = a.position + a.orientation * b.position, orientation = a.orientation * b.orientation };
    }

    public OVRPose Inverse()
    {
        Quaternion inv = Quaternion.Inverse(orientation);
        return new OVRPose { position = inv * (Vector3.zero - position), orientation = inv };
    }
}

public static class OVRExtensions
{
    public static OVRPose ToOVRPose(this Transform t, bool isLocal = false)
    {
        return isLocal ? new OVRPose { position = t.localPosition, orientation = t.localRotation }
                       : new OVRPose { position = t.position, orientation = t.rotation };
    }
}
