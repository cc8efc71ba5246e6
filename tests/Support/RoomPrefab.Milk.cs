// The room's milk station: milk carton, steam pitcher, steam nozzle and lever, sponge, milk trash, cappuccino cups, cinnamon shaker, and the floor their pouring rays look for.
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        /// <summary>
        /// Milk items belong to these four themes. The nozzle and lever also add Learning.
        /// </summary>
        public static readonly ThemaInfo_Bit MilkThemes = Themes(ThemaInfo.Steaming, ThemaInfo.Cappuccino, ThemaInfo.CaramelMacchiato, ThemaInfo.CafeMocha);

        // 흘러나오는 방울 (프리팹 에셋): 트리거가 이름으로 알아본다
        static GameObject Drop(string name)
        {
            // The name serves as the object name, the material name and the end of the resource
            // path. "Spill_Milk", for example, is registered as "Liquid/Spill_Milk".
            GameObject d = Obj(name);
            d.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
            d.AddComponent<Rigidbody>();
            // The sphere collider has radius 0.01, which gives a small collider for each falling
            // drop.
            d.AddComponent<SphereCollider>().radius = 0.01f;
            d.AddComponent<SpillInfo>();
            Host.AddResource("Liquid/" + name, d);
            return d;
        }

        // 기울이면 따르는 물건: 바닥을 찾는 레이캐스터와 따르는 입구(SpillPos, 앞쪽 0.2); 쓰는 테마에서만 보인다
        static T Pourer<T>(T item, string raycast, GameObject drop) where T : ThrowObject_Liquid
        {
            item.Set("spill", drop).Set("transSpillPos", Obj("SpillPos", item.transform).transform);
            // The pour origin is placed 0.2 ahead along the item's local z axis.
            item.transform.Find("SpillPos").localPosition = new Vector3(0f, 0f, 0.2f);
            item.DROP_TEMPLATES_COUNT = 2;
            // showState copies pickState, so the item is shown only in the themes in which it can
            // be picked up.
            item.Set("showState", item.Get("pickState"));
            Obj(raycast, item.transform).AddComponent<RayCast_Cup>();
            return item;
        }

        static partial void Milk()
        {
            GameObject milkDrop = Drop("Spill_Milk"), powder = Drop("Spill_Powder");
            // The milk trash sits below the station at y -3 and is keyed to the milk drop.
            Trigger<TrashMilk_Trigger>("Milk_Trash", root, new Vector3(21f, -3f, 0f), 1f).Set("objGoal", milkDrop);

            #region 우유팩, 스팀 피처
            Milk_Renew milk = Pourer(Item<Milk_Renew>("MilkBox", root, MilkThemes, new Vector3(20f, 1f, 0f)), "MailBox_Raycast", milkDrop);
            Slot(ObjectInfo.MilkBox, milk);
            Hint<Steaming>(Steaming_Info.MilkBox, milk);

            Pitcher pitcher = Pourer(Item<Pitcher>("SteamPitcher", root, MilkThemes, new Vector3(22f, 1f, 0f)), "Pitcher_Raycast", milkDrop);
            Transform p = pitcher.transform;
            // Substring(3) removes the "obj" prefix, so "objSteamEffect" becomes a child named
            // SteamEffect.
            foreach (string f in new[] { "objSteamEffect", "objBubble", "objBaseMilk", "objMilk", "objSteamMilk" }) pitcher.Set(f, Obj(f.Substring(3), p, false));
            // The pitcher must already have a Body child with a Renderer, because GetComponent on
            // a null Find would throw.
            pitcher.Set("objLiquid", Obj("Liquid", p)).Set("arrMat", new[] { Mat("Milk"), Mat("Foam") }).Set("render", p.Find("Body").GetComponent<Renderer>());
            UtilProgress progress = pitcher.gameObject.AddComponent<UtilProgress>();
            GameObject gauge = Obj("Gauge", p);
            progress.Set("imgFill", Add<Image>("Fill", gauge.transform)).Set("imgFill2", Add<Image>("Fill2", gauge.transform));
            progress.Set("txtFill", Add<Text>("Text", gauge.transform)).Set("objParent", gauge);
            // This trigger is keyed to the milk drop and is attached to the Liquid child created
            // just above.
            Trigger<Pitcher_Liquid_Renew_Trigger>("Pitcher_Liquid_Renew_Trigger", p.Find("Liquid"), Vector3.zero, 0.3f).Set("objGoal", milkDrop);
            Slot(ObjectInfo.SteamPitcher, pitcher);
            Slot(ObjectInfo.PitcherEffect, Spot("PitcherEffect", p, Vector3.zero));
            #endregion

            #region 스팀 노즐, 레버, 스펀지
            SteamNozzle nozzle = Item<SteamNozzle>("SteamNozzle", root, MilkThemes | Themes(ThemaInfo.Learning), new Vector3(24f, 1f, 0f));
            Add<MeshRenderer>("Base", nozzle.transform).sharedMaterial = Mat("Nozzle");
            nozzle.gameObject.AddComponent<Animation>();
            nozzle.arrMat = new[] { Mat("NozzleClean") };
            Steam_Lever_Button lever = Item<Steam_Lever_Button>("SteamLever", root, MilkThemes | Themes(ThemaInfo.Learning), new Vector3(25f, 1f, 0f));
            Sponge sponge = Item<Sponge>("Sponge", root, MilkThemes, new Vector3(26f, 1f, 0f));
            sponge.gameObject.AddComponent<MeshFilter>();
            // The sponge's meshRender array holds two new meshes.
            sponge.Set("meshRender", new[] { new Mesh(), new Mesh() });

            // The nozzle, lever, pitcher and sponge are wired to each other in both directions, so
            // every one of them must exist before these Set calls.
            nozzle.Set("lever", lever).Set("pitcher", pitcher).Set("objSteam", Obj("Steam", nozzle.transform, false));
            lever.Set("nozzle", nozzle).Set("pitcher", pitcher).Set("sponge", sponge);
            pitcher.Set("nozzle", nozzle).Set("sponge", sponge);
            // The nozzle trigger is keyed to the sponge. The pitcher trigger below is keyed to the
            // nozzle and holds its own NozzleBubble child.
            Trigger<NozzleColl_Trigger>("NozzleColl_Trigger", nozzle.transform, Vector3.zero).Set("pitcher", pitcher).Set("objGoal", sponge.gameObject);
            Trigger<Pitcher_Coll_Trigger>("Pitcher_Coll_Trigger", p, Vector3.zero).Set("nozzle", nozzle).Set("lever", lever)
                .Set("objBubble", Obj("NozzleBubble", p, false)).Set("objGoal", nozzle.gameObject);
            Slot(ObjectInfo.SteamLever, lever);
            // The nozzle takes raw slot 16.
            Slot(16, nozzle);
            Slot(ObjectInfo.Sponge, sponge);
            Slot(ObjectInfo.Pitcher_Trigger_Effect, Spot("Pitcher_Trigger_Effect", nozzle.transform, Vector3.zero));
            #endregion

            #region 카푸치노 컵, 시나몬
            // This expects the espresso station's machine under root, so the espresso station must
            // be built before this part.
            EspressoMachine_Renew machine = root.Find("EspressoMachine").GetComponent<EspressoMachine_Renew>();
            var cups = new ThrowObject_Espreso[2];
            for (int i = 0; i < 2; i++)
            {
                string side = i == 0 ? "Left" : "Right";
                // The left cup is placed at x 27 and the right cup at x 28. Both belong only to
                // the Cappuccino theme.
                CappuchinoCup_Renew cup = Item<CappuchinoCup_Renew>("CappuchinoCup_" + side, root, Themes(ThemaInfo.Cappuccino), new Vector3(27f + i, 1f, 0f));
                cup.tag = "Cup";
                Transform body = Add<MeshRenderer>("body", cup.transform).transform, drink = Obj("Liquid_Coffee", body).transform;
                Obj("coffee", drink, false);
                Trigger<CappuCup_Renew_Trigger>("CappuCup_Renew_Trigger", drink, Vector3.zero).Set("objGoal", Obj("Spill", cup.transform, false));
                GameObject milkTop = Obj("Milk", cup.transform, false), cinamon = Obj("Cinamon", cup.transform, false);
                // Milk and cinnamon start at zero scale on every cup.
                milkTop.transform.localScale = cinamon.transform.localScale = Vector3.zero;
                MeshRenderer espreso = Add<MeshRenderer>("Espreso", body);
                espreso.sharedMaterial = Mat("Espreso");
                cup.Set("objMilk", milkTop).Set("objCinamon", cinamon).Set("renderEspreso", espreso).Set("machine", machine);
                Slot(i == 0 ? ObjectInfo.CappuchinoCup_Left : ObjectInfo.CappuchinoCup_Right, cup);
                // Each hint spot sits 0.2 above its cup.
                Hint<Cappuchino>(i == 0 ? Cappuchino_Info.Fill_CappuLeft : Cappuchino_Info.Fill_CappuRight, Spot("Fill_Cappu" + side, cup.transform, Vector3.up * 0.2f));
                cups[i] = cup;
            }
            // A path Find picks one of the same-named CupPlaceL/CupPlaceR spots that Espresso()
            // created.
            Mgr<Cappuchino>().Set("objArrCups", cups).Set("objArrPos", new[] { root.Find("EspressoMachine/CupPlaceL").GetComponent<ThrowObject_Renew>(), root.Find("EspressoMachine/CupPlaceR").GetComponent<ThrowObject_Renew>() });

            // The shaker pours the powder drop through the same Pourer setup as the milk carton
            // and pitcher.
            CinamonPowder shaker = Pourer(Item<CinamonPowder>("Cinnamon_Shaker", root, Themes(ThemaInfo.Cappuccino), new Vector3(29f, 1f, 0f)), "Cinamon_Raycast", powder);
            Slot(ObjectInfo.Cinnamon_Shaker, shaker);
            Hint<Cappuchino>(Cappuchino_Info.SteamPitcher, pitcher);
            Hint<Cappuchino>(Cappuchino_Info.Cinnamon_Shaker, shaker);
            #endregion
        }
    }
}
