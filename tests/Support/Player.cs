// Test helper: the player's hand and finger, as the Interaction SDK and the UI would deliver them.
using Oculus.Interaction;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VirtualBarista.Tests
{
    public static class Player
    {
        static int pointer;

        public static void Grab(GameObject obj)
        {
            PointableUnityEventWrapper w = obj.GetComponent<PointableUnityEventWrapper>();
            var e = new PointerEvent(++pointer);
            w.WhenHover.Invoke(e);
            w.WhenSelect.Invoke(e);
        }

        public static void Release(GameObject obj)
        {
            PointableUnityEventWrapper w = obj.GetComponent<PointableUnityEventWrapper>();
            var e = new PointerEvent(pointer);
            w.WhenUnselect.Invoke(e);
            w.WhenUnhover.Invoke(e);
        }

        // 손으로 누르기: 잡았다 놓기
        public static void Touch(GameObject obj) { Grab(obj); Release(obj); }
        public static void Touch(string path) { Touch(GameObject.Find(path)); }

        public static void Click(Button b) { b.OnPointerClick(new PointerEventData(null)); }
        public static void Click(string path) { Click(GameObject.Find(path).GetComponent<Button>()); }

        // 물건을 다른 물건(트리거) 자리로 옮기고 한 프레임 보낸다
        public static void MoveTo(GameObject obj, GameObject target) { obj.transform.position = target.transform.position; Host.Step(); }
    }
}
