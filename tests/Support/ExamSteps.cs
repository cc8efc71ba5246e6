// Test helper: the player's steps in the exam room, where two porter filters work the machine's two group heads.
using StandIn;
using UnityEngine;
using static VirtualBarista.Tests.Barista;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public static class ExamSteps
    {
        public static ExamTray Tray { get { return Part("Tray").GetComponent<ExamTray>(); } }

        // 메뉴의 시험 버튼: 페이드, 시험장 생성, 안내 음성 다음에 카운트다운
        public static ExamTray StartExam()
        {
            Click("UI_TouchEvent/UI/Menu/BtnExam");
            Host.Run(4f);
            return Tray;
        }

        // 포터필터 하나(0 왼쪽, 1 오른쪽 그룹헤드)로 두 잔: 분쇄, 탬핑, 장착, 컵 둘, 30ml 추출
        public static void Shots(int head, string cupLeft, string cupRight)
        {
            string name = head == 0 ? "PorterFilter" : "PorterFilter2", suffix = head == 0 ? "" : "2";
            GameObject filter = Part(name), temper = Part("Temper");
            PickAway(filter);
            MoveTo(filter, Part("Grinder/PorterTrigger"));
            Release(filter);
            for (int i = 0; i < 2; i++) { Touch(Part("Grinder/Grinder_Handle")); Host.Run(0.6f); }

            PickAway(filter);
            Grab(temper);
            for (int i = 0; i < 2; i++)
            {
                MoveTo(temper, Part(name + "/TemperTrigger"));
                temper.transform.position = new Vector3(5f, 50f, 5f);
                Host.Run(0.6f);
            }
            Release(temper);

            MoveTo(filter, Part("EspressoMachine/GroupHeadTrigger" + suffix));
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

            GameObject button = Part("EspressoMachine/ManualEspresso" + suffix);
            Touch(button);
            Host.Run(0.3f);
            UtilProgress gauge = filter.GetComponent<UtilProgress>();
            for (int i = 0; i < 500 && gauge.GetML() < 30; i++) Host.Step();
            Touch(button);
            Host.Step();
        }

        // 잔을 쟁반에 올린다
        public static void ToTray(params string[] cups)
        {
            foreach (string c in cups)
            {
                GameObject cup = Part(c);
                Grab(cup);
                MoveTo(cup, Part("Tray"));
                Release(cup);
            }
        }

        // 잡고 있는 물건을 기울여 컵에 seconds 동안 붓는다
        public static void PourInto(GameObject obj, string cup, float seconds)
        {
            SteamingTests.Tilt(obj, Part(cup + "/body/Liquid_Coffee/CappuCup_Renew_Trigger"));
            Host.Run(seconds);
        }

        // 벨을 누르고 배달이 끝날 때까지 기다린다
        public static void RingBell()
        {
            Touch(Part("Bell"));
            Host.Run(5f);
        }
    }
}
