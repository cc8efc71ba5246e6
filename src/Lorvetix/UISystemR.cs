using UnityEngine;

namespace Lorvetix
{
    // 학습, 시험 UI 시스템 루트
    public class UISystemR : MonoBehaviour
    {
        public static UISystemR Instance;

        public bool bActivePopup = false;   // 팝업이 열려 있는지

        private void Awake()
        {
            Instance = this;
        }

        // UI 시스템 위치를 맵에 맞게 이동
        public static void OffsetMove(Vector3 pos, Quaternion rot)
        {
            if (Instance == null)
                return;

            Instance.transform.SetPositionAndRotation(pos, rot);
        }
    }
}
