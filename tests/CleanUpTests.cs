/*
 * Plays the clean-up practice theme and checks that each step's hint appears and clears in order.
 * The filter is knocked out in the knock box and wiped with the sponge. It is then locked back
 * into the group head, and finally the table is wiped until the theme ends with 100 points. The
 * Rub helper imitates repeated wiping or knocking by moving an object into a trigger and back
 * again.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static VirtualBarista.Tests.Barista;
using static VirtualBarista.Tests.Player;
using PorterCleanState = PorterFilter_Renew.PorterCleanState;

namespace VirtualBarista.Tests
{
    public class CleanUpTests : GameTest
    {
        /// <summary>
        /// A part counts as hinted when its child named Effect is active.
        /// </summary>
        static bool Hinted(string path) { return Part(path + "/Effect").activeSelf; }

        // 물건을 트리거에 넣었다 빼기를 n번
        static void Rub(GameObject obj, GameObject target, int n)
        {
            // The object goes back to its start position and one frame is stepped after each pass.
            // This way every MoveTo is a fresh entry into the target.
            Vector3 home = obj.transform.position;
            for (int i = 0; i < n; i++) { MoveTo(obj, target); obj.transform.position = home; Host.Step(); }
        }

        [Fact]
        public void CleanUp()
        {
            GameMgr mgr = Barista.StartPractice(8);
            Assert.IsType<CleanUp>(mgr.nCurThema);
            PorterFilter_Renew filter = Barista.Filter;
            GameObject porter = filter.gameObject, sponge = Part("Sponge_Porter"), table = Part("CleanTable/CleanTable_Trigger");
            Assert.True(Hinted("PorterFilter"));
            Assert.True(Part("PorterFilter/Coffee").activeSelf);

            // 필터를 닦기 전에 테이블을 닦으면 세지 않는다
            Grab(sponge);
            // These three wipes happen before the filter is clean. Later the table needs all of 8
            // plus 1 wipes to finish, which shows these three were not counted.
            Rub(sponge, table, 3);
            Release(sponge);

            // 넉박스에 네 번 두드려 찌꺼기를 턴다
            Grab(porter);
            Assert.True(Hinted("KnockBox"));
            // Four knocks empty the grounds. After that the Coffee child is hidden, the knock-box
            // flag is set, and the hint moves on to the sponge.
            Rub(porter, Part("KnockBox"), 4);
            Assert.False(Part("PorterFilter/Coffee").activeSelf);
            Assert.True(filter.GetEmptyKnockBox());
            Assert.True(Hinted("Sponge_Porter"));

            // 스펀지로 필터를 세 번 닦고 그룹헤드에 끼운다
            Grab(sponge);
            Rub(sponge, Part("PorterFilter/SpongeTrigger"), 3);
            // The combined flag shows that both the knock and the sponge wipe were recorded before
            // the filter is put back.
            Assert.True(filter.GetCheckState(PorterCleanState.ThrowCoffee | PorterCleanState.CleanPorter));
            Assert.True(Hinted("EspressoMachine/GroupHead_Left"));
            MoveTo(porter, Part("EspressoMachine/GroupHeadTrigger"));
            Release(porter);
            Assert.True(filter.GetCheckState(PorterFilterState.InMachine));
            Assert.False(Hinted("EspressoMachine/GroupHead_Left"));

            // 스펀지를 다시 잡으면 테이블: 아홉 번째 닦기가 테마를 끝낸다
            Release(sponge);
            Grab(sponge);
            Assert.True(Hinted("CleanTable"));
            Rub(sponge, table, 8);
            Assert.False(ResultShown);
            // The ninth wipe is the one that ends the theme: after eight wipes no result is shown
            // yet.
            Rub(sponge, table, 1);
            Assert.True(ResultShown);
            Assert.False(Hinted("CleanTable"));
            Assert.Equal(100, mgr.nGameScore);
            Assert.Empty(Host.Exceptions);
        }
    }
}
