// The room's machine-parts tour (theme 0, Learning): warmer, auto espresso and hot-water buttons, pressure gauge, group head, power switch on the espresso machine; the tour's list reuses the lever, manual button, steam nozzle and porter filter of the other stations.
using UnityEngine;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        static partial void Tour()
        {
            ThemaInfo_Bit learning = Themes(ThemaInfo.Learning);
            Transform machine = root.Find("EspressoMachine");
            // Each Part takes the next x. Warmer gets 5, AutoEspressoBtn 6, PressureGauge 7,
            // GroupHead 8, HotWaterBtn 9, PowerSwitch 10.
            int x = 5; // 기계 안쪽 x 10~ (투어 구역)
            T Part<T>(Learning_Info info, string name, params string[] renders) where T : ThrowObject_Renew
            {
                // Because of x++, the order of the Part calls below sets the parts' positions.
                T part = Item<T>(name, machine, learning, new Vector3(x++, 2f, 0f));
                // The material name joins the part name and the renderer name. For example,
                // GroupHead with Sub gives GroupHeadSub.
                foreach (string r in renders) Add<MeshRenderer>(r, part.transform).sharedMaterial = Mat(name + r);
                Hint<Learning>(info, part);
                return part;
            }
            // 다른 스테이션의 부품 (테마 0에서도 잡히게 지어져 있다)
            void Reuse(Learning_Info info, string path) { Hint<Learning>(info, root.Find(path).GetComponent<ThrowObject_Renew>()); }

            Part<Warmer>(Learning_Info.Warmer, "Warmer");
            // Reuse looks the path up from root, so that station must already be built. Otherwise
            // Find returns null.
            Reuse(Learning_Info.SteamLever, "SteamLever");
            Part<AutoEspressoBtn>(Learning_Info.AutoEspresso, "AutoEspressoBtn");
            Reuse(Learning_Info.ManualEspresso, "EspressoMachine/ManualEspresso");
            Reuse(Learning_Info.Espresso_pipeL, "SteamNozzle"); // SteamNozzle.AfterLerning → PressureGauge
            Part<PressureGauge>(Learning_Info.PressureGauge, "PressureGauge");
            Part<GroupHead>(Learning_Info.GroupHead, "GroupHead", "Sub");
            Reuse(Learning_Info.PorterFilter, "PorterFilter");
            Part<HotWaterBtn>(Learning_Info.HotWaterBtn, "HotWaterBtn");
            // 전원 스위치는 어느 테마에서나 잡힌다: 투어 밖에서는 일시정지를 연다
            Part<PowerSwitch>(Learning_Info.PowerSwitch, "PowerSwitch", "Base", "Sub").Set("pickState", (ThemaInfo_Bit)(-1));
        }
    }
}
