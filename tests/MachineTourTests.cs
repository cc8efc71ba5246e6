/*
 * Walks the espresso machine tour of practice theme 0, where each entry of parts must show its
 * Guide and be touched in order while the voice clip moves from SF09 through SF18. The first test
 * touches all ten parts in turn and expects a score of 100 with five stars; the second touches
 * parts out of turn or already passed and expects each such touch to count as a failure without
 * moving the tour on.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class MachineTourTests : GameTest
    {
        // 투어 순서 (Learning_Info 1..10)
        static readonly string[] parts = { "EspressoMachine/Warmer", "SteamLever", "EspressoMachine/AutoEspressoBtn", "EspressoMachine/ManualEspresso", "SteamNozzle",
            "EspressoMachine/PressureGauge", "EspressoMachine/GroupHead", "PorterFilter", "EspressoMachine/HotWaterBtn", "EspressoMachine/PowerSwitch" };

        /// <summary>
        /// A part's current step is marked by the active state of its child named Guide.
        /// </summary>
        static bool Guide(string part) { return Barista.Part(part + "/Guide").activeSelf; }

        [Fact]
        public void MachinePartsTour()
        {
            GameMgr mgr = Barista.StartPractice(0);
            Assert.IsType<Learning>(mgr.nCurThema);
            Assert.Equal("SF09", LastHeard);

            for (int i = 0; i < parts.Length; i++)
            {
                // parts[i] matches Learning_Info value i + 1, e.g. the Warmer is 1 and the
                // PowerSwitch is 10.
                Assert.Same(Barista.Part(parts[i]).GetComponent<ThrowObject_Renew>(), mgr.nCurThema.GetHintObject((Learning_Info)(i + 1)));
                Assert.True(Guide(parts[i]));
                Touch(Barista.Part(parts[i]));
                Assert.False(Guide(parts[i]));
                // 1.1 s lets the step finish before the next clip and guide are checked; after the
                // tenth part there is no next step, so the loop stops.
                Host.Run(1.1f);
                if (i == parts.Length - 1) break;
                // Completing step i plays SF(10 + i): the Warmer (i = 0) plays SF10 and the
                // PressureGauge (i = 5) plays SF15.
                Assert.Equal("SF" + (10 + i), LastHeard);
                Assert.True(Guide(parts[i + 1]));
            }

            // 마지막 전원 스위치: 결과 10/10 → 100점, 별 다섯
            Assert.Equal(100, mgr.nGameScore);
            Assert.Equal("Star5", Stars());
            Assert.Equal(0, mgr.nResult_Failed);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void MachinePartsTourOutOfTurn()
        {
            GameMgr mgr = Barista.StartPractice(0);

            // 차례가 아닌 부품(종류마다 하나씩)을 만지면 실패로 세고, 투어는 워머에 머문다
            string[] wrong = { "EspressoMachine/PowerSwitch", "SteamLever", "EspressoMachine/ManualEspresso", "SteamNozzle", "PorterFilter" };
            // Each wrong touch must raise nResult_Failed by exactly one and keep the Warmer guide
            // on; SF10 must not play, since it follows only a correct Warmer touch.
            foreach (string part in wrong)
            {
                int failed = mgr.nResult_Failed;
                Touch(Barista.Part(part));
                Host.Run(1.1f);
                Assert.Equal(failed + 1, mgr.nResult_Failed);
                Assert.False(Guide(part));
                Assert.True(Guide(parts[0]));
                Assert.DoesNotContain(Host.OneShots, c => c.name == "SF10");
            }
            Assert.Equal(0, mgr.nResult_Success);

            // 이미 지난 부품을 다시 만져도 실패
            Touch(Barista.Part(parts[0]));
            Host.Run(1.1f);
            Assert.Equal("SF10", LastHeard);
            Touch(Barista.Part(parts[0]));
            // Touching the Warmer again after the tour has moved on counts as the sixth failure
            // (five wrong parts plus this one); the guide stays on the SteamLever and successes
            // stay at 1.
            Assert.Equal(wrong.Length + 1, mgr.nResult_Failed);
            Assert.True(Guide(parts[1]));
            Assert.Equal(1, mgr.nResult_Success);
            Assert.Empty(Host.Exceptions);
        }
    }
}
