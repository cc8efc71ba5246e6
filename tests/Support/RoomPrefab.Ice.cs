// The room's ice station: ice cup, ice scoop with the ice cubes it drops, ice machine, cold-water tap.
using StandIn;
using UnityEngine;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        static partial void Ice()
        {
            // Every item of this station belongs to the Americano_Ice theme only.
            ThemaInfo_Bit ice = Themes(ThemaInfo.Americano_Ice);

            GameObject cube = Drop("Spill_Icecube");

            #region 아이스컵
            IceCup cup = Item<IceCup>("IceCup", root, ice, new Vector3(40f, 0f, 0f));
            Transform iceObj = Obj("Ice", cup.transform).transform;
            GameObject liquid = Obj("Liquid", cup.transform);
            // The zero z scale flattens the liquid child.
            liquid.transform.localScale = new Vector3(0.75f, 0.75f, 0f);
            cup.Set("objIces", new[] { Obj("Ice0", iceObj, false), Obj("Ice1", iceObj, false) }).Set("objIce", iceObj.gameObject).Set("objLiquid", liquid);
            cup.Set("renderWater", Fluid("Water", liquid.transform, false)).Set("renderEspreso", Fluid("Espreso", liquid.transform, false));
            Transform coll = Obj("Coll", cup.transform).transform;
            // Both collision triggers hang under a shared Coll child. This one is keyed to the
            // ice-cube drop.
            Goal(Trigger<CupColl_Trigger>("IceColl", coll, Vector3.zero), cube);
            // This one is keyed to the espresso cups' spill drop, read from the left espresso
            // cup's slot, so the espresso station must be built first.
            Goal(Trigger<CupColl_Trigger>("EspresoColl", coll, Vector3.zero), (GameObject)arrObj[(int)ObjectInfo.EspresoCup_Left].GetComponent<EspresoCup_Renew>().Get("spill"));
            // Slot gets a raw index here instead of an ObjectInfo value.
            Slot(9, cup);
            Hint<Americano_Ice>(AmericanoIce_Info.Cup_Ice, cup);
            Hint<Americano_Ice>(AmericanoIce_Info.Fill_Ice_Cup, Spot("FillEffect", cup.transform, Vector3.zero));
            #endregion

            #region 얼음 국자와 제빙기
            IceSpoon scoop = Item<IceSpoon>("IceSpoon", root, ice, new Vector3(42f, 0f, 0f));
            Transform scoopIces = Obj("Ices", scoop.transform).transform;
            // The scoop has three ice children, while the cup has two.
            scoop.Set("objIces", new[] { Obj("Ice0", scoopIces, false), Obj("Ice1", scoopIces, false), Obj("Ice2", scoopIces, false) });
            // The scoop pours the same cube drop that the cup's IceColl trigger is keyed to, from
            // its own SpillPos child.
            scoop.Set("spill", cube).Set("transSpillPos", Obj("SpillPos", scoop.transform).transform);
            scoop.DROP_TEMPLATES_COUNT = 2;
            // The scoop's CheckColl trigger is keyed to the ice cup.
            Goal(Trigger<IceSpoon_Trigger>("CheckColl", scoop.transform, Vector3.zero), cup.gameObject);
            Add<RayCast_Cup>("IceSpoon_Raycast", scoop.transform);
            Slot(12, scoop);
            Hint<Americano_Ice>(AmericanoIce_Info.IceSpoon, scoop);

            ThrowObject_Renew machine = Spot("IceMachine", root, new Vector3(44f, 0f, 0f));
            // The ice machine's trigger is keyed to the scoop.
            Goal(Trigger<IceMachine_Trigger>("IceMachine_Trigger", machine.transform, Vector3.zero, 0.2f), scoop.gameObject);
            Hint<Americano_Ice>(AmericanoIce_Info.IceMachine, machine);
            #endregion

            #region 냉수 꼭지
            WaterHandle_Renew tap = Item<WaterHandle_Renew>("WaterHandle_Ice", root, ice, new Vector3(46f, 0.5f, 0f));
            tap.isIce = true;
            tap.anim = tap.gameObject.AddComponent<Animator>();
            // The collider read here is the one already on the object that Item returned.
            tap.coll = tap.GetComponent<Collider>();
            tap.Set("objWater", Obj("Water", tap.transform, false)).Set("objReposit", Obj("Reposit", tap.transform));
            Slot(11, tap);
            Hint<Americano_Ice>(AmericanoIce_Info.DispenserIce, tap);

            // The trigger sits at y 0, below the tap at y 0.5. It is keyed to the ice cup and
            // points back to the tap through parentHandle.
            WaterCup_Trigger under = Goal(Trigger<WaterCup_Trigger>("WaterCup_Trigger_Ice", root, new Vector3(46f, 0f, 0f), 0.2f), cup.gameObject);
            under.Set("parentHandle", tap).Set("pos", Obj("CupPos", under.transform).transform);
            // A second trigger nested under the first is also keyed to the cup and linked to the
            // same tap.
            Goal(Trigger<WaterCollCup_Trigger>("WaterCollCup_Trigger", under.transform, Vector3.zero, 0.2f), cup.gameObject).Set("parentHandle", tap);
            Hint<Americano_Ice>(AmericanoIce_Info.DispenserIceTrg, Spot("DispenserIceTrg", under.transform, Vector3.zero));
            #endregion
        }
    }
}
