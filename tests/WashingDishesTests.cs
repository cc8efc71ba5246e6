/*
 * Plays the Washing practice from start to result in the room that RoomPrefab.Wash builds. It
 * opens the tap, soaps the cloth, then scrubs, rinses and racks each of the six pieces in order.
 * After each step it checks that the next hint's Effect is showing. At the end it checks the
 * score, that the water sound has stopped, that the result board is shown and that the host logged
 * no exceptions.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class WashingDishesTests : GameTest
    {
        /// <summary>
        /// Paths are relative to Room/Sink. A wrong path returns null, and Hinted then throws on
        /// it.
        /// </summary>
        static GameObject Find(string path) { return GameObject.Find("Room/Sink/" + path); }
        /// <summary>
        /// A part counts as hinted when its Effect child is active.
        /// </summary>
        static bool Hinted(string path) { return Find(path).transform.Find("Effect").gameObject.activeSelf; }

        [Fact]
        public void WashingDishes()
        {
            // The assert checks that practice 9 starts the Washing theme.
            GameMgr mgr = Barista.StartPractice(9);
            Assert.IsType<Washing>(mgr.nCurThema);
            Assert.True(Hinted("SinkHandle"));

            // 수도를 연다: 손잡이 애니메이션의 이벤트가 물을 튼다
            Touch(Find("SinkHandle"));
            // WaterOn is called directly, standing in for the animation event.
            Find("SinkHandle").GetComponent<SinkHandle>().WaterOn();
            GameObject water = Find("Sink_Water");
            Assert.True(water.activeSelf);
            // audioEffect3 is the water sound; it must still be playing now and has stopped by the
            // end.
            Assert.True(((AudioSource)MenuScene.Sound.Get("audioEffect3")).isPlaying);
            Assert.True(Hinted("Hangju"));

            // 행주에 세제를 묻힌다
            GameObject hangju = Find("Hangju"), home = new GameObject("HangjuHome");
            // The HangjuHome marker keeps the cloth's starting point, so moving the cloth there
            // takes it back out of every trigger.
            home.transform.position = hangju.transform.position;
            Grab(hangju);
            Assert.True(Hinted("Detergent/DeterPump_Trigger"));
            MoveTo(hangju, Find("Detergent/DeterPump_Trigger"));
            Assert.True(Hinted("Detergent/DetergentPump"));
            Touch(Find("Detergent/DetergentPump"));
            Assert.True(hangju.transform.Find("BubbleEffect").gameObject.activeSelf);
            MoveTo(hangju, home);

            GameObject board = Find("DrainingBoard");
            string[] pieces = { "Dirty_Cup0", "Dirty_Cup1", "Dirty_Cup2", "Dirty_Dish0", "Dirty_Dish1", "Dirty_Dish2" };
            for (int n = 0; n < pieces.Length; n++)
            {
                GameObject piece = Find("Dirty/" + pieces[n]);
                Assert.True(Hinted("Dirty/" + pieces[n]));
                Grab(piece);
                // Scrubbing is six passes, each moving the cloth into the piece's WashColl_Trigger
                // and back out.
                for (int i = 0; i < 6; i++) { MoveTo(hangju, piece.transform.Find("WashColl_Trigger").gameObject); MoveTo(hangju, home); }
                Assert.True(piece.transform.Find("BubbleEffect").gameObject.activeSelf);
                // Only the first piece tries the board while still soapy: it must stay active and
                // seat Cup0 must stay hidden.
                if (n == 0)
                {
                    // 거품이 묻은 채로 건조대에 놓으면 받지 않는다
                    MoveTo(piece, board);
                    Host.Run(0.5f);
                    Assert.True(piece.activeSelf);
                    Assert.False(board.transform.Find("Cup0").gameObject.activeSelf);
                }
                MoveTo(piece, water);
                // The piece stays in the running water for 1.1 s before it counts as clean.
                Host.Run(1.1f);
                Assert.True(piece.GetComponent<DirtyObject>().GetClean());
                Assert.True(Hinted("DrainingBoard"));
                MoveTo(piece, board);
                Host.Run(0.5f);
                // Assert.False on the piece relies on Unity's bool conversion, which is false once
                // the object is destroyed.
                Assert.False(piece);
                // Piece n fills seat Cup n for the cups and Dish n−3 for the dishes, matching the
                // seat order on the board.
                Assert.True(board.transform.Find(n < 3 ? "Cup" + n : "Dish" + (n - 3)).gameObject.activeSelf);
            }
            // 세 컵, 세 접시: 결과 (성공 14번 = 100점), 물소리 끔
            Assert.Equal(100, mgr.nGameScore);
            Assert.False(((AudioSource)MenuScene.Sound.Get("audioEffect3")).isPlaying);
            Assert.True(ResultShown);
            Assert.Empty(Host.Exceptions);
        }
    }
}
