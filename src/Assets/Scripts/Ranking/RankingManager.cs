/*
 * Keeps a five-entry high-score table in PlayerPrefs, inserts each round's result and shows the
 * ranking screen with a restart path. Start loads the table, seeding defaults via MakeDefaultData
 * when none is stored. ShowRankUI builds the player's entry, then the Sort coroutine runs
 * SortOrder, saves and calls DrawUI. PlayRegame and Count_Regame rebuild the room, with InitData
 * clearing round state between rounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class RankingManager : MonoBehaviour
{
    #region Serialize Field

    [SerializeField]
    private TextMeshProUGUI[] textStaticField;
    [SerializeField]
    private GameObject[] objThemaBtn;

    #endregion

    #region Private & Protected Member Variable

    private const int MAX_COUNT = 10;
    //  Ranking 객체에 나온 UI 객체들
    [SerializeField]
    private RankingInfo[] rankInfo;
    [SerializeField]
    private RankingInfo myRankInfo;

    //  랭킹 저장 배열
    private RankData[] rRankData;

    //  유저가 정렬 중일 때
    private bool isSort;
    private int nChangeCnt = 0;      //  변경된 스코어 카운터

    [SerializeField] public GameObject objScreen;

    private bool isRegame = false;
    [SerializeField] private TextMeshPro txtExplain;
    [SerializeField] private RankingPopup popup;

    #endregion

    void Start()
    {
        // A missing key yields an empty string, which routes a first run to MakeDefaultData.
        string strRank = PlayerPrefs.GetString("RankingScore");

        if (strRank == null || strRank == string.Empty)
        {
            MakeDefaultData();
        }
        else
        {
            rRankData = Serializer.Deserialize<RankData[]>(strRank);
        }
    }

    private void OnDisable()
    {
        // Restores the default prompt and re-arms PlayRegame whenever the ranking object is turned
        // off.
        txtExplain.text = "원하는 메뉴를 선택해서 콘트롤러를 클릭하세요.";
        isRegame = false;
    }

    private void MakeDefaultData()
    {
        string strRank = PlayerPrefs.GetString("RankingScore");

        if (strRank == null || strRank == string.Empty)
        {

            RankData[] initData = new RankData[5];

            for (int i = 0; i < initData.Length; ++i)
            {
                initData[i] = new RankData();
                initData[i].order = i + 1;
                initData[i].nickname = "dasdasdq";

                // Scores run 100, 90, 80, 70 from 100 - i*10, and the last slot gets MAX_COUNT,
                // 10, instead of the 60 the formula would give.
                if (i == initData.Length - 1)
                {
                    initData[i].score = MAX_COUNT;
                }
                else
                {
                    initData[i].score = 100 - (i * MAX_COUNT);
                }

                initData[i].regtime = DateTime.Now.ToString("yyyy.MM.dd HH:mm");
            }

            PlayerPrefs.SetString("RankingScore", Serializer.ObjectToStringSerialize(initData));
        }

        // Calling Start again reads back the string just saved, so rRankData is filled by
        // deserialization.
        Start();
    }

    public void CloseRankUI()
    {
        objScreen.SetActive(false);
    }

    private string strCountMsg = "{0}초 뒤 게임이 시작됩니다.";

    RankData myData = new RankData();
    //  Score 계산하는 곳
    public void ShowRankUI(int score)
    {
        nChangeCnt = 0;

        myData = new RankData();
        myData.score = score;
        // Order 6 sits one past the five stored slots until SortOrder places the entry in the
        // table.
        myData.order = 6;
        myData.nickname = VRConfig.nickname;

        VRConfig.longScore += score;
        myData.grade = VRConfig.GetGrade(VRConfig.grade, VRConfig.longScore);

        // The grade is computed from the running total that now includes this score; a rise shows
        // the popup and persists it under the nickname key, otherwise myData keeps the current
        // grade.
        if (myData.grade > VRConfig.grade)
        {
            popup.ShowPopup(VRConfig.grade, myData.grade);
            VRConfig.grade = myData.grade;
            PlayerPrefs.SetInt(VRConfig.nickname + "_grade", VRConfig.grade);
        }
        else
        {
            myData.grade = VRConfig.grade;
        }

        float val = GameMgr.GetInstance().GetPlayer().CurrentTimer;
        // Splits CurrentTimer seconds into minutes and seconds; for example 125.7 gives nMin 2,
        // nSec 125 - 120 = 5, and time "02:05".
        int nMin = (int)(val / 60.0f);
        int nSec = (int)(val) - (nMin * 60);
        myData.time = string.Format("{0:00}:{1:00}", nMin, nSec);
        myData.regtime = DateTime.Now.ToString("yyyy.MM.dd HH:mm");



        //  비동기 처리
        StartCoroutine(Sort());
    }

    IEnumerator Sort()
    {
        // SortOrder finishes before the wait; the table is saved only if an entry was displaced,
        // but the long score is saved on every call.
        SortOrder(myData);

        yield return new WaitUntil(() =>
        {
            return !isSort;
        });

        if (nChangeCnt > 0)
        {
            PlayerPrefs.SetString("RankingScore", Serializer.ObjectToStringSerialize(rRankData));
        }


        PlayerPrefs.SetInt(VRConfig.nickname + "_score", VRConfig.longScore);

        DrawUI();
    }

    //  정렬해주는 함수
    private void SortOrder(RankData mydata)
    {
        // Places mydata at the first entry with a strictly lower score and recurses with the entry
        // pushed out, which carries mydata's old order. With 100, 90, 80, 70, 10 and a new 85: 85
        // takes slot 3, 80 moves to 4, 70 to 5, 10 drops out, and nChangeCnt ends at 3. Ties never
        // displace, so the older entry stays ahead.
        isSort = true;
        bool isTrigger = false;

        RankData tempData = new RankData();

        for (int i = 0; i < rRankData.Length; ++i)
        {
            if (rRankData[i].score < mydata.score)
            {
                tempData = rRankData[i];
                tempData.order = mydata.order;

                mydata.order = (i + 1);
                rRankData[i] = mydata;
                nChangeCnt++;
                isTrigger = true;
                break;
            }
        }

        if (isTrigger)
        {
            SortOrder(tempData);
        }
        else
        {
            isSort = false;
        }
    }

    //  랭킹 화면에 표시해주는 함수
    private void DrawUI()
    {
        // rankInfo needs at least as many entries as rRankData, and myRankInfo always shows the
        // player's own row.
        for (int i = 0; i < rRankData.Length; ++i)
        {
            rankInfo[i].OnDrawObject(rRankData[i]);
        }

        myRankInfo.OnDrawObject(myData);

        for (int i = 0; i < objThemaBtn.Length; ++i)
        {
            objThemaBtn[i].SetActive(false);
        }

        // All theme buttons are hidden first, then thematype 1 or above shows the second button
        // and anything else the first.
        if (VRConfig.thematype >= 1)
            objThemaBtn[1].SetActive(true);
        else
            objThemaBtn[0].SetActive(true);

        objScreen.SetActive(true);
    }

    public void PlayRegame()
    {
        if (!isRegame)
        {
            isRegame = true;
            Count_Regame();
        }
    }

    private void Count_Regame()
    {
        GameMgr.GetInstance().ChangeVolume(0.025f);

        OVRScreenFadeCustom.instance.FadeIn(() =>
        {
            InitData();
            GameObject objRoom = GameObject.Find("Room");
            GameObject objAniRoom = GameObject.Find("Ani_Room");
            GameObject objExamRoom = GameObject.Find("Exam_Room");
            GameObject objFreeRoom = GameObject.Find("Free_Room");
            if (objRoom != null)
            {
                Destroy(objRoom);
            }

            if (objAniRoom != null)
            {
                Destroy(objAniRoom);
            }

            if (objExamRoom != null)
            {
                Destroy(objExamRoom);
            }

            if (objFreeRoom != null)
            {
                Destroy(objFreeRoom);
            }

            // Normal mode gets a 360-second limit, other modes 999.
            GameMgr.GetInstance().SpawnCook();

            if (VRConfig.gametype == (int)ePlayMode.Normal)
                GameMgr.GetInstance().GetPlayer().CurrentLimitTimer = 360.0f;
            else
                GameMgr.GetInstance().GetPlayer().CurrentLimitTimer = 999.0f;

            OVRScreenFadeCustom.instance.FadeOut(GameMgr.GetInstance().PlayGame);
        });

    }

    public void InitData()
    {
        GameObject[] objs = GameMgr.GetInstance().GetPlayer().objDeliveryParent;

        // Unity defers Destroy until the end of the frame, so childCount stays the same during the
        // inner loop and every child is visited by index.
        for (int i = 0; i < objs.Length; ++i)
        {
            if (objs[i].transform.childCount > 0)
            {
                for (int j = 0; j < objs[i].transform.childCount; ++j)
                {
                    Transform target = objs[i].transform.GetChild(j);

                    if (target != null)
                    {
                        Destroy(target.gameObject);
                    }
                }
            }
        }

        txtExplain.text = "화면에 컨트롤러 버튼을 누르면 영업이 재 시작 됩니다.";

        isRegame = false;
        objScreen.SetActive(false);
        GameMgr.GetInstance().GetPlayer().InitOrder();
        GameMgr.GetInstance().in_tray_object.Clear();
    }

    public void OnButton_Yes()
    {
        InitData();
        OnButton_Close();
        GameMgr.GetInstance().CheatThema();
    }

    public void OnButton_Close()
    {
        popup.gameObject.SetActive(false);
    }
}
