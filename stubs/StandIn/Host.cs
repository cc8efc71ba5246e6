// The stand-in's own control surface: plays Unity's player loop, scene list, asset database and trigger physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static partial class Host
    {
        /// <summary>
        /// Simulates Unity's frame loop for the code it hosts. Scenes, resources, behaviours and
        /// colliders register here. Each Step advances time by FrameTime and, through reflection,
        /// runs Start, FixedUpdate, trigger messages, Update, coroutines, Invoke calls and
        /// LateUpdate. It then carries out due Destroy calls and any deferred scene load. Reset
        /// empties all of this shared state, the clock and the input.
        /// </summary>
        public const float FrameTime = 0.02f;
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<long> touching = new HashSet<long>();
        static int building, pendingScene = -1;
        static bool inStep;

        public static bool Building { get { return building > 0; } }
        // 화면 대신 콘솔: 켜면 TextMeshPro 글자가 바뀔 때마다 출력한다 (example)
        public static bool EchoText;
        public static bool QuitRequested { get; internal set; }
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static int ActiveSceneIndex { get; private set; } = -1;
        public static string ActiveSceneName { get; private set; } = "";

        #region 씬
        public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

        internal static int SceneIndex(string name)
        {
            foreach (var s in scenes) if (s.Value.Key == name) return s.Key;
            return -1;
        }

        internal static void RequestScene(int index)
        {
            if (!scenes.ContainsKey(index)) { Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings"); return; }
            // Outside Step the scene is replaced at once, whereas Unity's SceneManager.LoadScene
            // completes on the next frame. Inside Step the request waits until the step ends, and
            // a later request in the same step replaces an earlier one.
            if (inStep) pendingScene = index; else LoadNow(index);
        }

        static void LoadNow(int index)
        {
            foreach (GameObject g in roots.ToArray()) if (!g.dontDestroy) DestroyNow(g);
            pendingDestroy.RemoveAll(p => !p.Key);
            ActiveSceneIndex = index;
            ActiveSceneName = scenes[index].Key;
            Build(scenes[index].Value);
            SceneLoaded?.Invoke(index, ActiveSceneName);
        }
        public static event Action<int, string> SceneLoaded;

        // 빌드 중에는 Awake/OnEnable을 미루고, 끝난 뒤 부모부터 호출한다 (직렬화 필드가 먼저 채워지는 것과 같다)
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) foreach (GameObject g in roots.ToArray()) if (g && g.activeInHierarchy) ActivateTree(g);
        }
        #endregion

        #region 에셋
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject g) MarkPrefab(g);
            resources[Norm(path)] = asset;
        }
        static string Norm(string path) { return path.Replace('\\', '/').Trim('/'); }
        internal static Object LoadResource(string path, Type type)
        {
            Object o;
            if (!resources.TryGetValue(Norm(path), out o)) return null;
            if (type == null || type.IsInstanceOfType(o)) return o;
            return o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
        }
        internal static Object[] LoadAllResources(string folder, Type type)
        {
            string f = Norm(folder);
            return resources.Where(r => Folder(r.Key) == f && (type == null || type.IsInstanceOfType(r.Value)))
                            .OrderBy(r => r.Value.name, StringComparer.Ordinal).Select(r => r.Value).ToArray();
        }
        static string Folder(string path) { int i = path.LastIndexOf('/'); return i < 0 ? "" : path.Substring(0, i); }

        static void MarkPrefab(GameObject g)
        {
            RemoveRoot(g);
            foreach (Transform t in g.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isPrefab = true;
                foreach (Component c in t.gameObject.components) { if (c is MonoBehaviour mb) behaviours.Remove(mb); if (c is Collider col) colliders.Remove(col); }
            }
        }
        #endregion

        #region 오브젝트 등록과 생명주기
        internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }
        internal static IEnumerable<MonoBehaviour> Behaviours() { return behaviours.ToArray(); }
        internal static void AddRoot(GameObject g) { if (!g.isPrefab && !roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

        internal static void Register(Component c)
        {
            if (c.gameObject.isPrefab) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider col) colliders.Add(col);
        }

        internal static void OnAdded(Component c)
        {
            if (c.transform.parent != null && c.transform.parent.gameObject.isPrefab) c.gameObject.isPrefab = true;
            Register(c);
            if (!Building && c is Behaviour b && c.gameObject.activeInHierarchy) Activate(b);
        }

        internal static void Activate(Behaviour b)
        {
            if (Building || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.onEnableSent && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnableSent = true; Call(b, "OnEnable"); }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.onEnableSent) return;
            b.onEnableSent = false;
            Call(b, "OnDisable");
        }

        internal static void ActivateTree(GameObject g)
        {
            if (Building || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) if (c is Behaviour b) Activate(b);
            foreach (Transform ch in g.transform.children.ToArray()) ActivateTree(ch.gameObject);
        }

        internal static void DeactivateTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c is Behaviour b) Disable(b);
            }
            foreach (Transform ch in g.transform.children.ToArray()) DeactivateTree(ch.gameObject);
        }

        internal static void ScheduleDestroy(Object o, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                DeactivateTree(g);
                var all = g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
                if (g.transform.parent != null) g.transform.SetParentRaw(null);
                roots.Remove(g);
                foreach (GameObject x in all) { foreach (Component c in x.components) Forget(c); x.destroyed = true; }
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c is Behaviour b) { Disable(b); if (b.awoken) Call(b, "OnDestroy"); }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); mb.coroutines.Clear(); mb.invokes.Clear(); }
            if (c is Collider col) colliders.Remove(col);
        }
        #endregion

        #region 리플렉션 호출
        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, bool oneArgOk)
        {
            var key = (type, name, oneArgOk);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(F))
                    if (m.Name == name && !m.IsGenericMethodDefinition && (m.GetParameters().Length == 0 || (oneArgOk && m.GetParameters().Length == 1))) { found = m; if (m.GetParameters().Length == 0) break; }
            methodCache[key] = found;
            return found;
        }

        internal static object Invoke(object target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { Coerce(arg, m.GetParameters()[0].ParameterType) }); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); return null; }
        }
        static object Coerce(object arg, Type t)
        {
            if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsEnum && !(arg.GetType().IsEnum)) return Enum.ToObject(t, arg);
            return arg;
        }

        static void Call(Component c, string name)
        {
            if (!(c is MonoBehaviour mb)) return;
            MethodInfo m = FindMethod(c.GetType(), name, false);
            if (m == null) return;
            object r = Invoke(c, m, null);
            if (r is IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, true);
            if (m == null) return false;
            Invoke(mb, m, arg);
            return true;
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, true);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return null; }
            return Invoke(mb, m, arg);
        }

        internal static string IteratorMethodName(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            return n.StartsWith("<") && n.IndexOf('>') > 1 ? n.Substring(1, n.IndexOf('>') - 1) : n;
        }

        public static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
        #endregion

        #region 프레임
        public sealed class InvokeEntry
        {
            internal readonly string method; internal float time; internal readonly float repeat;
            internal InvokeEntry(string method, float time, float repeat) { this.method = method; this.time = time; this.repeat = repeat; }
        }

        public static void Step()
        {
            inStep = true;
            try
            {
                Time.Advance(FrameTime);
                InputStepBegin();
                RunStarts();
                if (Time.timeScale > 0f)
                {
                    // FixedUpdate runs exactly once per Step while timeScale is positive, in step
                    // with the frame. Unity instead runs it zero or more times per frame as
                    // fixed-timestep time accrues.
                    ForEach(b => Call(b, "FixedUpdate"));
                    RunCoroutines(Coroutine.Phase.Fixed);
                }
                TriggerPass();
                RunStarts();
                ForEach(b => Call(b, "Update"));
                RunCoroutines(Coroutine.Phase.Frame);
                RunInvokes();
                ForEach(b => Call(b, "LateUpdate"));
                RunCoroutines(Coroutine.Phase.EndOfFrame);
                foreach (var p in pendingDestroy.ToArray())
                    if (p.Value <= Time.time) { pendingDestroy.Remove(p); DestroyNow(p.Key); }
            }
            finally { inStep = false; }
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadNow(s); }
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - FrameTime * 0.5f;
            float endReal = Time.realtimeSinceStartup + seconds - FrameTime * 0.5f;
            while (Time.timeScale > 0f ? Time.time < end : Time.realtimeSinceStartup < endReal) Step();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Step(); }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.awoken; }

        static void ForEach(Action<MonoBehaviour> a)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b) && b.started) a(b);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
        }

        static void RunCoroutines(Coroutine.Phase phase)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy || b.coroutines.Count == 0) continue;
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (!b.destroyed && b.gameObject.activeInHierarchy && c.Ready(phase)) c.Advance();
            }
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.invokes.Count == 0) continue;
                foreach (InvokeEntry e in b.invokes.ToArray())
                {
                    if (b.destroyed || e.time > Time.time || !b.invokes.Contains(e)) continue;
                    if (e.repeat < 0f) b.invokes.Remove(e); else e.time += Math.Max(e.repeat, FrameTime);
                    CallByName(b, e.method, null);
                }
            }
        }
        #endregion

        #region 트리거
        /// <summary>
        /// Triggers are found by overlap of axis-aligned bounds, not collider shapes, and need no
        /// Rigidbody on either collider. Unity uses the real shapes and sends trigger messages only
        /// when a Rigidbody is involved. Here the pass runs once per Step, even while timeScale is
        /// zero, rather than with physics updates.
        /// </summary>
        static void TriggerPass()
        {
            var live = colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
            var bounds = live.ToDictionary(c => c, c => c.bounds);
            var bodies = live.ToDictionary(c => c, c => c.attachedRigidbody);
            var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
            foreach (Collider t in live)
            {
                if (!t.isTrigger) continue;
                foreach (Collider o in live)
                {
                    if (o == t || (o.isTrigger && o.GetInstanceID() < t.GetInstanceID())) continue;
                    if (o.gameObject == t.gameObject) continue;
                    Rigidbody ra = bodies[t], rb = bodies[o];
                    if (ra != null && ra == rb) continue;
                    if (!bounds[t].Intersects(bounds[o])) continue;
                    now[Key(t, o)] = new KeyValuePair<Collider, Collider>(t, o);
                }
            }
            var gone = touching.Where(k => !now.ContainsKey(k)).ToList();
            foreach (long k in gone)
            {
                touching.Remove(k);
                Collider a = ById(live, (int)(k >> 32)), b = ById(live, (int)(k & 0xffffffff));
                if (a != null && b != null) Send(a, b, "OnTriggerExit");
            }
            foreach (var p in now)
            {
                bool isNew = touching.Add(p.Key);
                Send(p.Value.Key, p.Value.Value, isNew ? "OnTriggerEnter" : "OnTriggerStay");
            }
        }
        static long Key(Collider a, Collider b)
        {
            int x = Math.Min(a.GetInstanceID(), b.GetInstanceID()), y = Math.Max(a.GetInstanceID(), b.GetInstanceID());
            return ((long)x << 32) | (uint)y;
        }
        static Collider ById(List<Collider> l, int id) { foreach (Collider c in l) if (c.GetInstanceID() == id) return c; return null; }
        static void Send(Collider a, Collider b, string msg)
        {
            Deliver(a.gameObject, msg, b);
            Deliver(b.gameObject, msg, a);
        }
        static void Deliver(GameObject g, string msg, Collider other)
        {
            if (!g || !other) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken && g.activeInHierarchy)
                {
                    MethodInfo m = FindMethod(mb.GetType(), msg, true);
                    if (m != null) Invoke(mb, m, other);
                }
        }
        #endregion

        // 테스트 사이: 모든 오브젝트, 에셋, 씬, 시간, 입력을 처음 상태로
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) { try { DestroyNow(g); } catch (Exception) { } }
            roots.Clear(); behaviours.Clear(); colliders.Clear(); resources.Clear(); scenes.Clear();
            pendingDestroy.Clear(); touching.Clear(); Exceptions.Clear(); OneShots.Clear();
            pendingScene = -1; building = 0; inStep = false;
            ActiveSceneIndex = -1; ActiveSceneName = "";
            QuitRequested = false;
            Time.ResetClock();
            ResetInput();
        }
    }
}
