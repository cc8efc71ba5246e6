// The clean-up station of the practice room (x 50–59): knock box, the porter filter's sponge (and the filter's wipe trigger), the table to wipe; the filter and group head are the espresso station's.
using UnityEngine;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        /// <summary>
        /// Relies on Espresso having filled arrObj first, since the filter and left group head come
        /// from there.
        /// </summary>
        static partial void Clean()
        {
            PorterFilter_Renew filter = arrObj[(int)ObjectInfo.PorterFilter].GetComponent<PorterFilter_Renew>();

            // 넉박스: 필터를 두드려 찌꺼기를 턴다
            Knock_Trigger knock = Trigger<Knock_Trigger>("KnockBox", root, new Vector3(50f, 0f, 0f), 0.3f);
            knock.Set("objGoal", filter.gameObject).Set("triggerState", Themes(ThemaInfo.CleanUp));
            Obj("Effect", knock.transform, false);

            // 스펀지와, 필터 안을 닦는 트리거 (필터의 자식: 부모의 PorterFilter_Renew를 찾는다)
            Sponge_Porter sponge = Item<Sponge_Porter>("Sponge_Porter", root, Themes(ThemaInfo.CleanUp), new Vector3(52f, 0f, 0f));
            sponge.gameObject.AddComponent<MeshFilter>();
            sponge.Set("meshRender", new[] { new Mesh { name = "Sponge" }, new Mesh { name = "SpongeWet" } });
            // A child of the filter, so it moves with the filter.
            Trigger<PorterFilter_Trigger>("SpongeTrigger", filter.transform, new Vector3(0f, 0.2f, 0f)).Set("objGoal", sponge.gameObject);

            // 테이블과 닦는 트리거
            GameObject table = Obj("CleanTable", root);
            table.transform.localPosition = new Vector3(54f, 0f, 0f);
            Obj("Effect", table.transform, false); Obj("Success", table.transform, false);
            ThrowObject_Renew tableObj = table.AddComponent<ThrowObject_Renew>();
            CleanTable_Trigger wipe = Trigger<CleanTable_Trigger>("CleanTable_Trigger", table.transform, Vector3.zero, 0.5f);
            wipe.Set("objGoal", sponge.gameObject).Set("porterfilter", filter);
            // Slot 33 is fixed by number, not by an ObjectInfo name.
            Slot(33, wipe);

            Hint<CleanUp>(CleanUp_Info.GroupHead_Left, arrObj[(int)ObjectInfo.GroupHead_Left].GetComponent<ThrowObject_Renew>());
            // The knock box gets a ThrowObject_Renew here only so its hint can point at it.
            Hint<CleanUp>(CleanUp_Info.KnockBox, knock.gameObject.AddComponent<ThrowObject_Renew>());
            Hint<CleanUp>(CleanUp_Info.Sponge_Porter, sponge);
            Hint<CleanUp>(CleanUp_Info.PorterFilter, filter);
            Hint<CleanUp>(CleanUp_Info.CleanTable, tableObj);
        }
    }
}
