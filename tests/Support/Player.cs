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
        /// <summary>
        /// Grab pre-increments this counter, so the first grab uses id 1 and each later grab a new
        /// id. Release reuses the current value, so it pairs with the most recent Grab on any
        /// object.
        /// </summary>
        static int pointer;

        public static void Grab(GameObject obj)
        {
            PointableUnityEventWrapper w = obj.GetComponent<PointableUnityEventWrapper>();
            // GetComponent returns null when the object has no PointableUnityEventWrapper, and the
            // Invoke calls below would then throw.
            var e = new PointerEvent(++pointer);
            // Hover is raised before select. Release raises the same two events in reverse order,
            // with the same pointer id.
            w.WhenHover.Invoke(e);
            w.WhenSelect.Invoke(e);
        }

        public static void Release(GameObject obj)
        {
            PointableUnityEventWrapper w = obj.GetComponent<PointableUnityEventWrapper>();
            // No increment here, so unselect and unhover carry the id that the last Grab issued.
            var e = new PointerEvent(pointer);
            w.WhenUnselect.Invoke(e);
            w.WhenUnhover.Invoke(e);
        }

        // 손으로 누르기: 잡았다 놓기
        public static void Touch(GameObject obj) { Grab(obj); Release(obj); }
        /// <summary>
        /// GameObject.Find returns null when no active object matches the path, and Grab then
        /// throws.
        /// </summary>
        public static void Touch(string path) { Touch(GameObject.Find(path)); }

        public static void Click(Button b) { b.OnPointerClick(new PointerEventData(null)); }
        public static void Click(string path) { Click(GameObject.Find(path).GetComponent<Button>()); }

        // 기울여서 입구(SpillPos)를 target 위에 댄다; Upright는 다시 세운다
        public static void Tilt(GameObject obj, GameObject target)
        {
            obj.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            // This must come after the rotation, because SpillPos's world position depends on it.
            // If the target is at (5,0,0) and the tilted SpillPos is at (1,2,0), the whole object
            // moves by (4,-2,0).
            obj.transform.position += target.transform.position - obj.transform.Find("SpillPos").position;
            Host.Step();
        }
        public static void Upright(GameObject obj) { obj.transform.rotation = Quaternion.identity; Host.Step(); }

        // done이 될 때까지 기다린다 (seconds 안에)
        public static void Until(System.Func<bool> done, float seconds)
        {
            // done is checked before every frame, so no frame is stepped if it already holds. With
            // seconds 1 and FrameTime 0.25, at most four frames are stepped.
            for (float t = 0f; t < seconds && !done(); t += Host.FrameTime) Host.Step();
            // done is evaluated once more, so the test fails if the condition still does not hold
            // after the time budget.
            Xunit.Assert.True(done());
        }

        public static bool ResultShown { get { return GameObject.Find("GameResult").GetComponent<GameResult>().GetActivity(); } }
        public static string Stars() { return GameObject.Find("GameResult").GetComponent<Animation>().clip.name; }
        /// <summary>
        /// Count - 1 reads the newest entry in OneShots, so at least one entry must be recorded
        /// first.
        /// </summary>
        public static string LastHeard { get { return Host.OneShots[Host.OneShots.Count - 1].name; } }

        // 물건을 다른 물건(트리거) 자리로 옮기고 한 프레임 보낸다
        public static void MoveTo(GameObject obj, GameObject target) { obj.transform.position = target.transform.position; Host.Step(); }
    }
}
