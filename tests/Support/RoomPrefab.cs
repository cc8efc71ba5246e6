// The practice room prefab "Thema/Room" as its asset would hold it: ObjectManager with arrObj in ObjectInfo's order, "Study" with the theme managers, the result board, and the stations (one file each: RoomPrefab.<Station>.cs).
using System;
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using Oculus.Interaction;
using static VirtualBarista.Tests.Inspector;

namespace VirtualBarista.Tests
{
    public static partial class RoomPrefab
    {
        /// <summary>
        /// Slots is the length of arrObj. Build's final loop fills the gaps for every index below
        /// it that ObjectInfo defines.
        /// </summary>
        public const int Slots = 49;
        /// <summary>
        /// arrObj, root, study and managers are static and shared by every station method. Build
        /// resets them, so only one room can be built at a time.
        /// </summary>
        static GameObject[] arrObj;
        static Transform root, study;
        static readonly Dictionary<Type, ThemaMgr> managers = new Dictionary<Type, ThemaMgr>();

        /// <summary>
        /// This overload registers the room under "Thema/Room" with the root object named "Room".
        /// </summary>
        public static GameObject Register() { return Register("Thema/Room", "Room"); }

        /// <summary>
        /// The prefab is built inside Host.Build's callback. The method returns whatever that
        /// callback assigned by the time Host.Build returns.
        /// </summary>
        public static GameObject Register(string path, string name)
        {
            GameObject prefab = null;
            Host.Build(() =>
            {
                prefab = Build(name);
                Host.AddResource(path, prefab);
            });
            return prefab;
        }

        static GameObject Build(string name)
        {
            root = Obj(name).transform;
            ObjectManager om = root.gameObject.AddComponent<ObjectManager>();
            arrObj = new GameObject[Slots];
            // The deco and learning arrays are empty, and the two cup-position arrays hold 4 and 2
            // null transforms.
            om.Set("renderDeco", new Renderer[0]).Set("texDeco", new Texture[0]).Set("txtLearning", new TextMeshPro[0]);
            om.Set("pos_MachineCup", new Transform[4]).Set("pos_DispenserCup", new Transform[2]);
            om.tranGuest = Obj("Guest", root).transform;

            // 붓는 레이가 찾는 바닥 (레이어 9), 방 전체 아래
            GameObject floor = Obj("FloorBase", root);
            // The floor is put on layer 9 for the pour raycast.
            floor.layer = 9;
            floor.transform.localPosition = new Vector3(45f, -5f, 0f);
            // The 110-wide box centred at x 45 reaches from x −10 to 100, covering every station
            // from 30 to 79; at y −5 it lies below them all.
            floor.AddComponent<BoxCollider>().size = new Vector3(110f, 1f, 20f);

            study = Obj("Study", root).transform;
            // Clearing the map means arrThemas below holds only the managers made for this build.
            managers.Clear();
            Manager<Espreso>("Espreso"); Manager<Steaming>("Steaming"); Manager<Americano_Hot>("Americano_Hot");
            Manager<Cappuchino>("Cappuchino"); Manager<CaramelM>("Caramel"); Manager<CafeMocha>("CafeMocha");
            Manager<Learning>("Learning"); Manager<Americano_Ice>("Americano_Ice"); Manager<CleanUp>("CleanUp");
            Manager<Washing>("Washing"); Manager<Order>("Order");
            Room room = root.gameObject.AddComponent<Room>();
            // arrThemas is taken from the managers just registered.
            room.arrThemas = new List<ThemaMgr>(managers.Values).ToArray();
            room.Set("objGirlHat", Obj("GirlHat", root, false));

            // 결과 보드: 실습마다 방과 함께 새로 생긴다
            GameResult result = Add<GameResult>("GameResult", root);
            result.Set("objEffect", Obj("Effect", result.transform, false)).Set("objStar", Obj("Star", result.transform, false));
            var clips = new AnimationClip[5];
            for (int i = 0; i < 5; i++) clips[i] = new AnimationClip("Star" + (i + 1), 1f);
            result.Set("arrAniClip", clips).Set("anim", result.gameObject.AddComponent<Animation>());

            // Order matters here. Wash needs the Washing manager made above, and Tour finds
            // EspressoMachine, SteamLever, SteamNozzle and PorterFilter by path, so it runs after
            // the stations that build them.
            Espresso(); Milk(); Mug(); Ice(); Clean(); Wash(); Pos(); Tour(); Exam();
            // 이 테스트가 다루지 않는 스테이션의 칸: 힌트만 보이는 자리
            for (int i = 0; i < Slots; i++)
                if (arrObj[i] == null && Enum.IsDefined(typeof(ObjectInfo), i)) arrObj[i] = Spot(((ObjectInfo)i).ToString(), null, new Vector3(0f, -50f, 0f)).gameObject;
            // arrObj is handed to ObjectManager only after every station has filled its slots.
            om.Set("arrObj", arrObj);
            return root.gameObject;
        }

