/*
 * Checks the ranking screen opened with a finished game's score and the RankingScore table saved
 * in PlayerPrefs, including across a simulated restart. Saved reads back the stored scores and
 * Cell reads a TextMeshPro cell by row name and column.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

namespace VirtualBarista.Tests
{
    public class RankingTests : GameTest
    {
        static Transform Ranking { get { return MenuScene.Ui.transform.Find("Ranking"); } }

        static string Cell(string row, int col) { return Ranking.Find("Screen/" + row + "/Text" + col).GetComponent<TextMeshPro>().text; }

        /// <summary>
        /// Only the score field of each saved RankData is compared.
        /// </summary>
        static int[] Saved() { return Serializer.Deserialize<RankData[]>(PlayerPrefs.GetString("RankingScore")).Select(r => r.score).ToArray(); }

        // 게임이 끝나면 GameLoop가 부르는 것처럼 점수로 순위 화면을 연다
        static void EndGame(int score)
        {
            MenuScene.Ui.ShowRankUI(score);
            Host.Step();
            Assert.True(Ranking.Find("Screen").gameObject.activeSelf);
        }

        [Fact]
        public void RankingAndPromotion()
        {
            // 첫 실행: 기본 순위표가 만들어져 저장된다
            MenuScene.Load();
            Assert.Equal(new[] { 100, 90, 80, 70, 10 }, Saved());

            // 85 goes in between 90 and 80, the old fifth entry 10 drops out, the player is ranked
            // 3rd and the running score becomes 3000 + 85 = 3085.
            EndGame(85);
            Assert.Equal(new[] { "100", "90", "85", "80", "70" }, Enumerable.Range(0, 5).Select(i => Cell("Rank" + i, 2)));
            Assert.Equal(new[] { "3", "Student", "85" }, Enumerable.Range(0, 3).Select(i => Cell("MyRank", i)));
            Assert.Equal("Student", Cell("Rank2", 1));
            Assert.Equal(new[] { 100, 90, 85, 80, 70 }, Saved());
            Assert.Equal(3085, PlayerPrefs.GetInt("Student_score"));

            // 다시 시작 (예전 저장의 낮은 등급과 함께): 두 번째 게임 점수가 저장된 다섯과 겨룬다
            PlayerPrefs.SetInt("Student_grade", (int)ePassLevel.Trainee);
            Host.Reset();
            MenuScene.Load();
            // 95 goes in second and pushes 70 out; longScore becomes 3085 + 95 = 3180.
            EndGame(95);
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Enumerable.Range(0, 5).Select(i => Cell("Rank" + i, 0)));
            Assert.Equal(new[] { 100, 95, 90, 85, 80 }, Saved());
            Assert.Equal("2", Cell("MyRank", 0));
            Assert.Equal(3180, VRConfig.longScore);

            // 승급 창: UI_TouchEvent가 등급을 ELITE로 고정하니 등급이 오를 수 없다
            Assert.Equal((int)ePassLevel.ELITE, VRConfig.grade);
            Assert.False(Ranking.Find("Popup").gameObject.activeSelf);
            Assert.Empty(Host.Exceptions);
        }
    }
}
