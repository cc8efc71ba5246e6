/*
 * Checks the demonstration path for the cappuccino recipe. With the demonstration switched on in
 * the settings, choosing recipe 5 opens an animated room. The test calls that room's animation
 * event handlers directly and checks the narration, espresso gauge, steam lever and nozzle. It
 * then checks the replay window, which can rebuild the demonstration or go on to practice of the
 * same theme. Finally the setting is toggled off again, and picking the recipe must go straight
 * into practice with no animated room.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class DemonstrationTests : GameTest
    {
        /// <summary>
        /// Text currently shown on the study UI's screen label.
        /// </summary>
        static string Screen { get { return GameObject.Find("GameManager/StudyUI/ScreenText").GetComponent<TextMeshProUGUI>().text; } }
        /// <summary>
        /// Reads the sound manager's lstAudioClip member reflectively and indexes into it. This
        /// shows which narration set, demonstration or free practice, is loaded.
        /// </summary>
        static AudioClip Narration(int i) { return ((AudioClip[])MenuScene.Sound.Get("lstAudioClip"))[i]; }

        static GameMgr PickCappuccino()
        {
            GameMgr mgr = MenuScene.Load();
            AniRoomPrefab.Register();
            // 설정의 실습 방식 토글로 시연을 켜거나 끄고 저장하면 메뉴로 돌아온다
            Click("UI_TouchEvent/UI/Menu/BtnSetting");
            // The practice-mode button is a toggle. The first call turns the demonstration on, and
            // the call made after Host.Reset turns it off again, leaving playmode 0.
            Click("UI_TouchEvent/UI/Setting/BtnSilsipMode/Press");
            Click("UI_TouchEvent/UI/Setting/BtnSave");
            Click("UI_TouchEvent/UI/Menu/BtnSolo");
            Click("UI_TouchEvent/UI/Solo/BtnRecipe5");
            return mgr;
        }

        [Fact]
        public void Demonstration()
        {
            GameMgr mgr = PickCappuccino();
            // Gamemode 0 is the demonstration. Practice is 2, as the asserts after NextFreeStudy
            // show.
            Assert.Equal(0, VRConfig.gamemode);
            Host.Run(2.5f);
            AniRoom room = GameObject.Find("Ani_Room").GetComponent<AniRoom>();
            // The animator's ThemaNo follows the recipe number picked from the Solo menu.
            Assert.Equal(5, room.GetComponent<Animator>().GetInteger("ThemaNo"));
            Assert.Equal("시연 중", Screen);
            Assert.Same(Resources.Load<AudioClip>("Sound/Korean/Thema/Cappuccino/Step03"), Narration(3));

            // 클립의 애니메이션 이벤트: 나레이션, 에스프레소 추출, 스팀 레버와 노즐
            room.PlaySound(1);
            Assert.Equal(1, mgr.nCurStepNo);
            // audioEffect3 is the looping effect source. The asserts track whether it plays
            // between the matching PlayRepeatEffect and StopRepeatEffect calls.
            AudioSource loop = (AudioSource)MenuScene.Sound.Get("audioEffect3");
            room.PlayRepeatEffect((int)SoundEffect.EspresoMachine);
            Assert.True(loop.isPlaying);
            room.GetCoffee();
            room.FillEspreso();
            Host.Run(1f);
            Image fill = room.transform.Find("Gauge/Fill").GetComponent<Image>();
            Text ml = room.transform.Find("Gauge/Ml").GetComponent<Text>();
            // One second into filling, the gauge must sit between 0.25 and 0.3, and the label must
            // show a millilitre value.
            Assert.InRange(fill.fillAmount, 0.25f, 0.3f);
            Assert.EndsWith("ml", ml.text);
            foreach (string cup in new[] { "EspresoCup_Left", "EspresoCup_Right" })
                Assert.True(room.transform.Find(cup).GetComponent<EspresoCup_Renew>().GetCoffee());
            Host.Run(3f);
            // Three more seconds finish the fill. The flag drops and the millilitre label is
            // cleared to empty.
            Assert.False(room.isFillCup);
            Assert.Equal("", ml.text);
            room.StopRepeatEffect((int)SoundEffect.EspresoMachine);
            Assert.False(loop.isPlaying);

            Pitcher pitcher = room.transform.Find("SteamPitcher").GetComponent<Pitcher>();
            GameObject steam = room.transform.Find("SteamNozzle/Steam").gameObject;
            // Nozzle and Switch each toggle their state. Calling both once raises the nozzle,
            // turns the lever on and starts the steam and the loop; calling both again turns
            // everything off.
            room.Nozzle();
            room.Switch();
            room.PlaySound(2);
            Assert.True(pitcher.GetCheckState(PitcherState.Nozzle_Up | PitcherState.Lever_On));
            Assert.True(steam.activeSelf);
            Assert.True(loop.isPlaying);
            room.Switch();
            room.Nozzle();
            Assert.False(pitcher.GetCheckState(PitcherState.Lever_On));
            Assert.False(pitcher.GetCheckState(PitcherState.Nozzle_Up));
            Assert.False(steam.activeSelf);
            Assert.False(loop.isPlaying);

            // 다시보기 창: 시연 반복
            room.ShowReplay();
            // The replay window swaps the ShowScreen panel for the Replay panel.
            Assert.True(VRConfig.isShowReplay);
            Assert.NotNull(GameObject.Find("GameManager/StudyUI/Replay"));
            Assert.Null(GameObject.Find("GameManager/StudyUI/ShowScreen"));
            Click("GameManager/StudyUI/Replay/BtnReplay");
            Host.Step();
            // This relies on Unity's bool conversion: a destroyed room compares as false, so the
            // replay button tore the room down.
            Assert.False(room);
            Assert.Null(GameObject.Find("GameManager/StudyUI/Replay"));
            // Six seconds allows a new Ani_Room to be built. That is why the variable is looked up
            // again, with the same theme and mode.
            Host.Run(6f);
            room = GameObject.Find("Ani_Room").GetComponent<AniRoom>();
            Assert.Equal(0, VRConfig.gamemode);
            Assert.Equal(5, room.GetComponent<Animator>().GetInteger("ThemaNo"));
            Assert.Equal("시연 중", Screen);

            // 시연 끝: 같은 테마의 실습으로
            room.ShowReplay();
            // NextFreeStudy leaves the demonstration for practice of the same theme. The narration
            // list switches to the Free clip set.
            room.NextFreeStudy();
            Host.Run(1.1f);
            Assert.Equal(2, VRConfig.gamemode);
            Assert.False(room);
            Assert.Null(GameObject.Find("GameManager/StudyUI/Replay"));
            Assert.Equal("실습 중", Screen);
            Assert.Same(Resources.Load<AudioClip>("Sound/Korean/Free/Thema/Cappuccino/Free00"), Narration(0));
            Assert.Empty(Host.Exceptions);

            // 시연을 끄고 (playmode 0) 같은 레시피를 고르면 곧바로 실습
            Host.Reset();
            PickCappuccino();
            // After the setting is toggled off the mode goes briefly to 1, then to 2 once about
            // 1.5 seconds have passed, and no animated room is ever made.
            Assert.Equal(0, VRConfig.playmode);
            Assert.Equal(1, VRConfig.gamemode);
            Host.Run(1.5f);
            Assert.Equal(2, VRConfig.gamemode);
            Assert.Null(GameObject.Find("Ani_Room"));
            Assert.Equal("실습 중", Screen);
            Assert.Same(Resources.Load<AudioClip>("Sound/Korean/Free/Thema/Cappuccino/Free00"), Narration(0));
            Assert.Empty(Host.Exceptions);
        }
    }
}
