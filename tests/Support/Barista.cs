// Test helper: the player's own steps at the espresso station, as a barista trainee makes a shot.
using StandIn;
using UnityEngine;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public static class Barista
    {
        public static GameObject Part(string path) { return GameObject.Find("Room").transform.Find(path).gameObject; }
        public static PorterFilter_Renew Filter { get { return Part("PorterFilter").GetComponent<PorterFilter_Renew>(); } }
        static readonly Vector3 away = new Vector3(0f, 50f, 0f);

        public static void PickAway(GameObject obj) { Grab(obj); obj.transform.position = away; Host.Step(); }

        // 그룹헤드 0(왼쪽)은 PorterFilter, 1(오른쪽)은 시험장의 PorterFilter2
        static string FilterName(int head) { return head == 0 ? "PorterFilter" : "PorterFilter2"; }
        static string Suffix(int head) { return head == 0 ? "" : "2"; }

        // 포터필터를 그라인더에 물리고 손잡이를 두 번 돌린다
        public static void Grind(int head = 0)
        {
            GameObject filter = Part(FilterName(head));
            Grab(filter);
            MoveTo(filter, Part("Grinder/PorterTrigger"));
            Release(filter);
            for (int i = 0; i < 2; i++) { Touch(Part("Grinder/Grinder_Handle")); Host.Run(0.6f); }
        }

        // 포터필터를 꺼내 탬퍼로 두 번 누른다
        public static void Tamp(int head = 0)
        {
            GameObject filter = Part(FilterName(head)), temper = Part("Temper");
            PickAway(filter);
            Grab(temper);
            for (int i = 0; i < 2; i++)
            {
                MoveTo(temper, Part(FilterName(head) + "/TemperTrigger"));
                temper.transform.position = away + Vector3.right * 5f;
                Host.Run(0.6f);
            }
            Release(temper);
        }

        // 그룹헤드에 끼우고, 두 컵을 추출구 아래에 놓는다
        public static void LockAndPlaceCups(string cupLeft, string cupRight, int head = 0)
        {
            GameObject filter = Part(FilterName(head));
            MoveTo(filter, Part("EspressoMachine/GroupHeadTrigger" + Suffix(head)));
            Release(filter);
            string[] cups = { cupLeft, cupRight };
            for (int i = 0; i < 2; i++)
            {
                GameObject cup = Part(cups[i]);
                Grab(cup);
                Release(cup);
                MoveTo(cup, Part("EspressoMachine/CupTrigger" + (head * 2 + i)));
            }
            Host.Run(0.6f);
        }

        // 추출 버튼을 누르고 ml 만큼 나오면 다시 눌러 멈춘다
        public static void Extract(int ml, int head = 0)
        {
            GameObject button = Part("EspressoMachine/ManualEspresso" + Suffix(head));
            Touch(button);
            Host.Run(0.3f);
            UtilProgress gauge = Part(FilterName(head)).GetComponent<UtilProgress>();
            for (int i = 0; i < 500 && gauge.GetML() < ml; i++) Host.Step();
            Touch(button);
            Host.Step();
        }

        public static void MakeShots(string cupLeft = "EspresoCup_Left", string cupRight = "EspresoCup_Right", int ml = 30, int head = 0)
        {
            Grind(head);
            Tamp(head);
            LockAndPlaceCups(cupLeft, cupRight, head);
            Extract(ml, head);
        }

        // 잡고 있는 물건(피처, 시나몬 통)을 기울여 카푸치노 컵에 seconds 동안 붓는다
        public static void PourInto(GameObject obj, string cappuccinoCup, float seconds)
        {
            Tilt(obj, Part(cappuccinoCup + "/body/Liquid_Coffee/CappuCup_Renew_Trigger"));
            Host.Run(seconds);
        }

        // 메뉴에서 실습(테마 n)을 고르고 힌트가 나올 때까지 기다린다
        public static GameMgr StartPractice(int thema)
        {
            GameMgr mgr = MenuScene.Load();
            RoomPrefab.Register();
            Click("UI_TouchEvent/UI/Menu/BtnSolo");
            Click("UI_TouchEvent/UI/Solo/BtnSilsip" + thema);
            Host.Run(12f);
            return mgr;
        }
    }
}
