/*
 * Checks the iced americano practice theme. Ice is scooped into the cup, the cup is filled at the
 * cold-water tap, and an espresso shot is tipped in. The hint Effect must move on at each step,
 * and the result must appear once all three are done. The second run pours espresso first: with
 * ice the round still finishes once water is added, but without ice no result appears and the hint
 * stays on the dispenser.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Barista;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class IcedAmericanoTests : GameTest
    {

        static bool Hinted(AmericanoIce_Info info)
        {
            // The hint is read from the current theme's hint object for the given step: its Effect
            // child must be active.
            return GameMgr.GetInstance().nCurThema.GetHintObject(info).transform.Find("Effect").gameObject.activeSelf;
        }

        // 국자·컵을 대상 위로 옮겨 기울이고 기다린다
        static void Tip(GameObject obj, GameObject over)
        {
            MoveTo(obj, over);
            // Tilting 90 degrees about x for 1.5 seconds pours out the contents. The object is
            // then set upright so later moves do not keep pouring.
            obj.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            Host.Run(1.5f);
            obj.transform.rotation = Quaternion.identity;
        }

        // 든 컵을 냉수 꼭지 아래 놓고, 손잡이를 당겨 물을 받고 놓는다 (물 켜기·끄기는 손잡이 애니메이션 이벤트)
        static void UnderTap(GameObject cup)
        {
            MoveTo(cup, Part("WaterCup_Trigger_Ice"));
            Release(cup);
            GameObject tap = Part("WaterHandle_Ice");
            Grab(tap);
            // WaterOn and WaterOff are the handle animation's event handlers, called here
            // directly. The 6 seconds between them fills the cup.
            tap.GetComponent<WaterHandle_Renew>().WaterOn();
            Host.Run(6f);
            Release(tap);
            tap.GetComponent<WaterHandle_Renew>().WaterOff();
        }


        static GameMgr Start()
        {
            GameMgr mgr = MenuScene.Load();
            RoomPrefab.Register();
            // Recipe 3 is picked through the menu UI callback, and 12 seconds allows the room to
            // load.
            MenuScene.Ui.OnSelectSilsipRecipe(3);
            Host.Run(12f);
            return mgr;
        }

        [Fact]
        public void IcedAmericano()
        {
            GameMgr mgr = Start();
            Assert.IsType<Americano_Ice>(mgr.nCurThema);
            Barista.MakeShots();
            Assert.True(Hinted(AmericanoIce_Info.IceSpoon));

            GameObject scoop = Part("IceSpoon"), cup = Part("IceCup");
            IceCup ice = cup.GetComponent<IceCup>();
            Grab(scoop);
            Assert.True(Hinted(AmericanoIce_Info.IceMachine));
            Tip(scoop, cup);                                // 빈 국자를 기울이면 얼음이 없다
            // Tipping a scoop that never touched the ice machine leaves the cup in Idle.
            Assert.Equal(IceCupState.Idle, ice.icecupState);

            MoveTo(scoop, Part("IceMachine/IceMachine_Trigger"));
            Assert.True(Hinted(AmericanoIce_Info.Cup_Ice));
            Tip(scoop, cup);
            Release(scoop);
            Assert.Equal(IceCupState.FillIce_Cup, ice.icecupState);

            Grab(cup);
            Assert.True(Hinted(AmericanoIce_Info.DispenserIceTrg));
            UnderTap(cup);
            // The tap adds InMachine and FillWater alongside the earlier ice flag.
            Assert.Equal(IceCupState.FillIce_Cup | IceCupState.InMachine | IceCupState.FillWater, ice.icecupState);
            Assert.True(Hinted(AmericanoIce_Info.DispenserIce));

            GameObject shot = Part("EspresoCup_Left");
            Grab(shot);
            Assert.True(Hinted(AmericanoIce_Info.Fill_Ice_Cup));
            Tip(shot, cup);
            Assert.True(ice.GetCheckState(IceCupState.FillEspreso));
            // The espresso is the last missing part, so the result appears at once.
            Assert.True(ResultShown);
            Assert.Empty(Host.Exceptions);
        }

        // 에스프레소를 먼저 부은 컵 (얼음은 있거나 없거나)
        static IceCup EspressoFirst(bool withIce)
        {
            Barista.MakeShots();
            GameObject scoop = Part("IceSpoon"), cup = Part("IceCup"), shot = Part("EspresoCup_Left");
            if (withIce) { Grab(scoop); MoveTo(scoop, Part("IceMachine/IceMachine_Trigger")); Tip(scoop, cup); Release(scoop); }
            Grab(shot);
            Tip(shot, cup);
            IceCup ice = cup.GetComponent<IceCup>();
            Assert.True(ice.GetCheckState(IceCupState.FillEspreso));
            // The cup has espresso but no water yet, since EspressoFirst never goes under the tap.
            Assert.False(ice.GetWater());
            return ice;
        }

        // 에스프레소를 물보다 먼저 부어도 물을 받으면 끝난다; 얼음 없이는 끝나지 않고 꼭지를 다시 가리킨다
        [Fact]
        public void IceCupOrder()
        {
            Start();
            IceCup ice = EspressoFirst(true);
            Assert.False(ResultShown);
            Grab(ice.gameObject);
            UnderTap(ice.gameObject);
            Assert.True(ice.GetCheckState(IceCupState.FillEspreso | IceCupState.FillWater));
            Assert.True(ResultShown);

            // Three seconds after the result the menu is back, and recipe 3 can be chosen again
            // for the no-ice run.
            Host.Run(3f);                                   // 결과 뒤 메뉴에서 다시 고른다
            MenuScene.Ui.OnSelectSilsipRecipe(3);
            Host.Run(12f);
            ice = EspressoFirst(false);
            Grab(ice.gameObject);
            UnderTap(ice.gameObject);
            Assert.True(ice.GetCheckState(IceCupState.FillEspreso | IceCupState.FillWater));
            // Without ice the round does not finish. The hint points back to the dispenser, and
            // the room stays loaded.
            Assert.True(Hinted(AmericanoIce_Info.DispenserIce));
            Host.Run(3f);
            Assert.NotNull(GameObject.Find("Room"));       // 결과가 없으니 방이 그대로다
            Assert.Empty(Host.Exceptions);
        }
    }
}
