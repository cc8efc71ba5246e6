// The exam room "Thema/Exam_Room" (x 80–89): the practice room's stations plus what only the exam holds: a second porter filter and group head, espresso shot cups, four cappuccino cups, the tray (ExamTray with its two triggers), the score table (ExamScoreInfo), the guests' places, Woman_Set, the bell.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        public static GameObject RegisterExam() { return Register("Thema/Exam_Room", "Exam_Room"); }

        // 같은 물건을 하나 더 (이름과 자리만 다르다)
        static T Copy<T>(Component original, string name, Vector3 pos) where T : Component
        {
            // The whole GameObject, with its children, is cloned under the original's parent. Its
            // position is therefore local to that parent, for example relative to the machine for
            // the group-head copy.
            GameObject g = Object.Instantiate(original.gameObject, original.transform.parent);
            g.name = name;
            g.transform.localPosition = pos;
            // This returns null when the clone carries no component of type T.
            return g.GetComponent<T>();
        }

        static TextMeshPro[] Texts(string name, Transform parent, int n)
        {
            // Produces n texts named name0 to name(n-1). For example, Texts("Sum", t, 2) gives
            // Sum0 and Sum1.
            var a = new TextMeshPro[n];
            for (int i = 0; i < n; i++) a[i] = Add<TextMeshPro>(name + i, parent);
            return a;
        }

        static partial void Exam()
        {
            // Only a room whose root is named Exam_Room gets the exam additions, and every other
            // room returns unchanged.
            if (root.name != "Exam_Room") return;
            // Casting -1 sets every bit, so items given this value belong to every theme.
            const ThemaInfo_Bit all = (ThemaInfo_Bit)(-1);

            #region 두 번째 포터필터와 오른쪽 그룹헤드, 샷 컵, 카푸치노 컵 넷
            Transform machine = root.Find("EspressoMachine");
            // This reads the slot that the espresso station filled, so the station must already be
            // built.
            PorterFilter_Renew filter = arrObj[(int)ObjectInfo.PorterFilter].GetComponent<PorterFilter_Renew>();
            PorterFilter_Renew filter2 = Copy<PorterFilter_Renew>(filter, "PorterFilter2", new Vector3(81f, 0f, 0f));
            // filter2 is given a new four-element array of its own.
            filter2.nPerfectGetCoffee = new int[4];
            // The copy mirrors the left trigger: x 1 instead of -1, with its side set to Right.
            Copy<MachinePorter_Trigger>(machine.Find("GroupHeadTrigger"), "GroupHeadTrigger2", new Vector3(1f, 0.5f, 0f)).Set("machineType", MachineType.Right);
            // 컵 자리의 세 번째 이름: 에스프레소 샷 컵
            foreach (MachineCup_Trigger t in machine.GetComponentsInChildren<MachineCup_Trigger>(true))
            {
                // Every cup trigger, including inactive ones because of the true argument, gains
                // EspresoShot as a third goal name and ShotPos as a third position. The first two
                // positions are found again by name.
                t.arrStrGoalName = new[] { "EspresoCup", "CappuchinoCup", "EspresoShot" };
                t.Set("pos", new[] { t.transform.Find("CupPos"), t.transform.Find("CappuPos"), Obj("ShotPos", t.transform).transform });
            }
            var espresso = new EspresoCup_Renew[2];
            var cappuccino = new CappuchinoCup_Renew[4];
            for (int i = 0; i < 2; i++)
            {
                string side = i == 0 ? "Left" : "Right";
                espresso[i] = arrObj[(int)(i == 0 ? ObjectInfo.EspresoCup_Left : ObjectInfo.EspresoCup_Right)].GetComponent<EspresoCup_Renew>();
                // The shot cups are placed at x 82 and 83. They are not stored in the espresso
                // array that is given to the score table.
                Copy<EspresoCup_Renew>(espresso[i], "EspresoShotCup_" + side, new Vector3(82f + i, 2f, 0f));
                cappuccino[i] = arrObj[(int)(i == 0 ? ObjectInfo.CappuchinoCup_Left : ObjectInfo.CappuchinoCup_Right)].GetComponent<CappuchinoCup_Renew>();
                // The cappuccino array ends up ordered Left, Right, Left2, Right2. Entries 2 and 3
                // are the copies at x 84 and 85.
                cappuccino[i + 2] = Copy<CappuchinoCup_Renew>(cappuccino[i], "CappuchinoCup_" + side + "2", new Vector3(84f + i, 2f, 0f));
            }
            // 시험에서도 보이는 우유, 피처, 시나몬
            foreach (ObjectInfo o in new[] { ObjectInfo.MilkBox, ObjectInfo.SteamPitcher, ObjectInfo.Cinnamon_Shaker })
                arrObj[(int)o].GetComponent<ThrowObject_Renew>().Set("showState", all);
            #endregion

            #region 손님 자리 (남자, 여자), Woman_Set
            Transform guests = Obj("Guests", root).transform;
            guests.localPosition = new Vector3(88f, 0f, 0f);
            var man = new Transform[4];
            var woman = new Transform[4];
            // Each iteration creates one man and one woman place, so each array holds four
            // Transforms.
            for (int i = 0; i < 4; i++) { man[i] = Obj("Man" + i, guests).transform; woman[i] = Obj("Woman" + i, guests).transform; }
            Obj("Woman", Obj("Woman_Set", root).transform);
            #endregion

            #region 쟁반: 1단계 에스프레소(샷 컵 2, 에스프레소 컵 2), 2단계 음료 4잔
            GameObject trayObj = Obj("Tray", root);
            trayObj.transform.localPosition = new Vector3(86f, 1f, 0f);
            BoxCollider coll = trayObj.AddComponent<BoxCollider>();
            coll.isTrigger = true;
            // The tray's trigger box is 0.6 wide, 0.2 high and 0.4 deep.
            coll.size = new Vector3(0.6f, 0.2f, 0.4f);
            ExamTray tray = trayObj.AddComponent<ExamTray>();
            var places = new Transform[4];
            // x = 0.1 * i - 0.15 gives -0.15, -0.05, 0.05 and 0.15, which is four evenly spaced
            // places 0.1 above the tray.
            for (int i = 0; i < 4; i++) { places[i] = Obj("Place" + i, trayObj.transform).transform; places[i].localPosition = new Vector3(0.1f * i - 0.15f, 0.1f, 0f); }
            // Both tray triggers sit on the tray object and share one places array. One is keyed
            // to the Espreso child and the other to the CappuchinoCup child.
            trayObj.AddComponent<ExamTrayTrigger_Esp>().Set("objGoal", Obj("Espreso", trayObj.transform, false)).Set("tranPos", places);
            trayObj.AddComponent<ExamTrayTrigger>().Set("objGoal", Obj("CappuchinoCup", trayObj.transform, false)).Set("tranPos", places);

            GameObject scoreObj = Obj("Score", trayObj.transform);
            ExamScoreInfo score = scoreObj.AddComponent<ExamScoreInfo>();
            GameObject table = Obj("ScoreTable", scoreObj.transform, false);
            score.Set("espresso", espresso).Set("cappuccino", cappuccino).Set("porterfilter", new[] { filter, filter2 });
            // The score table gets five espresso texts, eight cappuccino texts and two sum texts.
            score.Set("texEspresso", Texts("Espresso", table.transform, 5)).Set("texCappuccino", Texts("Cappuccino", table.transform, 8)).Set("texSum", Texts("Sum", table.transform, 2));
            score.Set("txtNickname", Add<TextMeshPro>("Nickname", table.transform));
            // The close button calls the tray's ClosePopup.
            Add<Button>("BtnClose", table.transform).onClick.AddListener(tray.ClosePopup);

            // All three cup lists start empty.
            tray.lstCup = new List<GameObject>();
            tray.lstEspCup = new List<GameObject>();
            tray.lstEspShotCup = new List<GameObject>();
            // The tray and the score table receive the same two-filter pair, original first.
            tray.Set("tranMan", man).Set("tranWoman", woman).Set("scoreUI", score).Set("porterfilter", new[] { filter, filter2 });
            tray.Set("objTrayEffect", Obj("TrayEffect", trayObj.transform, false));
            tray.Set("objTray", new[] { Obj("Tray_Espresso", trayObj.transform), Obj("Tray_Drink", trayObj.transform, false) });
            tray.Set("objDeliveryEffect", new[] { Obj("DeliveryEffect0", guests, false), Obj("DeliveryEffect1", guests, false) });
            tray.Set("objDelivery", new[] { Obj("Delivery0", guests, false), Obj("Delivery1", guests, false) });
            tray.Set("objScoreTable", table).Set("objCertificate", Obj("Certificate", scoreObj.transform, false));
            tray.Set("objExam", new[] { Obj("Fail", table.transform, false), Obj("Pass", table.transform, false) });
            #endregion

            #region 벨
            // The bell is built with every theme bit set.
            Bell bell = Item<Bell>("Bell", root, all, new Vector3(87f, 1f, 0f));
            Add<MeshRenderer>("Base", bell.transform).sharedMaterial = Mat("Bell");
            bell.Set("objParticle", Obj("BellParticle", bell.transform, false)).Set("tranChild", bell.transform).Set("tray", tray);
            #endregion
        }
    }
}
