/*
 * Checks the POS in the practice room. The first test follows a scripted customer order in theme
 * 10 with a fixed random seed; the second places orders directly and checks order lines, totals
 * and language formatting. Lines reads each row under Room/Pos/Content as order number, menu name,
 * count and price joined by spaces, which the tests compare with expected rows. Dispose sets
 * nLanguage back to 0 because the second test switches to English.
 */
using System;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class PosOrderTests : GameTest
    {
        public override void Dispose() { VRConfig.nLanguage = 0; base.Dispose(); }

        static string Text(string path) { return GameObject.Find(path).GetComponent<TextMeshPro>().text; }
        /// <summary>
        /// A button counts as highlighted when its Effect child is active.
        /// </summary>
        static bool Highlighted(string btn) { return GameObject.Find("Room/Pos/" + btn).transform.Find("Effect").gameObject.activeSelf; }

        // 주문 줄들: 순번, 메뉴, 수량, 가격
        static string[] Lines()
        {
            Transform content = GameObject.Find("Room/Pos/Content").transform;
            var rows = new string[content.childCount];
            for (int i = 0; i < rows.Length; i++)
            {
                Transform r = content.GetChild(i);
                // Each row becomes one string, e.g. "2 Iced Americano 2 9".
                rows[i] = string.Join(" ", Array.ConvertAll(new[] { "txtOrder", "txtRecipeName", "txtCount", "txtPrice" }, n => r.Find(n).GetComponent<TextMeshPro>().text));
            }
            return rows;
        }

        [Fact]
        public void PosOrderAndPayment()
        {
            GameMgr mgr = MenuScene.Load();
            RoomPrefab.Register();
            Click("UI_TouchEvent/UI/Menu/BtnSolo");
            Click("UI_TouchEvent/UI/Solo/BtnSilsip10");
            // Waits up to 10 s for the room and then five more frames before seeding.
            Until(() => GameObject.Find("Room") != null, 10f);
            Host.Frames(5);
            UnityEngine.Random.InitState(1);   // 방이 뜬 뒤, 손님을 고르기 전

            // 손님이 와서 주문한다 (여자 손님: 카푸치노와 카라멜 마끼아또, 카드)
            Until(() => GameObject.Find("Room/Pos/Girl") && GameObject.Find("Room/Pos/Girl").GetComponent<Animator>().GetBool("bOrder"), 15f);
            Assert.Null(GameObject.Find("Room/Pos/Man"));
            Assert.False(Highlighted("Menu/BtnCap"));
            // The menu buttons light up only after the order animation ends.
            Until(() => Highlighted("Menu/BtnCap"), 5f);
            Assert.True(Highlighted("Menu/BtnCar"));
            Assert.False(Highlighted("Menu/BtnAmeIce"));
            Assert.False(GameObject.Find("Room/Pos/Girl").GetComponent<Animator>().GetBool("bOrder"));
            Assert.Equal("합계", Text("Room/Pos/Label4"));

            // 실수: 주문에 없는 메뉴
            Touch("Room/Pos/Menu/BtnAmeIce");
            Assert.Equal(1, mgr.nResult_Failed);
            Assert.Empty(Lines());

            Touch("Room/Pos/Menu/BtnCap");
            Touch("Room/Pos/Menu/BtnCar");
            // 5,000 + 6,000 = 11,000 over 2 items; afterwards only the card button stays lit.
            Assert.Equal(new[] { "1 카푸치노 1 5,000", "2 카라멜마끼아또 1 6,000" }, Lines());
            Assert.Equal("2", Text("Room/Pos/SumCount"));
            Assert.Equal("11,000", Text("Room/Pos/SumPrice"));
            Assert.False(Highlighted("Menu/BtnCap"));
            Assert.True(Highlighted("Btn_Card"));
            Assert.False(Highlighted("Btn_Money"));

            // Card payment opens the popup and grades five stars; 1.5 s later the room is gone.
            Touch("Room/Pos/Btn_Card");
            Assert.True(GameObject.Find("Room/Pos/Popup"));
            Assert.Equal("Star5", Stars());
            Host.Run(1.5f);
            Assert.Null(GameObject.Find("Room"));
            Assert.Empty(Host.Exceptions);
        }

        // 주문 줄과 합계: 같은 메뉴는 수량과 가격이 늘고, 원(한국어)과 달러(영어)로, 결제하면 줄이 지워진다
        [Fact]
        public void OrderLinesCountPriceLanguage()
        {
            GameMgr mgr = MenuScene.Load();
            RoomPrefab.Register();
            // Sets the theme and mode directly instead of going through the menu; SpawnCook then
            // builds the room.
            mgr.nCurThemaNo = 10;
            VRConfig.gamemode = 2;
            var expected = new[] {
                new[] { "순번", "1 에스프레소 1 2,500", "2 아이스아메리카노 2 9,000", "3", "11,500" },
                new[] { "Order", "1 Esspresso 1 2.5", "2 Iced Americano 2 9", "3", "11.5" } };
            for (int lang = 0; lang < 2; lang++)
            {
                VRConfig.nLanguage = lang;
                mgr.SpawnCook();
                Host.Step();
                PosManager pos = GameObject.Find("Room/Pos").GetComponent<PosManager>();
                // Coffee 0 once and coffee 2 twice: the repeat merges into one line with count 2,
                // so 2 x 4,500 = 9,000 won, and the total is 2,500 + 9,000 = 11,500 won, or 2.5 +
                // 9 = 11.5 dollars in English.
                foreach (int coffee in new[] { 0, 2, 2 }) pos.Order(coffee);
                Assert.Equal(expected[lang][0], Text("Room/Pos/Label0"));
                Assert.Equal(new[] { expected[lang][1], expected[lang][2] }, Lines());
                Assert.Equal(expected[lang][3], Text("Room/Pos/SumCount"));
                Assert.Equal(expected[lang][4], Text("Room/Pos/SumPrice"));

                // Payment must clear the lines, reset both totals to "0" and leave no popup within
                // 2 s.
                pos.Payment();
                Host.Run(2f);
                Assert.Empty(Lines());
                Assert.Equal("0", Text("Room/Pos/SumCount"));
                Assert.Equal("0", Text("Room/Pos/SumPrice"));
                Assert.False(GameObject.Find("Room/Pos/Popup"));
                // Destroys the room so the next language pass spawns a fresh one.
                UnityEngine.Object.Destroy(GameObject.Find("Room"));
                Host.Step();
            }
            Assert.Empty(Host.Exceptions);
        }
    }
}
