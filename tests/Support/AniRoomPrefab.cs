// The demonstration room prefab "Thema/Ani_Room" as its asset would hold it: AniRoom with its Animator and progress gauge, ObjectManager (the pitcher in its slot), the steam nozzle and lever, the two demonstration cups.
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static class AniRoomPrefab
    {
        public static void Register()
        {
            Host.Build(() =>
            {
                GameObject root = Obj("Ani_Room");
                Transform t = root.transform;
                AniRoom ani = root.AddComponent<AniRoom>();
                ani.Set("anim", root.AddComponent<Animator>());

                // 컵 게이지 (AniRoom.Start가 같은 오브젝트에서 찾는다)
                Transform ui = Obj("Gauge", t).transform;
                root.AddComponent<UtilProgress>().Set("imgFill", Add<Image>("Fill", ui)).Set("imgFill2", Add<Image>("Fill2", ui)).Set("txtFill", Add<Text>("Ml", ui)).Set("objParent", ui.gameObject);

                // 액체 방울 프리팹 (ThrowObject_Liquid가 복제해 둔다)
                GameObject spill = Obj("Spill", t, false);
                spill.AddComponent<MeshRenderer>().sharedMaterial = Mat("Spill");
                spill.AddComponent<SpillInfo>();

                Pitcher pitcher = Liquid<Pitcher>("SteamPitcher", t, spill);
                pitcher.Set("objLiquid", Obj("Liquid", pitcher.transform));

                Steam_Lever_Button lever = Add<Steam_Lever_Button>("SteamLever", t);
                SteamNozzle nozzle = Add<SteamNozzle>("SteamNozzle", t);
                Add<MeshRenderer>("Base", nozzle.transform).sharedMaterial = Mat("Nozzle");
                nozzle.Set("objSteam", Obj("Steam", nozzle.transform, false)).Set("lever", lever).Set("pitcher", pitcher);
                lever.Set("nozzle", nozzle).Set("pitcher", pitcher);

                var cups = new EspresoCup_Renew[2];
                for (int i = 0; i < 2; i++)
                {
                    cups[i] = Liquid<EspresoCup_Renew>(i == 0 ? "EspresoCup_Left" : "EspresoCup_Right", t, spill);
                    cups[i].Set("objCoffee", Obj("Coffee", cups[i].transform, false));
                }
                ani.Set("nozzle", nozzle).Set("lever", lever).Set("cup", cups);

                ObjectManager om = root.AddComponent<ObjectManager>();
                om.Set("renderDeco", new Renderer[0]).Set("texDeco", new Texture[0]).Set("txtLearning", new TextMeshPro[0]);
                var arrObj = new GameObject[(int)ObjectInfo.SteamPitcher + 1];
                arrObj[(int)ObjectInfo.SteamPitcher] = pitcher.gameObject;
                om.Set("arrObj", arrObj);

                Host.AddResource("Thema/Ani_Room", root);
            });
        }

        static T Liquid<T>(string name, Transform parent, GameObject spill) where T : ThrowObject_Liquid
        {
            T obj = Add<T>(name, parent);
            return obj.Set("spill", spill).Set("transSpillPos", obj.transform);
        }
    }
}
