using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class ExamTests : GameTest
    {
        static GameObject Part(string path) { return Barista.Part(path); }
        static string Spoken() { return Host.OneShots.Last().name; }
        static string[] Sums(ExamTray tray) { return ((TextMeshPro[])tray.Get("scoreUI").Get("texSum")).Select(t => t.text).ToArray(); }
        static bool Shown(string name) { return Part("Tray/Score/ScoreTable/" + name).activeSelf; }

        // 점수표를 닫으면 메인 메뉴로
        static void ClosePopup()
        {
            Click(Part("Tray/Score/ScoreTable/BtnClose").GetComponent<UnityEngine.UI.Button>());
            Host.Run(4f);
        }

        // 플레이어의 단계가 남기는 상태: 두 필터의 분쇄·탬핑 8점, 완벽한 샷, 에스프레소 두 잔 4점, 카푸치노 네 잔 8점, 시나몬 n잔 = 20 + n점
        static void Mark(int cinnamon)
        {
            foreach (string f in new[] { "PorterFilter", "PorterFilter2" })
            {
                PorterFilter_Renew filter = Part(f).GetComponent<PorterFilter_Renew>();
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
            Assert.Equal("10:00", mgr.txtTimer.text);
            Assert.Equal("Exam00", Spoken());
            Host.Run(5f);
            Assert.Equal("Exam01", Spoken());
            Assert.NotEqual("10:00", mgr.txtTimer.text);

            // 경고: 5, 3, 2, 1분, 30초. 카운트다운은 한 프레임에 0.01씩 줄어 10분은 6만 프레임이니, 각 경고 바로 앞으로 옮겨 둔다
            foreach (var w in new[] { (301f, "Exam02"), (181f, "Exam03"), (121f, "Exam04"), (61f, "Exam05"), (31f, "Exam06") })
            {
                mgr.CurrentLimitTimer = w.Item1 + 0.05f;
                Host.Step();
                Assert.NotEqual(w.Item2, Spoken());
                Host.Frames(10);
                Assert.Equal(w.Item2, Spoken());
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
