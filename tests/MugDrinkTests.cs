/*
 * Builds mug drinks in practice themes 2, 6 and 7 with the Player and Barista helpers and checks
 * the mug's state flags after each step. Dip, Pump and PourInto all act on MugCup wherever it
 * stands, and SteamMilk reuses the SteamingTests steps to make steamed milk in the pitcher.
 * MugDrink is the shared caramel macchiato and cafe mocha recipe, which first pumps the wrong
 * syrup to check the fail sound. MugStateRules checks that each step counts only after the one
 * before it and only on the sixth dip.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Barista;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class MugDrinkTests : GameTest
    {
        /// <summary>
        /// Looked up again on every access.
        /// </summary>
        static MugCup_Renew Mug { get { return Part("MugCup").GetComponent<MugCup_Renew>(); } }

        /// <summary>
        /// Sound clips are indexed by the SoundEffect value in the lstAudioSF array.
        /// </summary>
        static AudioClip SoundEffectClip(SoundEffect e) { return ((AudioClip[])MenuScene.Sound.Get("lstAudioSF"))[(int)e]; }

        // 물건을 머그(의 트리거)에 n번 넣었다 뺀다: 젓기, 소스 뿌리기
        static void Dip(string obj, int n)
        {
            GameObject g = Part(obj);
            Grab(g);
            // Each pass moves the object onto the mug, lifts it 50 units up and steps one frame,
            // so the mug's trigger sees a separate entry and exit every time. Dip counts add up
            // across calls, e.g. 5 then 1 makes six.
            for (int i = 0; i < n; i++) { MoveTo(g, Part("MugCup")); g.transform.position = Vector3.up * 50f; Host.Step(); }
            Release(g);
        }

        // 머그를 펌프 아래에 두고 펌프를 한 번 누른다
        static void Pump(string syrup)
        {
            MoveTo(Part("MugCup"), Part("SyrupPump_Trigger_" + syrup));
            Touch(Part("Pump_" + syrup));
            Host.Step();
        }

        // 잔을 들어 입구를 머그 위로 기울이고, 다 따를 때까지 기다린다
        static void PourInto(string cupName, float seconds)
        {
            GameObject cup = Part(cupName);
            Grab(cup);
            Tilt(cup, Part("MugCup"));
            Host.Run(seconds - Host.FrameTime);
            if (ResultShown) return;   // 결과가 나오면 방이 치워진다
            // Straightening the cup before moving it away stops the pour.
            cup.transform.rotation = Quaternion.identity;
            PickAway(cup);
            Release(cup);
        }

        // 스팀한 우유: 피처에 우유를 붓고, 노즐에 대고 레버를 켰다가 끈다
        static void SteamMilk()
        {
            // Same order as MilkSteaming: fill, steam at the nozzle for 10 s, then switch the
            // lever off.
            SteamingTests.FillPitcher();
            SteamingTests.StartSteaming();
            Host.Run(10f);
            SteamingTests.Lever();
        }

        [Fact]
        public void HotAmericano()
        {
            GameMgr mgr = StartPractice(2);
            Assert.IsType<Americano_Hot>(mgr.nCurThema);
            // Practice 2 is expected to start with the filter's event active.
            Assert.True(Filter.GetEvent());
            MakeShots();

            MugCup_Renew mug = Mug;
            WaterHandle_Renew tap = Part("WaterHandle_Hot").GetComponent<WaterHandle_Renew>();
            GameObject place = Part("WaterCup_Trigger");
            // 놓자마자 다시 뺀 머그도 꼭지가 다음에 받아 준다 (GAPS §4)
            Grab(mug.gameObject);
            MoveTo(mug.gameObject, place);
            PickAway(mug.gameObject);
            Host.Run(1.6f);
            Assert.Null(tap.GetInTheCup());
            MoveTo(mug.gameObject, place);
            Release(mug.gameObject);
            Assert.Same(mug.gameObject, tap.GetInTheCup());

            // Grabbing the tap sets bOn and releasing clears it; the test also calls WaterOn and
            // WaterOff itself. Four seconds of water set FillWater but not GetCoffee.
            Grab(tap.gameObject);
            Assert.True(tap.anim.GetBool("bOn"));
            tap.WaterOn();
            Host.Run(4f);
            Assert.True(mug.GetCheckState(MugCup_State.FillWater));
            Release(tap.gameObject);
            Assert.False(tap.anim.GetBool("bOn"));
            tap.WaterOff();
            Assert.False(mug.GetCheckState(MugCup_State.GetCoffee));

            // The left espresso cup is poured last; GetCheckState is given a combined flag mask,
            // and the result screen must appear once the Americano is complete.
            PourInto("EspresoCup_Left", 1.5f);
            Assert.True(mug.GetCheckState(MugCup_State.FillWater | MugCup_State.GetCoffee));
            Assert.True(ResultShown);
            Assert.Empty(Host.Exceptions);
        }

        void MugDrink(int thema, string syrup, string wrong, MugCup_State pumped, MugCup_State drizzled)
        {
            StartPractice(thema);
            MakeShots();
            MugCup_Renew mug = Mug;

            // Pumping the syrup this theme doesn't use must play Fail_to_syrup and set neither
            // pump flag.
            Pump(wrong);
            Assert.Contains(SoundEffectClip(SoundEffect.Fail_to_syrup), Host.OneShots);
            Assert.False(mug.GetCheckState(MugCup_State.PumpCaramel) || mug.GetCheckState(MugCup_State.PumpChoco));

            Pump(syrup);
            Assert.True(mug.GetCheckState(pumped));
            Dip("BarSpoon", 6);
            Assert.True(mug.GetCheckState(MugCup_State.MixSpoon));
            SteamMilk();
            PourInto("SteamPitcher", 2f);
            Assert.True(mug.GetCheckState(MugCup_State.GetMilk));
            PourInto("EspresoCup_Left", 1.5f);
            Assert.True(mug.GetCheckState(MugCup_State.GetCoffee));
            // Every step but the drizzle is done and no result is shown yet; six dredge dips then
            // finish the drink.
            Assert.False(ResultShown);
            Dip("Dredge_" + syrup, 6);
            Assert.True(mug.GetCheckState(pumped | MugCup_State.MixSpoon | MugCup_State.GetMilk | MugCup_State.GetCoffee | drizzled));
            Assert.True(ResultShown);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void CaramelMacchiato() { MugDrink(6, "Caramel", "Choco", MugCup_State.PumpCaramel, MugCup_State.DrizzleCaramel); }

        [Fact]
        public void CafeMocha() { MugDrink(7, "Choco", "Caramel", MugCup_State.PumpChoco, MugCup_State.DrizzleChoco); }

        // 머그의 단계마다 앞 단계가 있어야 센다: 시럽 없이 젓기, 젓기 없이 드리즐은 세지 않고, 젓기와 드리즐은 여섯 번째에 센다
        [Fact]
        public void MugStateRules()
        {
            GameMgr mgr = StartPractice(6);
            MugCup_Renew mug = Mug;

            // Touching the pump with no mug under it sets nothing; stirring and drizzling before
            // any syrup don't count either.
            Touch(Part("Pump_Caramel"));
            Assert.False(mug.GetCheckState(MugCup_State.PumpCaramel));
            Dip("BarSpoon", 6);
            Assert.False(mug.GetCheckState(MugCup_State.MixSpoon));
            Dip("Dredge_Caramel", 6);
            Assert.False(mug.GetCheckState(MugCup_State.DrizzleCaramel));

            Pump("Caramel");
            Assert.True(mug.GetCheckState(MugCup_State.PumpCaramel));
            // A second pump into an already pumped mug adds no success.
            int success = mgr.nResult_Success;
            Touch(Part("Pump_Caramel"));
            Assert.Equal(success, mgr.nResult_Success);

            // A drizzle before stirring doesn't count; five stirs leave MixSpoon unset and the
            // sixth sets it, and the drizzle follows the same five-then-one rule.
            Dip("Dredge_Caramel", 6);
            Assert.False(mug.GetCheckState(MugCup_State.DrizzleCaramel));
            Dip("BarSpoon", 5);
            Assert.False(mug.GetCheckState(MugCup_State.MixSpoon));
            Dip("BarSpoon", 1);
            Assert.True(mug.GetCheckState(MugCup_State.MixSpoon));
            Dip("Dredge_Caramel", 5);
            Assert.False(mug.GetCheckState(MugCup_State.DrizzleCaramel));
            Dip("Dredge_Caramel", 1);
            Assert.True(mug.GetCheckState(MugCup_State.DrizzleCaramel));
            Assert.Empty(Host.Exceptions);
        }
    }
}
