// The room's mug station: the mug with its liquids and triggers, the hot-water tap, the syrup pumps, the bar spoon, the sauce bottles; and the pouring parts the mug's drinks need (floor for the pour raycast, espresso drops).
using StandIn;
using UnityEngine;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        /// <summary>
        /// MugThemes sets one bit per drink (Themes turns each ThemaInfo into 1 &lt;&lt; value). It
        /// is the pickState of the mug, both pumps, both sauce bottles and the spoon, so they can
        /// be grabbed in any of the three hot mug drinks. The hot-water tap takes only the
        /// Americano_Hot bit.
        /// </summary>
        public static readonly ThemaInfo_Bit MugThemes = Themes(ThemaInfo.Americano_Hot, ThemaInfo.CaramelMacchiato, ThemaInfo.CafeMocha);

        // 투명한 색(_BaseColor)으로 시작하는 액체 렌더러
        static Renderer Fluid(string name, Transform parent, bool active = true)
        {
            // Add creates the child under the given parent, and the active flag decides whether
            // the liquid's object starts shown at all.
            MeshRenderer r = Add<MeshRenderer>(name, parent, active);
            r.sharedMaterial = Mat(name);
            // The alpha is zero, so even an active liquid draws nothing until something later
            // changes this color.
            r.sharedMaterial.SetColor("_BaseColor", new Color(1f, 1f, 1f, 0f));
            return r;
        }

        /// <summary>
        /// Goal writes the trigger's objGoal field and hands back the same trigger, so a Set can
        /// follow in the same expression; objGoal is the object the trigger waits for, such as the
        /// mug, a bottle nozzle or the spoon.
        /// </summary>
        static T Goal<T>(T trigger, GameObject goal) where T : Component { trigger.Set("objGoal", goal); return trigger; }

        static partial void Mug()
        {
            #region 머그컵
            // The mug stands at x 30; the tap, pumps and bottles are placed to its right at x 33
            // to 38, and the spoon at x 31.
            MugCup_Renew mug = Item<MugCup_Renew>("MugCup", root, MugThemes, new Vector3(30f, 0f, 0f));
            Transform t = mug.transform;
            Obj("Liquid", t, false);
            GameObject drink = Obj("Liquid_Coffee", t);
            // The coffee and AfterEspreso renderers start inactive under Liquid_Coffee, which
            // itself stays active.
            Renderer coffee = Fluid("coffee", drink.transform, false), after = Fluid("AfterEspreso", drink.transform, false);
            Renderer milk = Fluid("Milk", t, false);
            GameObject caramel = Obj("Caramel", t, false), mocha = Obj("Mocha", t, false);
            // Set returns the mug, so these field writes chain; the objects and renderers made
            // above are wired into the mug here.
            mug.Set("objMilk", milk.gameObject).Set("objCaramel", caramel).Set("objMocha", mocha).Set("objAfterEspreso", after.gameObject);
            mug.Set("renderAmericano", coffee).Set("renderAfterAmericano", after).Set("renderEspreso", milk);
            // Each sauce gets two drizzle renderers. The names Drizzle0 and Drizzle1 repeat under
            // Caramel and Mocha, so only their parent tells them apart.
            mug.Set("renderCaramel", new[] { Fluid("Drizzle0", caramel.transform), Fluid("Drizzle1", caramel.transform) });
            mug.Set("renderMoca", new[] { Fluid("Drizzle0", mocha.transform), Fluid("Drizzle1", mocha.transform) });
            // Both spill triggers sit at the mug's origin under Coll, and each waits for its own
            // inactive spill object.
            Transform coll = Obj("Coll", t).transform;
            Goal(Trigger<CupColl_Trigger>("CupColl_Espreso", coll, Vector3.zero), Obj("EspresoSpill", coll, false));
            Goal(Trigger<CupColl_Trigger>("CupColl_Milk", coll, Vector3.zero), Obj("Spill_Milk", coll, false));
            // Slot stores the mug's GameObject in arrObj at the Cup_Hot index.
            Slot(ObjectInfo.Cup_Hot, mug);
            // fillEffect is a bare spot at the mug's origin. The same object is the hint target
            // for five entries across three managers at the end of this method.
            ThrowObject_Renew fillEffect = Spot("Cup_Hot_FillEffect", t, Vector3.zero);
            Slot(ObjectInfo.Cup_Hot_FillEffect, fillEffect);
            #endregion

            #region 온수 꼭지
            // The tap hangs at y 1 straight above the placement triggers at (33, 0, 0).
            WaterHandle_Renew tap = Item<WaterHandle_Renew>("WaterHandle_Hot", root, Themes(ThemaInfo.Americano_Hot), new Vector3(33f, 1f, 0f));
            tap.anim = tap.gameObject.AddComponent<Animator>();
            // The collider found here is the BoxCollider that Item added.
            tap.coll = tap.GetComponent<Collider>();
            // Water and Steam start hidden; Reposit starts active.
            tap.Set("objWater", Obj("Water", tap.transform, false)).Set("objSteam", Obj("Steam", tap.transform, false)).Set("objReposit", Obj("Reposit", tap.transform));
            // The tap goes into arrObj by the raw index 10 rather than an ObjectInfo value.
            Slot(10, tap);
            // The mug and the tap reference each other: mug.handle here, and parentHandle on both
            // triggers below.
            mug.Set("handle", tap);
            // This 0.2 box waits for the mug. Its MugPos child sits at the trigger's origin, under
            // the tap.
            WaterCup_Trigger place = Goal(Trigger<WaterCup_Trigger>("WaterCup_Trigger", root, new Vector3(33f, 0f, 0f), 0.2f), mug.gameObject);
            place.Set("parentHandle", tap).Set("pos", Obj("MugPos", place.transform).transform);
            // A second 0.2 trigger shares the same spot and goal and also points to the tap.
            Goal(Trigger<WaterCollCup_Trigger>("WaterCollCup_Trigger", root, new Vector3(33f, 0f, 0f), 0.2f), mug.gameObject).Set("parentHandle", tap);
            Hint<Americano_Hot>(AmericanoHot_Info.DIspenserHotTrg, Spot("DispenserHotTrg", place.transform, Vector3.zero));
            Hint<Americano_Hot>(AmericanoHot_Info.DispenserHot, tap);
            #endregion

            #region 시럽 펌프, 바 스푼, 소스 병
            // The loop runs twice, building the same set of parts for each sauce; every name is
            // built from the syrup string.
            foreach (string syrup in new[] { "Caramel", "Choco" })
            {
                // Caramel gets x 35 and Choco x 37. Each bottle goes one unit further (36 and 38),
                // so the stations don't overlap.
                float x = syrup == "Caramel" ? 35f : 37f;
                PumpHandle_Renew pump = Item<PumpHandle_Renew>("Pump_" + syrup, root, MugThemes, new Vector3(x, 1f, 0f));
                // Each pump gets a 0.5 s clip named Pump as its default clip.
                pump.gameObject.AddComponent<Animation>().clip = new AnimationClip("Pump", 0.5f);
                Slot(syrup == "Caramel" ? ObjectInfo.Pump_Caramel : ObjectInfo.Pump_Choco, pump);
                // The trigger sits under the pump at floor height, waits for the mug and knows its
                // pump through the pump field.
                SyrupPump_Trigger under = Goal(Trigger<SyrupPump_Trigger>("SyrupPump_Trigger_" + syrup, root, new Vector3(x, 0f, 0f), 0.2f), mug.gameObject);
                under.Set("pump", pump);
                // The PumpEffect spot, not the trigger itself, fills the pump-trigger slot.
                Slot(syrup == "Caramel" ? ObjectInfo.Pump_Caramel_Trigger : ObjectInfo.Pump_Choco_Trigger, Spot("PumpEffect", under.transform, Vector3.zero));

                Drizzle bottle = Item<Drizzle>("Dredge_" + syrup, root, MugThemes, new Vector3(x + 1f, 1f, 0f));
                // The nozzle is a small 0.05 collider on the bottle; the Dredge trigger on the mug
                // waits for it.
                GameObject nozzle = Obj("CollDredge_" + syrup, bottle.transform);
                nozzle.AddComponent<BoxCollider>().size = Vector3.one * 0.05f;
                Slot(syrup == "Caramel" ? ObjectInfo.Dredge_Caramel : ObjectInfo.Dredge_Choco, bottle);
                // The trigger is parented to the mug (t), not to the bottle, so it moves with the
                // cup; parentCup points back to the mug.
                Goal(Trigger<Dredge_Trigger>("DredgeTrigger_" + syrup, t, Vector3.zero), nozzle).Set("parentCup", mug);
            }
            Spoon_Renew spoon = Item<Spoon_Renew>("BarSpoon", root, MugThemes, new Vector3(31f, 1f, 0f));
            // arrCups is given the single mug.
            spoon.Set("arrCups", mug);
            Slot(ObjectInfo.BarSpoon, spoon);
            // The spoon trigger also lives on the mug and waits for the spoon's own GameObject.
            Goal(Trigger<Spoon_Trigger>("Spoon_Trigger", t, Vector3.zero), spoon.gameObject).Set("cup", mug);
            #endregion

            // The five hints below all point to the one fillEffect spot built with the mug.
            Hint<Americano_Hot>(AmericanoHot_Info.MugCupFillEffect, fillEffect);
            Hint<CaramelM>(CaramelM_Info.MugCupFillEffect, fillEffect);
            Hint<CaramelM>(CaramelM_Info.Fill_MugCup, fillEffect);
            Hint<CafeMocha>(CafeMocha_Info.MugCupFillEffect, fillEffect);
            Hint<CafeMocha>(CafeMocha_Info.Fill_MugCup, fillEffect);
        }
    }
}
