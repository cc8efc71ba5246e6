using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Inspector;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    /// <summary>
    /// Plays one whole timed cafe round through the menu, from the ready countdown to the ranking
    /// screen and a replay.
    /// </summary>
    public class CafeGameTests : GameTest
    {
        // 뒤의 손님에게 내는 잔: 방에 아직 없는 스테이션의 음료 대신, 주문 번호만 가진 잔
        static GameObject Drink(int orderNum)
        {
            GameObject cup = Obj("Cup");
            cup.tag = "Drink";
            cup.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
            cup.AddComponent<Rigidbody>();
            cup.AddComponent<ThrowObject_Renew>().nOrderNum = orderNum;
            return cup;
        }

        /// <summary>
        /// Orders that already have a cup. A guest who is still waiting through several Serve calls
        /// gets no second drink.
        /// </summary>
        readonly HashSet<OrderIcon> served = new HashSet<OrderIcon>();

        // 아직 내지 않은 주문마다 음료를 쟁반에 올리고 벨을 누른다
        void Serve(Game_Player player)
        {
            GameObject tray = GameObject.Find("Room/Tray");
            // Loops over a copy, so a change to lstOrder during the loop cannot break the
            // enumeration.
            foreach (OrderIcon order in player.lstOrder.ToArray())
                if (served.Add(order)) MoveTo(Drink(order.OrderNum), tray);
            // Ringing with an empty tray costs a life (checked further down), so the bell is only
            // touched when the tray holds something.
            if (GameMgr.GetInstance().in_tray_object.Count > 0) Touch("GameManager/Bell");
        }

        [Fact]
        public void CafeGameWithGuests()
        {
            GameMgr mgr = MenuScene.Load();
            FreeRoomPrefab.Register();
            Game_Player player = mgr.GetPlayer();
            AudioSource bgm = (AudioSource)MenuScene.Sound.Get("audioSourceBGM");
            Click("UI_TouchEvent/UI/Menu/BtnThema");
            Click("UI_TouchEvent/UI/ThemaSelect/BtnThema0");
            Host.Run(3f);
            // The thema button leaves gamemode at 4 for this round.
            Assert.Equal(4, VRConfig.gamemode);
            GameObject room = GameObject.Find("Room");
            Assert.False(room.transform.Find("Woman_Set").gameObject.activeSelf);

            // 준비: 카운트다운 클립의 이벤트가 소리를 내고, 마지막에 게임을 시작한다
            Ready ready = GameObject.Find("GameManager").transform.Find("StudyUI/Ready").GetComponent<Ready>();
            Assert.True(ready.gameObject.activeSelf);
            Host.Run(1f);
            Assert.Empty(player.lstOrder);
            // Every countdown state is played in enum order, as the clip's events would, and the
            // last one starts the game.
            foreach (Ready.ReadyStates s in Enum.GetValues(typeof(Ready.ReadyStates))) ready.PlaySound(s);
            ready.ChangeVolume(0.25f);
            Assert.True(VRConfig.isPlay);
            Assert.False(ready.gameObject.activeSelf);
            Assert.Equal(0.25f, bgm.volume);
            // Five minutes, which is 300 seconds. The serving loop below allows up to 300
            // one-second runs.
            Assert.Equal("05:00", player.txtTimer.text);

            // 방의 에스프레소 스테이션에서 바리스타의 순서대로 두 잔을 뽑는다: 게임의 잔은 다 차면 주문 번호 0(에스프레소)
            Barista.MakeShots();
            GameObject cup = Barista.Part("EspresoCup_Left");
            Assert.True(cup.GetComponent<EspresoCupFree_Renew>().GetCheckState(EspressoState.GetCoffee));
            Assert.Equal(0, cup.GetComponent<EspresoCupFree_Renew>().nOrderNum);

            // 첫 손님이 들어와 에스프레소를 주문하고 (처음 1분의 주문표는 에스프레소뿐) 의자 0에 앉는다
            Until(() => player.lstOrder.Count == 1, 20f);
            Guest first = mgr.nChairGuestIdx[0];
            OrderIcon order = player.lstOrder[0];
            Assert.Equal(PlayerStatus.Order, first.State);
            Assert.Equal(FreeRoomPrefab.Chairs[0], first.transform.position);
            Assert.Equal(room.transform.Find("Guest"), first.transform.parent);
            Assert.Equal(0, order.ChairNum);
            Assert.Equal(0, first.FoodNum);
            Assert.Equal(first.FoodNum, order.OrderNum);
            Assert.True(first.gst.gameObject.activeSelf);

            // 쟁반에 올렸다가 벨 전에 들어 올린 잔은 쟁반에 없다: 벨을 울려도 아무것도 나가지 않고 목숨 하나를 잃는다
            ExamSteps.ToTray("EspresoCup_Left");
            // Lifting the cup off the tray must also take it out of in_tray_object, or the
            // empty-tray bell below would serve it.
            Assert.Single(mgr.in_tray_object);
            Barista.PickAway(cup);
            Assert.Empty(mgr.in_tray_object);
            Touch("GameManager/Bell");
            Host.Run(1.5f);
            Assert.Equal(PlayerStatus.Order, first.State);
            // Losing a life takes it from 5 to 4.
            Assert.Equal(4, player.CurrentLife);

            // 다시 올리고 벨: 손님이 그 에스프레소를 먹고, 주문은 한 번만 지워진다
            ExamSteps.ToTray("EspresoCup_Left");
            Touch("GameManager/Bell");
            Until(() => first.State == PlayerStatus.Eat, 3f);
            Assert.Equal(first.transform.Find("Drink/Coffee0"), cup.transform.parent);
            Assert.Empty(player.lstOrder);
            // The served order must be gone from both lists. A second removal would leave an icon
            // queued here.
            Assert.Empty(player.lstRemoveOrderIcon);
            Assert.Empty(mgr.in_tray_object);

            // 다 먹으면 기뻐하며 돈을 낸다: 코인 애니메이션의 이벤트
            Until(() => player.animCoin.GetInteger("EarnCoin") == 5, 10f);
            CoinReceiver receiver = player.animCoin.GetComponent<CoinReceiver>();
            receiver.PlayEarnCoinSound();
            receiver.EarnCoin();
            int coins = mgr.nEarnCoin;
            Assert.True(coins > 0);
            Assert.Equal(coins.ToString(), GameObject.Find("GameManager/Score").GetComponent<TextMeshPro>().text);
            // A destroyed object compares as false, so this waits for the guest to leave.
            Until(() => !first, 15f);

            // 의자 1의 손님은 기다리게 둔다: 참을성이 다하면 화내고 목숨 하나를 잃고 나간다
            Until(() => player.lstOrder.Count == 1, 30f);
            Guest angry = mgr.nChairGuestIdx[1];
            Assert.Equal(1, player.lstOrder[0].ChairNum);
            Until(() => player.lstOrder.Count == 3, 60f);
            // Orders keep arrival order, not chair order. Chair 0 refilled last.
            Assert.Equal(new[] { 1, 2, 0 }, player.lstOrder.Select(o => o.ChairNum));
            Assert.All(mgr.nChairGuestIdx, g => Assert.Equal(PlayerStatus.Order, g.State));
            // The guest in chair 1 is never served, so this waits up to 100 seconds for their
            // patience to run out.
            Until(() => angry.State != PlayerStatus.Order, 100f);
            Assert.Equal(3, player.CurrentLife);
            // With 3 lives left, the fourth icon (index 3) is hidden.
            Assert.False(((UnityEngine.UI.Image[])player.Get("objLife"))[3].gameObject.activeSelf);
            Assert.Equal(6, angry.GetComponent<Animator>().GetInteger("State"));
            // One frame for the angry guest's order to be removed.
            Host.Step();
            Assert.DoesNotContain(player.lstOrder, o => o.ChairNum == 1);
            Assert.Empty(player.lstRemoveOrderIcon);
            Until(() => !angry, 15f);

            // 그 뒤의 손님은 모두 대접한다 (끝나기 20초 전까지); 시간이 다 되면 게임이 끝난다
            GameObject screen = MenuScene.Ui.transform.Find("Ranking/Screen").gameObject;
            // At most 300 one-second runs, the full round. The loop stops as soon as the ranking
            // screen shows.
            for (int s = 0; s < 300 && !screen.activeSelf; s++)
            {
                // Stops serving in the last 20 seconds, so no cup is still on its way when the
                // round ends.
                if (player.CurrentLimitTimer > 20f) Serve(player);
                // Sampled before each run, so after the loop this holds the coins from before the
                // final second.
                coins = mgr.nEarnCoin;
                Host.Run(1f);
            }
            Assert.True(screen.activeSelf);
            Assert.True(coins > 25);
            Assert.Equal(3, player.CurrentLife);
            // The end of the round adds 20 per life left. With 3 lives and coins 30, the total is
            // 90.
            Assert.Equal(coins + 3 * 20, mgr.nEarnCoin);
            Assert.Equal(mgr.nEarnCoin.ToString(), MenuScene.Ui.transform.Find("Ranking/Screen/MyRank/Text2").GetComponent<TextMeshPro>().text);
            Assert.Empty(player.lstOrder);
            Assert.False(VRConfig.isPlay);

            // 다시 하기: 방을 새로 만들고 준비부터 다시 시작한다
            MenuScene.Ui.transform.Find("Ranking").GetComponent<RankingManager>().PlayRegame();
            Host.Run(3f);
            Assert.False(screen.activeSelf);
            // The old room is destroyed and a new one is built under the same name.
            Assert.False(room);
            Assert.NotNull(GameObject.Find("Room"));
            Assert.True(ready.gameObject.activeSelf);
            Assert.Equal("05:00", player.txtTimer.text);
            Assert.Empty(Host.Exceptions);
        }
    }
}
