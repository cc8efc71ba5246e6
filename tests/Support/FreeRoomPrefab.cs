// The café-game room "Thema/Free_Room" and the guest prefab "Guest/<Thema>/Cat" as their assets would hold them: ObjectManager, the espresso station (the practice room's, with the game's espresso cups), the guest parent, the alba, the tray, the triggers the guests walk through.
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static class FreeRoomPrefab
    {
        // 손님은 입구에서 의자로 곧게 걷는다: 멈춤, 주문, 회전 선을 지나 의자에 앉고, 나갈 때 출구(Finish)로 간다
        public static readonly Vector3 Door = new Vector3(0f, 0f, -10f), Exit = new Vector3(0f, 0f, -13f), Tray = new Vector3(6f, 1f, -6f);
        public static readonly Vector3[] Chairs = { new Vector3(-2f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(2f, 0f, 0f) };

        public static void Register()
        {
            Host.Build(() =>
            {
                Host.AddResource("Thema/Free_Room", Room());
                GameObject cat = Guest();
                foreach (string thema in System.Enum.GetNames(typeof(Thema))) Host.AddResource("Guest/" + thema + "/Cat", cat);
            });
        }

        static GameObject Room()
        {
            GameObject root = Obj("Free_Room");
            ObjectManager om = root.AddComponent<ObjectManager>();
            om.Set("renderDeco", new Renderer[0]).Set("texDeco", new Texture[0]).Set("txtLearning", new TextMeshPro[0]);
            om.tranGuest = Obj("Guest", root.transform).transform;
            om.Set("anim", Add<Animator>("Alba", root.transform));
            Obj("Woman_Set", root.transform);
            RoomPrefab.EspressoStation(root.transform);
            Trigger("Tray", root, Tray, new Vector3(0.6f, 0.2f, 0.4f)).AddComponent<Tray_Free>();

            float z = -7.5f;
            foreach (string line in new[] { "Stop", "Order", "TurnUp", "TurnLeft", "TurnDown" })
            {
                Trigger(line, root, new Vector3(0f, 0.5f, z), new Vector3(10f, 1f, 0.2f));
                z += 1.5f;
            }
            foreach (Vector3 chair in Chairs) Trigger("Chair", root, chair + Vector3.up * 0.5f, new Vector3(0.6f, 1f, 0.6f));
            Trigger("Finish", root, Exit + Vector3.up * 0.5f, new Vector3(1f, 1f, 0.2f));
            return root;
        }

        static GameObject Trigger(string name, GameObject room, Vector3 pos, Vector3 size)
        {
            BoxCollider c = Add<BoxCollider>(name, room.transform);
            c.transform.position = pos;
            c.size = size;
            c.isTrigger = true;
            return c.gameObject;
        }

        static GameObject Guest()
        {
            GameObject g = Obj("Cat");
            g.transform.position = Door;
            Guest guest = g.AddComponent<Guest>();
            guest.nv = g.AddComponent<NavMeshAgent>();
            guest.nv.speed = 2f;
            guest.vecGoal = new[] { Chairs[0], Chairs[1], Chairs[2], Door, Door, Door, Exit };
            guest.Set("anim", g.AddComponent<Animator>());

            BoxCollider body = Add<BoxCollider>("GuestBodyCollider", g.transform);
            body.center = new Vector3(0f, 0.8f, 0f);
            body.size = new Vector3(0.4f, 1.6f, 0.4f);
            body.gameObject.AddComponent<GuestBodyCollider>();

            GuestDrink drink = Add<GuestDrink>("Drink", g.transform);
            drink.tranCoffee = new Transform[6];
            for (int i = 0; i < 6; i++) drink.tranCoffee[i] = Obj("Coffee" + i, drink.transform).transform;

            GameObject bubble = Obj("Bubble", g.transform, false);
            guest.Set("drink", drink).Set("objBubble", bubble).Set("imgRecipe", Add<Image>("Recipe", bubble.transform)).Set("matRecipe", Mat("Recipe"));
            guest.Set("objCoinEffect", Obj("CoinEffect", g.transform, false)).Set("objDetectChar", Obj("DetectCharacter", g.transform));

            GuestTimer gst = Add<GuestTimer>("Timer", g.transform, false);
            Image fill = Add<Image>("Fill", gst.transform);
            fill.material = Mat("Fill");
            gst.Set("text", Add<TextMeshProUGUI>("Text", gst.transform)).Set("imgFill", fill);
            guest.gst = gst;
            return g;
        }
    }
}