        // 각 스테이션이 자기 파일에서 채운다
        static partial void Espresso();
        static partial void Tour();
        static partial void Milk();
        static partial void Mug();
        static partial void Ice();
        static partial void Clean();
        static partial void Wash();
        static partial void Pos();
        static partial void Exam();

        /// <summary>
        /// Every manager tries to get a 25-entry list of nulls as lstHintObj. A manager without
        /// that field throws MissingFieldException, which is caught so it is simply skipped. Any
        /// Hint index must stay below 25.
        /// </summary>
        static T Manager<T>(string name) where T : ThemaMgr
        {
            T m = Add<T>(name, study);
            foreach (string list in new[] { "lstHintObj" })
                try { m.Set(list, new List<ThrowObject_Renew>(new ThrowObject_Renew[25])); } catch (MissingFieldException) { }
            managers[typeof(T)] = m;
            return m;
        }

        /// <summary>
        /// Mgr throws KeyNotFoundException for a manager type Build did not add.
        /// </summary>
        public static T Mgr<T>() where T : ThemaMgr { return (T)managers[typeof(T)]; }

        // 테마 매니저의 힌트 목록 칸 (lstHintObj[(int)info])
        static void Hint<T>(object info, ThrowObject_Renew obj) where T : ThemaMgr
        {
            ((List<ThrowObject_Renew>)Mgr<T>().Get("lstHintObj"))[(int)info] = obj;
        }

        // ObjectManager.arrObj 칸
        static void Slot(ObjectInfo info, Component c) { arrObj[(int)info] = c.gameObject; }
        /// <summary>
        /// This overload is for slots given by raw number, such as 10, 25 and 27 to 32.
        /// </summary>
        static void Slot(int index, Component c) { arrObj[index] = c.gameObject; }

        /// <summary>
        /// Themes ORs one bit per theme. Example: values 0 and 2 give 1 | 4 = 5. No themes gives 0,
        /// so nothing can be grabbed; Tour instead uses −1 to set every bit.
        /// </summary>
        public static ThemaInfo_Bit Themes(params ThemaInfo[] themes)
        {
            ThemaInfo_Bit b = 0;
            foreach (ThemaInfo t in themes) b |= (ThemaInfo_Bit)(1 << (int)t);
            return b;
        }

        // 손으로 잡는 물건: Rigidbody, 콜라이더, Interactive_Object(권한, 소리, Grabbable), 효과 자식(Effect, Success, Guide)과 "Body" 렌더러
        static T Item<T>(string name, Transform parent, ThemaInfo_Bit pick, Vector3 pos) where T : ThrowObject_Renew
        {
            // A null parent puts the item directly under the room root.
            GameObject g = Obj(name, parent ?? root);
            g.transform.localPosition = pos;
            g.AddComponent<Rigidbody>();
            // The collider and the Effect, Success and Guide children exist before the component
            // is added.
            g.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
            Obj("Effect", g.transform, false); Obj("Success", g.transform, false); Obj("Guide", g.transform, false);
            Add<MeshRenderer>("Body", g.transform).sharedMaterial = Mat(name);
            T item = g.AddComponent<T>();
            // pickState holds the theme bits in which this item can be grabbed.
            item.Set("pickState", pick);
            g.AddComponent<Interactive_Object>();
            // grabbable is read only after Interactive_Object is added, so it finds a Grabbable
            // present by then.
            item.grabbable = g.GetComponent<Grabbable>();
            return item;
        }

        // 물건이 들어가면 반응하는 트리거 상자
        static T Trigger<T>(string name, Transform parent, Vector3 pos, float size = 0.1f) where T : Component
        {
            // A null parent puts the trigger under the room root.
            GameObject g = Obj(name, parent ?? root);
            g.transform.localPosition = pos;
            BoxCollider c = g.AddComponent<BoxCollider>();
            c.isTrigger = true;
            // The box is a cube; size 0.1 is used unless the caller gives another.
            c.size = Vector3.one * size;
            return g.AddComponent<T>();
        }
    }
}
