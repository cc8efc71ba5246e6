// The washing station of the practice room (x 60–69): sink handle and its water, detergent pump, brush (Hangju), three dirty cups and three dirty dishes, draining board.
using System.Collections.Generic;
using UnityEngine;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        /// <summary>
        /// Wash builds the sink station, wires each trigger to the object it waits for and fills
        /// the Washing manager's lists and hints.
        /// </summary>
        static partial void Wash()
        {
            // The wash bit is the pickState of every grabbable part built here.
            ThemaInfo_Bit wash = Themes(ThemaInfo.WashingDishes);
            Transform sink = Obj("Sink", root).transform;
            // The Sink sits at x 60, and every position below is relative to it.
            sink.localPosition = new Vector3(60f, 0f, 0f);

            // 수도 손잡이와 물줄기 (물줄기가 켜져 있을 때만 헹굼 트리거가 있다)
            ThrowObject_Renew water = Trigger<ThrowObject_Renew>("Sink_Water", sink, new Vector3(1f, 0f, 0f), 0.3f);
            // The water object carries both the trigger box and Sink_Water_Trigger. Its objGoal is
            // set only after the Dirty group exists, further down.
            water.gameObject.AddComponent<Sink_Water_Trigger>();
            Obj("Effect", water.transform, false);
            // The water starts inactive; the handle's objWater field is what shows it.
            water.gameObject.SetActive(false);
            SinkHandle handle = Item<SinkHandle>("SinkHandle", sink, wash, Vector3.zero);
            Animation ani = handle.gameObject.AddComponent<Animation>();
            // Both clips, handleOn and handleOff, last 1 s.
            ani.clips = new[] { new AnimationClip("handleOn", 1f), new AnimationClip("handleOff", 1f) };
            handle.Set("objWater", water.gameObject);
            Slot(ObjectInfo.SinkHandle, handle);

            // 행주
            Hangju hangju = Item<Hangju>("Hangju", sink, wash, new Vector3(3f, 0f, 0f));
            // The cloth's BubbleEffect starts hidden; the test expects it to show after the pump
            // is pressed.
            Obj("BubbleEffect", hangju.transform, false);

            // 세제 펌프: 트리거가 형제 "DetergentPump"를 찾는다
            Transform det = Obj("Detergent", sink).transform;
            // The detergent group is at x 62, and the pump stands 0.5 above the group origin.
            det.localPosition = new Vector3(2f, 0f, 0f);
            DeterPumpHandle pump = Item<DeterPumpHandle>("DetergentPump", det, wash, new Vector3(0f, 0.5f, 0f));
            pump.gameObject.AddComponent<Animation>().clip = new AnimationClip("pump", 0.5f);
            ThrowObject_Renew pumpTrg = Trigger<ThrowObject_Renew>("DeterPump_Trigger", det, Vector3.zero);
            // The pump trigger waits for the cloth. Its ThrowObject_Renew, not DeterPump_Trigger,
            // is what the DetPumpTrg hint points to.
            pumpTrg.gameObject.AddComponent<DeterPump_Trigger>().Set("objGoal", hangju.gameObject);
            Obj("Effect", pumpTrg.transform, false);
            // The pump goes into arrObj by the raw index 25.
            Slot(25, pump);

            // 더러운 컵 셋, 접시 셋 ("Dirty" 안에)
            Transform dirty = Obj("Dirty", sink).transform;
            dirty.localPosition = new Vector3(4f, 0f, 0f);
            var cups = new List<DirtyObject>();
            var dishes = new List<DirtyObject>();
            // Six pieces are built: indices 0–2 are cups and 3–5 are dishes.
            for (int i = 0; i < 6; i++)
            {
                // i / 3 is integer division, so cups sit at x 0 and dishes at x 1 inside Dirty,
                // and i % 3 spreads them along z. Example: i = 4 gives Dirty_Dish1 at (1, 0, 1).
                DirtyObject d = Item<DirtyObject>(i < 3 ? "Dirty_Cup" + i : "Dirty_Dish" + (i - 3), dirty, wash, new Vector3(i / 3, 0f, i % 3));
                Obj("BubbleEffect", d.transform, false);
                // Each piece has its own 0.12 scrub trigger that waits for the cloth.
                Trigger<WashColl_Trigger>("WashColl_Trigger", d.transform, Vector3.zero, 0.12f).Set("objGoal", hangju.gameObject);
                (i < 3 ? cups : dishes).Add(d);
                // The pieces fill arrObj slots 27 to 32 in the same order.
                Slot(27 + i, d);
            }
            // The water's goal is the whole Dirty group, so any piece under it can be rinsed.
            water.GetComponent<Sink_Water_Trigger>().Set("objGoal", dirty.gameObject);

            // 건조대: 씻은 컵/접시가 놓일 자리
            GameObject board = Obj("DrainingBoard", sink);
            board.transform.localPosition = new Vector3(7f, 0f, 0f);
            // The board's ThrowObject_Renew is the object the DrainingBoard hint points to.
            ThrowObject_Renew boardObj = board.AddComponent<ThrowObject_Renew>();
            Obj("Effect", board.transform, false); Obj("Success", board.transform, false);
            DrainingBoard db = board.AddComponent<DrainingBoard>();
            var seats = new GameObject[6];
            // Seats Cup0–2 and Dish0–2 start hidden; the test expects seat n to show after piece n
            // is placed.
            for (int i = 0; i < 6; i++) seats[i] = Obj(i < 3 ? "Cup" + i : "Dish" + (i - 3), board.transform, false);
            db.Set("objCups", new[] { seats[0], seats[1], seats[2] }).Set("objDishs", new[] { seats[3], seats[4], seats[5] });
            // The board trigger waits for the Dirty group and reports to the DrainingBoard through
            // dBoard.
            Trigger<DrainingBoard_Trigger>("DrainingBoard_Trigger", board.transform, Vector3.zero, 0.3f).Set("objGoal", dirty.gameObject).Set("dBoard", db);

            // Mgr finds the Washing manager made in Build, so Wash must run after the managers are
            // added.
            Washing w = Mgr<Washing>();
            // The cup and dish lists keep the same order the pieces were created in.
            w.Set("objArrCups", cups).Set("objArrDishs", dishes);
            Hint<Washing>(Washing_Info.Hangju, hangju);
            Hint<Washing>(Washing_Info.DetPumpTrg, pumpTrg);
            Hint<Washing>(Washing_Info.DetPump, pump);
            Hint<Washing>(Washing_Info.SinkHandleTrg, water);
            Hint<Washing>(Washing_Info.DrainingBoard, boardObj);
        }
    }
}
