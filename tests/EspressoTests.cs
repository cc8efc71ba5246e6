/*
 * Checks the espresso practice theme. A full run of grind, tamp, lock in, place cups and extract
 * must score 60 points, or three stars. Other runs check the rules one at a time: a dropped tamper
 * returns home, a filter that skipped the grinder never gets coffee, and the 10-minute time-out
 * counts a failure and restarts the theme. They also check how the success count maps to stars,
 * and the rules for grinding, the tamping debounce and extraction in the porter filter.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class EspressoTests : GameTest
    {
        [Fact]
        public void EspressoShot()
        {
            GameMgr mgr = Barista.StartPractice(1);
            // Practice runs in gamemode 2, and the timer label is filled from the start.
            Assert.Equal(2, VRConfig.gamemode);
            Assert.IsType<Espreso>(mgr.nCurThema);
            PorterFilter_Renew filter = Barista.Filter;
            Assert.True(filter.GetEvent());
            Assert.NotEqual("", mgr.txtTimer.text);

            Barista.Grind();
            Assert.True(filter.GetCheckState(PorterFilterState.InGrinder | PorterFilterState.GetCoffee));
            Barista.Tamp();
            Assert.True(filter.GetCheckState(PorterFilterState.CompleteTemping));
            // Tamping clears InGrinder, so the filter is known to have left the grinder.
            Assert.False(filter.GetCheckState(PorterFilterState.InGrinder));
            Barista.LockAndPlaceCups("EspresoCup_Left", "EspresoCup_Right");
            Assert.True(filter.GetCheckState(PorterFilterState.InMachine));
            Barista.Extract(30);
            Assert.True(filter.GetCheckState(PorterFilterState.FillEspreso | PorterFilterState.CompleteMachine));
            foreach (string cup in new[] { "EspresoCup_Left", "EspresoCup_Right" })
                Assert.True(Barista.Part(cup).GetComponent<EspresoCup_Renew>().GetCheckState(EspressoState.GetCoffee));

            // 결과: 성공 3개(분쇄, 탬핑, 장착) / 5 = 60점 → 별 3개
            Assert.Equal(60, mgr.nGameScore);
            // The stars are read from the result panel, which must be visible.
            Assert.Equal("Star3", Stars());
            Assert.True(GameObject.Find("GameResult/Star").activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void PracticeScoreAndRestart()
        {
            GameMgr mgr = Barista.StartPractice(1);

            // 떨어뜨린 탬퍼는 제자리로 돌아온다
            GameObject temper = Barista.Part("Temper");
            Vector3 home = temper.transform.position;
            Player.MoveTo(temper, Barista.Part("Floor"));
            // After 1.5 seconds on the floor, the tamper is back at exactly its start position.
            Host.Run(1.5f);
            Assert.Equal(home, temper.transform.position);

            // 잘못된 순서: 그라인더를 거치지 않은 필터는 장착해도 추출 준비가 안 된다
            GameObject filter = Barista.Part("PorterFilter");
            Grab(filter);
            MoveTo(filter, Barista.Part("EspressoMachine/GroupHeadTrigger"));
            Release(filter);
            // With no grinding the filter never gets the GetCoffee flag, so no success is counted.
            Assert.False(Barista.Filter.GetCheckState(PorterFilterState.GetCoffee));
            Assert.Equal(0, mgr.nResult_Success);

            // 10분이 다 되면 실패로 세고 같은 테마를 다시 시작한다
            int failed = mgr.nResult_Failed;
            // In practice CurrentLimitTimer counts up, as the check after the menu return shows.
            // 599.9 plus one second of run crosses the 600-second limit.
            mgr.CurrentLimitTimer = 599.9f;
            Host.Run(1f);
            Assert.Equal(failed + 1, mgr.nResult_Failed);
            Host.Run(16f);
            // The 16 seconds let the same theme reload. The old filter object is destroyed, and
            // the new filter starts idle outside the machine.
            Assert.False(filter);
            Assert.Equal(2, VRConfig.gamemode);
            Assert.True(Barista.Filter.GetEvent());
            Assert.False(Barista.Filter.GetCheckState(PorterFilterState.InMachine));

            // 점수 규칙: 성공 수 / 테마의 필요 수 → 별
            foreach (var c in new[] { (5, "Star5"), (4, "Star4"), (3, "Star3"), (1, "Star2"), (0, "Star1") })
            {
                mgr.nResult_Success = c.Item1;
                mgr.Result();
                Assert.Equal(c.Item2, Stars());
            }

            // 결과 뒤 메뉴로: 같은 세션에서 실습 목록의 다음 실습도 초시계가 돌고 자기 결과를 보인다
            Host.Run(4f);
            // This starts the next practice from the Solo list in the same session. Twelve seconds
            // allows it to load.
            Click("UI_TouchEvent/UI/Solo/BtnSilsip1");
            Host.Run(12f);
            Assert.False(ResultShown);
            float timer = mgr.CurrentLimitTimer;
            Host.Run(1f);
            // The timer rising over one second shows that the new practice's clock is running.
            Assert.True(mgr.CurrentLimitTimer > timer);
            Assert.NotEqual("", mgr.txtTimer.text);
            Barista.MakeShots();
            Assert.True(ResultShown);
            // MakeShots scores three stars here too, as in EspressoShot.
            Assert.Equal("Star3", Stars());
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void PorterFilterRules()
        {
            Barista.StartPractice(1);
            PorterFilter_Renew filter = Barista.Filter;
            GameObject handle = Barista.Part("Grinder/Grinder_Handle"), button = Barista.Part("EspressoMachine/ManualEspresso");

            // 그라인더가 비어 있으면 갈아도 커피가 없다; 한 번 갈면 아직 모자란다
            Touch(handle);
            Host.Run(0.6f);
            // Turning the handle while the filter is not in the grinder adds no coffee.
            Assert.Equal(0, filter.GetCoffee());
            Grab(filter.gameObject);
            MoveTo(filter.gameObject, Barista.Part("Grinder/PorterTrigger"));
            Release(filter.gameObject);
            Touch(handle);
            Host.Run(0.6f);
            Assert.False(filter.GetCheckState(PorterFilterState.GetCoffee));
            Touch(handle);
            // One turn is not enough, but the second turn sets GetCoffee at once, with no wait.
            Assert.True(filter.GetCheckState(PorterFilterState.GetCoffee));

            // 탬핑은 0.5초 안에 다시 눌러도 한 번으로 센다
            Barista.PickAway(filter.gameObject);
            GameObject temper = Barista.Part("Temper");
            Grab(temper);
            MoveTo(temper, Barista.Part("PorterFilter/TemperTrigger"));
            // The tamper is lifted out of the trigger, and one frame is stepped. Its second entry
            // falls inside the 0.5-second window, so the count stays at 1.
            temper.transform.position = new Vector3(0f, 60f, 0f);
            Host.Step();
            MoveTo(temper, Barista.Part("PorterFilter/TemperTrigger"));
            Assert.Equal(1, filter.GetTempingCount());
            Assert.False(filter.GetCheckState(PorterFilterState.CompleteTemping));

            // 탬핑이 덜 된 필터는 컵이 있어도 추출되지 않는다
            Barista.LockAndPlaceCups("EspresoCup_Left", "EspresoCup_Right");
            Touch(button);
            Host.Run(1f);
            // With tamping not complete, pressing the machine button does not start filling, even
            // with both cups in place.
            Assert.False(filter.isFillCup);

            // 탬핑을 마치고 추출: 25ml 전에는 멈추지 않는다
            temper.transform.position = new Vector3(0f, 60f, 0f);
            // Waiting 0.6 seconds passes the debounce window, so the next press counts. With that
            // second count tamping is complete.
            Host.Run(0.6f);
            MoveTo(temper, Barista.Part("PorterFilter/TemperTrigger"));
            Assert.True(filter.GetCheckState(PorterFilterState.CompleteTemping));
            Touch(button);
            Host.Run(1f);
            Assert.True(filter.isFillCup);
            Touch(button);
            // Pressing the button again one second into extraction does not stop it. The filter
            // keeps filling, and FillEspreso is not set yet.
            Assert.True(filter.isFillCup);
            Assert.False(filter.GetCheckState(PorterFilterState.FillEspreso));
            Assert.Empty(Host.Exceptions);
        }
    }
}
