using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Player;

namespace VirtualBarista.Tests
{
    public class MenuTests : GameTest
    {
        static bool Active(string path) { return GameObject.Find(path) != null; }

        [Fact]
        public void MenuSessionPause()
        {
            GameMgr mgr = MenuScene.Load();
            Assert.Equal("Student", VRConfig.nickname);
            Assert.Equal(0, PlayerPrefs.GetInt("playmode", -1));
            Assert.Equal(0, PlayerPrefs.GetInt("gametype", -1));
            Assert.Equal(3000, PlayerPrefs.GetInt("Student_score"));
            Assert.Equal((int)ePassLevel.ELITE, PlayerPrefs.GetInt("Student_grade", -1));
            Assert.Equal(3000, VRConfig.longScore);
            Assert.True(Active("UI_TouchEvent/UI/Menu"));

            Click("UI_TouchEvent/UI/Menu/BtnSolo");
            Assert.False(Active("UI_TouchEvent/UI/Menu"));
            Assert.True(Active("UI_TouchEvent/UI/Solo"));
            Click("UI_TouchEvent/UI/Solo/BtnBack");
            Click("UI_TouchEvent/UI/Menu/BtnThema");
            Assert.True(Active("UI_TouchEvent/UI/ThemaSelect"));
            Click("UI_TouchEvent/UI/ThemaSelect/BtnBack");
            Click("UI_TouchEvent/UI/Menu/BtnSetting");
            Assert.True(Active("UI_TouchEvent/UI/Setting"));
            Assert.False(Active("UI_TouchEvent/UI/Menu"));

            // 일시정지: 닫기, 종료 확인에서 아니오, 메뉴로
            mgr.TogglePause();
            Host.Step();
            Touch("PausePanel/PopPause/i_CloseBtn");
            Assert.False(mgr.pause.activeSelf);
            mgr.TogglePause();
            Touch("PausePanel/PopPause/i_ExitBtn");
            Assert.Equal(1f, GameObject.Find("PausePanel/PopClose").GetComponent<CanvasGroup>().alpha);
            Touch("PausePanel/PopClose/i_no");
            Host.Run(0.5f);
            Assert.Equal(1f, GameObject.Find("PausePanel/PopPause").GetComponent<CanvasGroup>().alpha);
            Assert.True(GameObject.Find("PausePanel/PopPause/i_ExitBtn").GetComponent<Collider>().enabled);
            Assert.False(Host.QuitRequested);

            var room = new GameObject("Room");
            Touch("PausePanel/PopPause/i_returnMenu");
            Assert.False(mgr.pause.activeSelf);
            Host.Run(4f);
            Assert.False(room);
            Assert.True(Active("UI_TouchEvent/UI/Menu"));
            Assert.Equal(-1, VRConfig.gamemode);
            Assert.Empty(Host.Exceptions);

            mgr.TogglePause();
            Touch("PausePanel/PopPause/i_ExitBtn");
            Touch("PausePanel/PopClose/i_yes");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void HealingMode()
        {
            GameMgr mgr = MenuScene.Load();
            AudioSource bgm = (AudioSource)MenuScene.Sound.Get("audioSourceBGM");
            Click("UI_TouchEvent/UI/Menu/BtnThema");
            Click("UI_TouchEvent/UI/ThemaSelect/BtnHealing1");
            Assert.Equal(5, VRConfig.gamemode);
            Host.Run(6f);
            Assert.True(bgm.isPlaying);
            Assert.Equal("Beach00", bgm.clip.name);
            Click("World/BtnNextTrack");
            Host.Run(1.1f);
            Assert.Equal("Beach01", bgm.clip.name);
            Host.Run(31f);
            Assert.Equal("Beach02", bgm.clip.name);

            mgr.TogglePause();
            Touch("PausePanel/PopPause/i_returnMenu");
            Host.Run(5f);
            Assert.False(MenuScene.Sound.isHealingMode);
            Assert.Equal("Bgm01", bgm.clip.name);
            Assert.True(Active("UI_TouchEvent/UI/Menu"));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void Options()
        {
            MenuScene.Load();
            Click("UI_TouchEvent/UI/Menu/BtnSetting");
            Assert.True(GameObject.Find("UI_TouchEvent/UI/Setting/GroupSFX/Off/Selected") != null);
            Click("UI_TouchEvent/UI/Setting/GroupSFX/On/Btn");
            Click("UI_TouchEvent/UI/Setting/BtnOnline/BtnOnlinePress");
            Click("UI_TouchEvent/UI/Setting/BtnUnlimit/BtnUnlimitPress");
            Click("UI_TouchEvent/UI/Setting/BtnSilsipMode/Press");
            Assert.Equal("시연 OFF", GameObject.Find("UI_TouchEvent/UI/Setting/BtnSilsipMode/Text").GetComponent<TMPro.TextMeshPro>().text);
            Click("UI_TouchEvent/UI/Setting/BtnSave");
            Assert.False(Active("UI_TouchEvent/UI/Setting"));

            // 다시 시작: 같은 PlayerPrefs 파일로 씬을 새로 불러온다
            Host.Reset();
            VRConfig.playmode = VRConfig.gametype = 0;
            MenuScene.Load();
            Assert.Equal(1, VRConfig.playmode);
            Assert.Equal(1, VRConfig.gametype);
            Assert.Equal(0, PlayerPrefs.GetInt("silsiptype", -1));
            Click("UI_TouchEvent/UI/Menu/BtnSetting");
            Assert.True(Active("UI_TouchEvent/UI/Setting/GroupSFX/On/Selected"));
            Assert.True(Active("UI_TouchEvent/UI/Setting/GroupBGM/Off/Selected"));
            Assert.Empty(Host.Exceptions);
        }
    }
}
