// The practice room's POS station (x 70–79): PosManager with its labels, the order-line prefab (OrderInfo), the two customers, the menu and payment buttons.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using StandIn;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        // 메뉴 버튼과 OrderInfo의 커피 번호 (0 에스프레소, 1 아메리카노, 2 아이스 아메리카노, 3 카푸치노, 4 카라멜 마끼아또, 5 카페모카)
        static readonly (ObjectInfo btn, int coffee)[] posMenu = { (ObjectInfo.BtnCap, 3), (ObjectInfo.BtnCar, 4), (ObjectInfo.BtnAmeIce, 2), (ObjectInfo.BtnCafe, 1) };

        /// <summary>
        /// Pos builds the till at (75, 1, 0). Every label, customer, popup and button is a child of
        /// it, except the order-line prefab, which is registered as a resource.
        /// </summary>
        static partial void Pos()
        {
            PosManager pos = Add<PosManager>("Pos", root);
            pos.transform.localPosition = new Vector3(75f, 1f, 0f);

            // 주문 한 줄 프리팹 (에셋)
            OrderInfo line = Add<OrderInfo>("OrderInfo");
            // Each text object is named after the OrderInfo field it fills.
            foreach (string f in new[] { "txtOrder", "txtRecipeName", "txtCount", "txtPrice" }) line.Set(f, Add<TextMeshPro>(f, line.transform));
            // matBG holds two materials in the order Even, then Odd.
            line.Set("image", Add<Image>("BG", line.transform)).Set("matBG", new[] { Mat("Even"), Mat("Odd") });
            // The same object is registered under "Pos/OrderInfo" and also given to PosManager as
            // pfbOrder below.
            Host.AddResource("Pos/OrderInfo", line.gameObject);

            var labels = new TextMeshPro[7];
            // Seven labels, Label0 to Label6, make up textGlobal.
            for (int i = 0; i < labels.Length; i++) labels[i] = Add<TextMeshPro>("Label" + i, pos.transform);
            GameObject popup = Obj("Popup", pos.transform, false);
            Image img = Add<Image>("Image", popup.transform);
            img.material = Mat("Popup");
            // The popup starts inactive, and its image material starts with alpha 0.
            img.material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
            pos.Set("pfbOrder", line.gameObject).Set("contentParent", Obj("Content", pos.transform).transform).Set("textGlobal", labels);
            pos.Set("txtSumCount", Add<TextMeshPro>("SumCount", pos.transform)).Set("txtSumPrice", Add<TextMeshPro>("SumPrice", pos.transform));
            // Both customers are inactive Animator objects held by their GameObjects.
            pos.Set("objMan", Add<Animator>("Man", pos.transform, false).gameObject).Set("objGirl", Add<Animator>("Girl", pos.transform, false).gameObject);
            pos.Set("objPopup", popup).Set("imagePopup", img);
            // ObjectManager on the room root gets a reference to this PosManager.
            root.GetComponent<ObjectManager>().Set("posmanager", pos);

            // 메뉴 버튼: Pos/Menu/BtnX (Button_Pos는 부모의 부모에서 PosManager를 찾는다), 결제 버튼: Pos/Btn_X
            Transform menu = Obj("Menu", pos.transform).transform;
            // Each menu button i lands at x 0.2 × i inside Menu, so the four sit at 0, 0.2, 0.4
            // and 0.6.
            for (int i = 0; i < posMenu.Length; i++)
            {
                // The coffee number is copied into a local made fresh on each pass. The lambda
                // captures that value, whereas the shared loop variable i would already be 4 (out
                // of range) when a click runs. Example: BtnCap calls Order(3).
                int coffee = posMenu[i].coffee;
                PosButton<Button_Pos>(posMenu[i].btn, menu, i).onClick.AddListener(() => pos.Order(coffee));
            }
            // The two payment buttons use indices 5 and 6, so they sit at x 1.0 and 1.2 directly
            // under Pos, not under Menu. Both call Payment.
            PosButton<Button_Pos_Payment>(ObjectInfo.Btn_Money, pos.transform, 5).onClick.AddListener(pos.Payment);
            PosButton<Button_Pos_Payment>(ObjectInfo.Btn_Card, pos.transform, 6).onClick.AddListener(pos.Payment);
        }

        /// <summary>
        /// PosButton builds a grabbable Order-theme item, adds a hidden HoverEffect, gives it a
        /// fresh onClick, stores it in arrObj and returns it.
        /// </summary>
        static T PosButton<T>(ObjectInfo info, Transform parent, int i) where T : Button_Pos
        {
            T b = Item<T>(info.ToString(), parent, Themes(ThemaInfo.Order), new Vector3(0.2f * i, 0f, 0f));
            Obj("HoverEffect", b.transform, false);
            // onClick is replaced before the caller adds its listener, so each button starts with
            // exactly one listener.
            b.onClick = new UnityEvent();
            Slot(info, b);
            return b;
        }
    }
}
