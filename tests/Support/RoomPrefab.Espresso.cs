// The room's espresso station: porter filter, grinder with its handle, tamper, espresso machine (group heads, cup places, extraction buttons), espresso cups; the café room (FreeRoomPrefab) holds the same station with the game's espresso cups.
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        /// <summary>
        /// The station's items use this bit set as their theme set, and the filter and the
        /// extraction buttons add Learning to it.
        /// </summary>
        public static readonly ThemaInfo_Bit EspressoThemes = Themes(ThemaInfo.Espresso, ThemaInfo.Americano_Hot, ThemaInfo.Americano_Ice, ThemaInfo.Cappuccino, ThemaInfo.CaramelMacchiato, ThemaInfo.CafeMocha, ThemaInfo.CleanUp);
        // 힌트만 보여주는 자리 (Effect 자식)
        static ThrowObject_Renew Spot(string name, Transform parent, Vector3 pos)
        {
            // A null parent places the spot directly under the current room root.
            GameObject g = Obj(name, parent ?? root);
            g.transform.localPosition = pos;
            Obj("Effect", g.transform, false);
            return g.AddComponent<ThrowObject_Renew>();
        }

        // 기울이면 따르는 컵: 방울, 따르는 입구, 바닥을 찾는 레이캐스터
        static T Liquid<T>(T cup, GameObject drop) where T : ThrowObject_Liquid
        {
            // The SpillPos child becomes the pour origin, and the drop object is what leaves it
            // while the cup is tilted.
            cup.Set("spill", drop).Set("transSpillPos", Obj("SpillPos", cup.transform).transform);
            cup.DROP_TEMPLATES_COUNT = 2;
            cup.tag = "Cup";
            Obj("Raycast", cup.transform).AddComponent<RayCast_Cup>();
            return cup;
        }

        static partial void Espresso()
        {
            // Spot is called inside the loop, so each of the five managers gets its own
            // CupPlaceL/CupPlaceR pair. All five pairs share those names, and all managers share
            // the same two-cup array.
            EspresoCup_Renew[] cups = EspressoStation<EspresoCup_Renew>();
            Transform machine = root.Find("EspressoMachine");
            foreach (Espreso m in new Espreso[] { Mgr<Espreso>(), Mgr<Americano_Hot>(), Mgr<Americano_Ice>(), Mgr<CaramelM>(), Mgr<CafeMocha>() })
                m.Set("objArrCups", cups).Set("objArrPos", new[] { Spot("CupPlaceL", machine, new Vector3(-1.5f, -1f, 0.5f)), Spot("CupPlaceR", machine, new Vector3(-0.5f, -1f, 0.5f)) });
        }

        // 카페 게임 방(Free_Room)의 같은 스테이션: 잔은 게임 모드의 에스프레소 잔(EspresoCupFree_Renew, 음료 태그)
        public static void EspressoStation(Transform room)
        {
            // root and arrObj are static state shared by every RoomPrefab part. This call replaces
            // both, and root must be set before the generic builder, which reads it.
            root = room;
            arrObj = new GameObject[Slots];
            EspressoStation<EspresoCupFree_Renew>();
            // The filled slot array is handed to the room's ObjectManager, so the room needs that
            // component or this line throws.
            room.GetComponent<ObjectManager>().Set("arrObj", arrObj);
        }

        static T[] EspressoStation<T>() where T : EspresoCup_Renew
        {
            // Drop registers this drop as the resource "Liquid/EspresoSpill", and the cups' spill
            // fields point to it.
            GameObject drop = Drop("EspresoSpill");
            Obj("Espreso_Trash", root);
            Trigger<RespawnZone>("Floor", root, new Vector3(4f, -5f, 0f), 1f);
            // The ObjectManager is looked up once here, because the machine, group-head position
            // and grinder are all handed to it below.
            ObjectManager om = root.GetComponent<ObjectManager>();

            #region 에스프레소 머신
            EspressoMachine_Renew machine = Add<EspressoMachine_Renew>("EspressoMachine", root);
            machine.transform.localPosition = new Vector3(5f, 0f, 0f);
            om.Set("machine", machine);
            var cupTriggers = new MachineCup_Trigger[4];
            for (int i = 0; i < 4; i++)
            {
                // The four triggers sit at x -1.5, -0.5, 0.5 and 1.5 below the machine.
                MachineCup_Trigger t = Trigger<MachineCup_Trigger>("CupTrigger" + i, machine.transform, new Vector3(i - 1.5f, -1f, 0f), 0.2f);
                t.arrStrGoalName = new[] { "EspresoCup", "CappuchinoCup" };
                t.coll = t.GetComponent<Collider>();
                t.Set("pos", new[] { Obj("CupPos", t.transform).transform, Obj("CappuPos", t.transform).transform });
                // i / 2 picks the machine side and i % 2 the place on that side. i=0 gives (0,0),
                // 1 gives (0,1), 2 gives (1,0) and 3 gives (1,1).
                t.Set("machineType", (MachineType)(i / 2)).Set("posType", (MachineType)(i % 2));
                cupTriggers[i] = t;
            }
            machine.Set("MachinInCupTrigger", cupTriggers).Set("objTrigger", new GameObject[0]);

            ThrowObject_Renew groupHead = Spot("GroupHead_Left", machine.transform, new Vector3(-1f, 0f, 0f));
            Slot(ObjectInfo.GroupHead_Left, groupHead);
            Slot(ObjectInfo.Espresso_pipeL, Spot("Espresso_pipeL", machine.transform, new Vector3(-1f, -0.5f, 0f)));
            for (int i = 0; i < 2; i++)
            {
                // Button 0 sits at x -1 and button 1 at x 1. Casting i to MachineType gives the
                // same values that the cup triggers use for i / 2.
                ManualEspressoBtn btn = Item<ManualEspressoBtn>(i == 0 ? "ManualEspresso" : "ManualEspresso2", machine.transform, EspressoThemes | Themes(ThemaInfo.Learning), new Vector3(i * 2f - 1f, 1f, 0f));
                btn.Set("mtype", (MachineType)i).Set("machine", machine).Set("objPushEffect", Obj("PushEffect", btn.transform, false));
                Slot(i == 0 ? ObjectInfo.ManualEspresso : ObjectInfo.ManualEspresso2, btn);
            }
            #endregion

            #region 포터필터와 탬퍼
            PorterFilter_Renew filter = Item<PorterFilter_Renew>("PorterFilter", root, EspressoThemes | Themes(ThemaInfo.Learning), new Vector3(1f, 0f, 0f));
            // Coffee, Water and Steam are children of the filter, so they move with it.
            filter.Set("objCoffee", Obj("Coffee", filter.transform, false)).Set("objWater", Obj("Water", filter.transform, false)).Set("objSteam", Obj("Steam", filter.transform, false));
            filter.Set("machine", machine);
            filter.nPerfectGetCoffee = new int[4];
            Animation ani = filter.gameObject.AddComponent<Animation>();
            ani.clips = new[] { new AnimationClip("PorterOut", 0.5f) };
            UtilProgress progress = filter.gameObject.AddComponent<UtilProgress>();
            GameObject gauge = Obj("Gauge", filter.transform);
            progress.Set("imgFill", Add<Image>("Fill", gauge.transform)).Set("imgFill2", Add<Image>("Fill2", gauge.transform));
            progress.Set("txtFill", Add<Text>("Text", gauge.transform)).Set("objParent", gauge);
            Slot(ObjectInfo.PorterFilter, filter);

            Temper_Renew temper = Item<Temper_Renew>("Temper", root, EspressoThemes, new Vector3(2f, 0f, 0f));
            Slot(ObjectInfo.Temper, temper);
            // The tamping trigger is a child of the filter, so it follows the filter wherever it
            // is carried.
            Temper_Trigger tamp = Trigger<Temper_Trigger>("TemperTrigger", filter.transform, new Vector3(0f, 0.3f, 0f));
            tamp.Set("objGoal", temper.gameObject);
            Slot(ObjectInfo.PorterEffect, Spot("PorterEffect", filter.transform, Vector3.zero));

            MachinePorter_Trigger head = Trigger<MachinePorter_Trigger>("GroupHeadTrigger", machine.transform, new Vector3(-1f, 0.5f, 0f), 0.3f);
            head.Set("objGoal", filter.gameObject).Set("pos", Obj("FilterPos", head.transform).transform).Set("machineType", MachineType.Left);
            // The ObjectManager receives whatever the trigger's Get returns for pos, which is the
            // FilterPos transform just set on it.
            om.Set("pos_espressoMachine", head.Get("pos"));
            #endregion

            #region 그라인더
            GameObject grinderObj = Obj("Grinder", root);
            grinderObj.transform.localPosition = new Vector3(3f, 0f, 0f);
            Obj("Effect", grinderObj.transform, false);
            Grinder grinder = grinderObj.AddComponent<Grinder>();
            // The grinder keeps two children: GrinderCoffee, made with the false flag, and Beans,
            // made without it.
            grinder.Set("objCoffee", Obj("GrinderCoffee", grinderObj.transform, false)).Set("objGrinderCoffee", Obj("Beans", grinderObj.transform));
            Slot(ObjectInfo.Grinder, grinderObj.AddComponent<ThrowObject_Renew>());
            om.Set("grinder", grinder);

            Grinder_Handler_Renew handle = Item<Grinder_Handler_Renew>("Grinder_Handle", grinderObj.transform, EspressoThemes, new Vector3(0f, 1f, 0f));
            handle.gameObject.AddComponent<Animation>().clip = new AnimationClip("Grind", 0.5f);
            handle.Set("objReposit", Obj("Reposit", handle.transform));
            Slot(ObjectInfo.Grinder_Handle, handle);

            GrinderPorter_Trigger hold = Trigger<GrinderPorter_Trigger>("PorterTrigger", grinderObj.transform, new Vector3(0f, -0.5f, 0f), 0.3f);
            // This trigger's pos is handed on to the ObjectManager in the same way as the group
            // head's.
            hold.Set("objGoal", filter.gameObject).Set("pos", Obj("FilterPos", hold.transform).transform).Set("triggerState", EspressoThemes);
            om.Set("pos_grinder", hold.Get("pos"));
            #endregion

            #region 에스프레소 컵
            var cups = new T[2];
            for (int i = 0; i < 2; i++)
            {
                // The left cup goes to x 6 and the right cup to x 7, both at y 2. Each is wired
                // through Liquid to the shared drop.
                T cup = Liquid(Item<T>(i == 0 ? "EspresoCup_Left" : "EspresoCup_Right", root, EspressoThemes, new Vector3(6f + i, 2f, 0f)), drop);
                cup.Set("objCoffee", Obj("Coffee", cup.transform, false)).Set("machine", machine);
                Slot(i == 0 ? ObjectInfo.EspresoCup_Left : ObjectInfo.EspresoCup_Right, cup);
                // Only the café variant takes this branch. Its tag Drink overwrites the Cup tag
                // that Liquid set, and it gets a body renderer and a trigger keyed to the drop.
                if (cup is EspresoCupFree_Renew free)
                {
                    cup.tag = "Drink";
                    Add<MeshRenderer>("body", cup.transform);
                    Trigger<EspCupColl_Trigger>("EspCupColl_Trigger", cup.transform, Vector3.zero).Set("objGoal", drop).Set("cup", free);
                }
                cups[i] = cup;
            }
            #endregion
            // The cups are returned in Left, Right order, which is the order Espresso() passes to
            // its managers.
            return cups;
        }
    }
}
