/*
 * Runs a full cappuccino practice round in the simulated host and checks each stage through the
 * cups' state flags. Two shots go into the cappuccino cups, milk is steamed, and both cups are
 * moved out of the machine. Steamed milk is then poured into each cup, and cinnamon is dusted onto
 * them in turns. The result screen must appear with 100 points and five stars as soon as the first
 * cup's cinnamon is done.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Barista;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class CappuccinoTests : GameTest
    {

        [Fact]
        public void Cappuccino()
        {
            GameMgr mgr = Barista.StartPractice(5);
            // Practice number 5 has to load the Cappuchino theme, because every flag checked below
            // belongs to that theme's cups.
            Assert.IsType<Cappuchino>(mgr.nCurThema);
            GameObject left = Part("CappuchinoCup_Left"), right = Part("CappuchinoCup_Right");
            var cups = new[] { left.GetComponent<CappuchinoCup_Renew>(), right.GetComponent<CappuchinoCup_Renew>() };

            Barista.MakeShots(left.name, right.name, 40);
            Assert.All(cups, c => Assert.True(c.GetCheckState(Cappuchino_State.GetCoffee)));

            // 우유를 스팀하고 컵을 머신에서 꺼내 우유 스테이션에 놓는다
            SteamingTests.FillPitcher();
            SteamingTests.StartSteaming();
            Host.Run(10f);
            SteamingTests.Lever();
            for (int i = 0; i < 2; i++)
            {
                Grab(cups[i].gameObject);
                // The cups go side by side at x 27 and 28. One frame is stepped before release so
                // the new position registers while the cup is still held.
                cups[i].transform.position = new Vector3(27f + i, 1f, 0f);
                Host.Step();
                Release(cups[i].gameObject);
            }

            GameObject pitcher = Part("SteamPitcher");
            PourInto(pitcher, left.name, 3f);
            PourInto(pitcher, right.name, 3f);
            Upright(pitcher);
            Assert.All(cups, c => Assert.True(c.GetCheckState(Cappuchino_State.GetMilk)));

            // 시나몬을 두 컵에 번갈아 뿌린다
            GameObject shaker = Part("Cinnamon_Shaker");
            Grab(shaker);
            PourInto(shaker, right.name, 0.8f);
            PourInto(shaker, left.name, 1f);
            // At this point the left cup has had 1 second of shaking and the right only 0.8. So
            // the result fires on the first finished cup, not on both.
            Assert.True(ResultShown);   // 첫 컵의 시나몬이 끝나면 결과가 나온다
            Assert.Equal(100, mgr.nGameScore);
            Assert.Equal("Star5", Stars());
            PourInto(shaker, right.name, 0.4f);
            // The extra 0.4 seconds completes the right cup. The combined flag check then shows
            // both cups hold coffee, milk and cinnamon.
            Assert.All(cups, c => Assert.True(c.GetCheckState(Cappuchino_State.GetCoffee | Cappuchino_State.GetMilk | Cappuchino_State.GetCinamon)));
            Assert.True(ResultShown);
            Assert.Empty(Host.Exceptions);
        }
    }
}
