/*
 * Runs the two-stage barista exam from the menu. The first stage is espresso and shot cups from
 * two filters; the second is four cappuccinos. Each stage is delivered by putting the cups on the
 * tray and ringing the bell. The exam ends on the last delivery or on time-out, and the score
 * table then shows a raw sum and a scaled sum with Pass or Fail. The Mark helper sets cup and
 * filter flags directly so the pass line can be checked without playing each step.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Barista;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class ExamTests : GameTest
    {
        /// <summary>
        /// Reads the tray's score UI texSum labels reflectively. The first is the raw point sum,
        /// the second the scaled score.
        /// </summary>
        static string[] Sums(ExamTray tray) { return ((TextMeshPro[])tray.Get("scoreUI").Get("texSum")).Select(t => t.text).ToArray(); }
        static bool Shown(string name) { return Part("Tray/Score/ScoreTable/" + name).activeSelf; }

        // 점수표를 닫으면 메인 메뉴로
        static void ClosePopup()
        {
            // Closing the score table and waiting 4 seconds returns to the main menu.
            Click(Part("Tray/Score/ScoreTable/BtnClose").GetComponent<UnityEngine.UI.Button>());
            Host.Run(4f);
        }

        [Fact]
        public void Exam()
        {
            GameMgr mgr = MenuScene.Load();
            RoomPrefab.RegisterExam();
            ExamTray tray = ExamSteps.StartExam();
            Assert.Equal(3, VRConfig.gamemode);
            Host.Run(5f);

            // 그라인더에 물린 필터가 있을 때 다른 필터를 댔다 떼도, 그라인더는 물린 필터를 놓지 않는다
            GameObject filter2 = Part("PorterFilter2");
            Barista.Grind();
            Grab(filter2);
            MoveTo(filter2, Part("Grinder/PorterTrigger"));
            Barista.PickAway(filter2);
            // The grinder keeps a reference to the filter it first took, even after a second
            // filter enters and leaves its trigger.
            Assert.Same(Barista.Filter, Part("Grinder").GetComponent<Grinder>().porterFilter);

            // 1단계: 필터 둘로 에스프레소 두 잔과 샷 두 잔, 쟁반에 올리고 벨
            string[] esp = { "EspresoCup_Left", "EspresoShotCup_Left", "EspresoCup_Right", "EspresoShotCup_Right" };
            GameObject[] espCups = esp.Select(Part).ToArray();
            ExamSteps.Shots(0, esp[0], esp[2]);
            ExamSteps.Shots(1, esp[1], esp[3]);
            ExamSteps.ToTray(esp);
            Assert.Equal(2, tray.lstEspCup.Count);
            Assert.Equal(2, tray.lstEspShotCup.Count);
            ExamSteps.RingBell();
            Assert.True(Part("Guests/Delivery0").activeSelf);
            // Delivery seats the espresso cups under the guest objects, in this order.
            Assert.Equal(new[] { "Man1", "Man0", "Woman1", "Woman0" }, espCups.Select(c => c.transform.parent.name));
            Assert.True(Part("Tray/Tray_Drink").activeSelf);
            PorterFilter_Renew[] filters = { Part("PorterFilter").GetComponent<PorterFilter_Renew>(), Part("PorterFilter2").GetComponent<PorterFilter_Renew>() };
            Assert.All(filters, f => Assert.Equal(PorterFilterState.Idle, f.porterState));
            // After the first delivery both filters are reset to Idle and moved to exam step 1.
            // This is why the second stage can reuse them.
            Assert.All(filters, f => Assert.Equal(1, f.nExamStep));
            Assert.False(mgr.isQuitExam);

            // 2단계: 카푸치노 네 잔 (샷, 한 피처의 스팀 우유로 두 잔, 시나몬 네 잔), 쟁반에 올리고 벨
            string[] caps = { "CappuchinoCup_Left", "CappuchinoCup_Right", "CappuchinoCup_Left2", "CappuchinoCup_Right2" };
            ExamSteps.Shots(0, caps[0], caps[1]);
            ExamSteps.Shots(1, caps[2], caps[3]);
            // Index 1 of nPerfectGetCoffee holds the result of the second stage's shots.
            Assert.All(filters, f => Assert.Equal(1, f.nPerfectGetCoffee[1]));
            SteamingTests.FillPitcher();
            SteamingTests.StartSteaming();
            Host.Run(10f);
            SteamingTests.Lever();
            for (int i = 0; i < 4; i++)
            {
                GameObject cup = Part(caps[i]);
                Grab(cup);
                // The four cups are put side by side at x 84 to 87 before the milk is poured.
                cup.transform.position = new Vector3(84f + i, 3f, 0f);
                Host.Step();
                Release(cup);
            }
            GameObject pitcher = Part("SteamPitcher"), shaker = Part("Cinnamon_Shaker");
            // Only the first two cups get milk from the pitcher, which matches the two milk cups
            // in the score comment.
            PourInto(pitcher, caps[0], 3f);
            PourInto(pitcher, caps[1], 3f);
            Upright(pitcher);
            Grab(shaker);
            foreach (string c in caps) PourInto(shaker, c, 1f);
            Upright(shaker);
            Release(shaker);
            ExamSteps.ToTray(caps);
            Assert.Equal(4, tray.lstCup.Count);
            ExamSteps.RingBell();

            // 마지막 배달이 시험을 끝낸다: 분쇄·탬핑 8, 배달 6, 완벽한 샷의 카푸치노 4, 우유 2잔 8, 시나몬 4 = 26점 → 81 합격
            Assert.True(mgr.isQuitExam);
            Assert.True(Part("Guests/Delivery1").activeSelf);
            Assert.True(Shown("Pass"));
            Assert.False(Shown("Fail"));
            // The raw 26 is scaled by 3.125 to 81.25 and shown rounded as 81. The timer label is
            // cleared once the exam ends.
            Assert.Equal(new[] { "26", "81" }, Sums(tray));
            Assert.Equal("", mgr.txtTimer.text);

            ClosePopup();
            Assert.Null(GameObject.Find("Room"));
            Assert.NotNull(GameObject.Find("UI_TouchEvent/UI/Menu"));
            // Leaving the score table destroys the room and returns to the menu in gamemode 0.
            Assert.Equal(0, VRConfig.gamemode);
            Assert.Empty(Host.Exceptions);
        }

        // 플레이어의 단계가 남기는 상태: 두 필터의 분쇄·탬핑 8점, 완벽한 샷, 에스프레소 두 잔 4점, 카푸치노 네 잔 8점, 시나몬 n잔 = 20 + n점
        static void Mark(int cinnamon)
        {
            foreach (string f in new[] { "PorterFilter", "PorterFilter2" })
            {
                PorterFilter_Renew filter = Part(f).GetComponent<PorterFilter_Renew>();
                // Mark adds the flags on top of whatever the fresh exam has set. It does not stand
                // for a played round.
                filter.AddState(PorterFilterState.GetCoffee | PorterFilterState.CompleteTemping);
                filter.nPerfectGetCoffee[0] = filter.nPerfectGetCoffee[1] = 1;
            }
            foreach (string c in new[] { "EspresoCup_Left", "EspresoCup_Right" })
                Part(c).GetComponent<EspresoCup_Renew>().AddState(EspressoState.GetCoffee | EspressoState.Delivery);
            string[] caps = { "CappuchinoCup_Left", "CappuchinoCup_Right", "CappuchinoCup_Left2", "CappuchinoCup_Right2" };
            for (int i = 0; i < 4; i++)
                Part(caps[i]).GetComponent<CappuchinoCup_Renew>().AddState(Cappuchino_State.GetCoffee | Cappuchino_State.Delivery | (i < cinnamon ? Cappuchino_State.GetCinamon : 0));
        }

        [Fact]
        public void ExamTimeOutAndPassMark()
        {
            GameMgr mgr = MenuScene.Load();
            RoomPrefab.RegisterExam();
            ExamTray tray = ExamSteps.StartExam();
            Assert.Equal((int)Verify.ExamSilsip, mgr.nCurThemaNo);
            Assert.False(Part("Woman_Set").activeSelf);
            // The exam clock starts at 10:00 and counts down, unlike the practice timer. Exam00
            // narrates first, then Exam01 after 5 seconds.
            Assert.Equal("10:00", mgr.txtTimer.text);
            Assert.Equal("Exam00", LastHeard);
            Host.Run(5f);
            Assert.Equal("Exam01", LastHeard);
            Assert.NotEqual("10:00", mgr.txtTimer.text);
            float timer = mgr.CurrentLimitTimer;
            Host.Run(2f);
            Assert.InRange(timer - mgr.CurrentLimitTimer, 1.95f, 2.05f);

            // 경고: 5, 3, 2, 1분, 30초. 카운트다운은 실제 시간으로 줄어 10분은 3만 프레임이니, 각 경고 바로 앞으로 옮겨 둔다
            foreach (var w in new[] { (301f, "Exam02"), (181f, "Exam03"), (121f, "Exam04"), (61f, "Exam05"), (31f, "Exam06") })
            {
                // At 30,000 frames for 600 seconds, each frame is 0.02 seconds. From 301.05, one
                // step leaves 301.03, so no warning yet. The 10 more frames reach 300.83 and fire
                // Exam02; the same works for each later warning.
                mgr.CurrentLimitTimer = w.Item1 + 0.05f;
                Host.Step();
                Assert.NotEqual(w.Item2, LastHeard);
                Host.Frames(10);
                Assert.Equal(w.Item2, LastHeard);
            }

            // 시간이 다 되면 시험은 스스로 끝난다: 0점 불합격
            mgr.CurrentLimitTimer = 0.05f;
            Host.Frames(10);
            Assert.True(mgr.isQuitExam);
            Assert.True(Shown("Fail"));
            Assert.False(Shown("Pass"));
            Assert.Equal(new[] { "0", "0" }, Sums(tray));
            Assert.Equal("", mgr.txtTimer.text);

            // 합격선 70: 22점 × 3.125 = 68.75 → 69 불합격, 23점 → 71.875 → 72 합격
            foreach (var c in new[] { (2, "22", "69", false), (3, "23", "72", true) })
            {
                ClosePopup();
                tray = ExamSteps.StartExam();
                Mark(c.Item1);
                // A time-out with flags set by Mark scores those flags. 22 points make 68.75,
                // shown as 69, which is a fail; 23 points make 71.875, shown as 72, which passes.
                mgr.CurrentLimitTimer = 0.05f;
                Host.Run(6f);
                Assert.Equal(new[] { c.Item2, c.Item3 }, Sums(tray));
                Assert.Equal(c.Item4, Shown("Pass"));
                Assert.Equal(!c.Item4, Shown("Fail"));
            }
            Assert.Empty(Host.Exceptions);
        }
    }
}
