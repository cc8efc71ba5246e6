/*
 * Steps through milk steaming practice (theme 4) and checks the pitcher's state flags: fill with
 * milk, open and close the lever twice, wipe the nozzle twice, then steam at the nozzle for 10 s
 * and switch off. FillPitcher, StartSteaming and Lever are internal so MugDrinkTests can reuse
 * them. PitcherStateRules checks the order rules: a carton that isn't held doesn't pour, an empty
 * pitcher doesn't steam, wipes count only once milk is in, and a pitcher pulled away before
 * foaming fails.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Barista;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class SteamingTests : GameTest
    {
        static Pitcher Pitcher { get { return Part("SteamPitcher").GetComponent<Pitcher>(); } }


        internal static void FillPitcher()
        {
            GameObject milk = Part("MilkBox");
            Grab(milk);
            // The held carton is tilted over the pitcher's liquid trigger for 3 s, then set
            // upright and released.
            Tilt(milk, Part("SteamPitcher/Liquid/Pitcher_Liquid_Renew_Trigger"));
            Host.Run(3f);
            Upright(milk);
            Release(milk);
        }

        /// <summary>
        /// Each touch switches the lever; 0.6 s lets it settle before the next step.
        /// </summary>
        internal static void Lever() { Touch(Part("SteamLever")); Host.Run(0.6f); }

        // 노즐을 올리고 피처 끝을 노즐에 대고 레버를 켠다
        internal static void StartSteaming()
        {
            // The nozzle is touched first, then the held pitcher is moved to it, before the lever
            // goes on.
            Touch(Part("SteamNozzle"));
            Grab(Part("SteamPitcher"));
            MoveTo(Part("SteamPitcher"), Part("SteamNozzle"));
            Lever();
        }

        // 스펀지로 노즐을 한 번 훑는다
        static void WipeOnce()
        {
            GameObject sponge = Part("Sponge");
            Grab(sponge);
            MoveTo(sponge, Part("SteamNozzle/NozzleColl_Trigger"));
            // Lifting the sponge one unit and stepping a frame makes each wipe one entry into and
            // one exit from the nozzle trigger.
            sponge.transform.position += Vector3.up;
            Host.Step();
            Release(sponge);
        }

        static AudioClip FailToSteam { get { return ((AudioClip[])MenuScene.Sound.Get("lstAudioSF"))[(int)SoundEffect.Fail_to_steam]; } }

        [Fact]
        public void MilkSteaming()
        {
            GameMgr mgr = Barista.StartPractice(4);
            Assert.IsType<Steaming>(mgr.nCurThema);
            Assert.True(Part("MilkBox").GetComponent<Milk_Renew>().GetEvent());

            FillPitcher();
            Pitcher pitcher = Pitcher;
            Assert.True(pitcher.GetCheckState(PitcherState.CompleteFilledMilk));

            // Two on-off pairs of the lever give Test_CheckLever.
            for (int i = 0; i < 2; i++) { Lever(); Lever(); }
            Assert.True(pitcher.GetCheckState(PitcherState.Test_CheckLever));

            // Two wipes after filling must mark both the pitcher and the nozzle clean.
            WipeOnce(); WipeOnce();
            Assert.True(pitcher.GetCheckState(PitcherState.Test_LevelClean));
            Assert.True(Part("SteamNozzle").GetComponent<SteamNozzle>().GetCheckState(SteamNozzleState.NozzleClean));
            Assert.True(Part("EspressoMachine/Espresso_pipeL").GetComponent<ThrowObject_Renew>().GetEvent());

            StartSteaming();
            Assert.True(pitcher.GetCheckState(PitcherState.Steaming));
            // Ten seconds at the nozzle give NozzleDensity; switching off then completes steaming
            // with a score of 100 and no fail sound.
            Host.Run(10f);
            Assert.True(pitcher.GetCheckState(PitcherState.NozzleDensity));

            Lever();
            Assert.True(pitcher.GetCheckState(PitcherState.CompleteSteaming));
            Assert.True(ResultShown);
            Assert.Equal(100, mgr.nGameScore);
            Assert.DoesNotContain(FailToSteam, Host.OneShots);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void PitcherStateRules()
        {
            Barista.StartPractice(4);
            Pitcher pitcher = Pitcher;
            GameObject milk = Part("MilkBox"), liquid = Part("SteamPitcher/Liquid");

            // 채우기: 손에 들지 않은 우유팩은 기울어져 있어도 따르지 않는다
            Tilt(milk, Part("SteamPitcher/Liquid/Pitcher_Liquid_Renew_Trigger"));
            Host.Run(1f);
            Upright(milk);
            // With the carton not held, the liquid's local z is expected to stay 0.
            Assert.Equal(0f, liquid.transform.localPosition.z);

            // 퍼지: 레버를 켰다 꺼야 한 번; 빈 피처는 노즐에 대고 켜도 스팀이 되지 않는다
            StartSteaming();
            // Switching on alone is no purge, and 1 s on with an empty pitcher doesn't start
            // steaming; switching off completes one purge.
            Assert.False(pitcher.GetCheckState(PitcherState.Test_CheckLever));
            Host.Run(1f);
            Assert.False(pitcher.GetCheckState(PitcherState.Steaming));
            Lever();
            Assert.True(pitcher.GetCheckState(PitcherState.Test_CheckLever));

            // 청소: 빈 피처일 때의 닦기는 세지 않고, 우유를 채운 뒤 두 번 닦아야 깨끗하다
            WipeOnce(); WipeOnce();
            Assert.False(pitcher.GetCheckState(PitcherState.Test_LevelClean));
            // Moves the pitcher one unit back, off the nozzle, before filling it.
            Part("SteamPitcher").transform.position += Vector3.back;
            FillPitcher();
            // After filling, one wipe is not enough and the second sets Test_LevelClean.
            WipeOnce();
            Assert.False(pitcher.GetCheckState(PitcherState.Test_LevelClean));
            WipeOnce();
            Assert.True(pitcher.GetCheckState(PitcherState.Test_LevelClean));

            // 스팀: 거품이 나기 전에 피처를 떼면 실패 소리, 그 뒤 레버를 꺼도 끝나지 않는다
            MoveTo(Part("SteamPitcher"), Part("SteamNozzle"));
            Lever();
            Assert.True(pitcher.GetCheckState(PitcherState.Steaming));
            Assert.DoesNotContain(FailToSteam, Host.OneShots);
            // Pulling the pitcher back while steaming plays Fail_to_steam after one Step; turning
            // the lever off afterwards sets neither NozzleDensity nor CompleteSteaming, and no
            // result appears.
            Part("SteamPitcher").transform.position += Vector3.back;
            Host.Step();
            Assert.Contains(FailToSteam, Host.OneShots);
            Lever();
            Assert.False(pitcher.GetCheckState(PitcherState.NozzleDensity));
            Assert.False(pitcher.GetCheckState(PitcherState.CompleteSteaming));
            Assert.False(ResultShown);
            Assert.Empty(Host.Exceptions);
        }
    }
}
