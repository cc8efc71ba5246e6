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
        public static void Shots(int head, string cupLeft, string cupRight) { MakeShots(cupLeft, cupRight, 30, head); }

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

        // 벨을 누르고 배달이 끝날 때까지 기다린다
        public static void RingBell()
        {
            Touch(Part("Bell"));
            Host.Run(5f);
        }
    }
}
