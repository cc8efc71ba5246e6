// Stand-in for UnityEngine.AI: NavMeshAgent walks its transform in a straight line to the destination (no navmesh).
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public int areaMask = -1;
        public bool isStopped;
        [NonSerialized] bool hasPath;
        [NonSerialized] Vector3 destination, _velocity;

        public Vector3 velocity { get { return _velocity; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        // 매 프레임 speed로 목적지를 향해 곧게 걷고, stoppingDistance 안에 들면 선다
        void Update()
        {
            _velocity = Vector3.zero;
            if (!hasPath || isStopped || Time.deltaTime <= 0f) return;
            Vector3 to = destination - transform.position;
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-5f) { hasPath = false; return; }
            Vector3 dir = to / dist;
            float step = Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
            _velocity = dir * speed;
            transform.position += dir * step;
            if (dist - step <= stoppingDistance + 1e-5f) hasPath = false;
        }
    }

    public static class NavMesh
    {
        // 구운 내비메시가 없으니 이름 붙은 영역도 없다
        public static int GetAreaFromName(string areaName) { return -1; }
    }
}
