// Stand-in for the Unity engine (UnityEngine): the player loop a host drives. It builds scenes
// through the host's SceneBuilder, wakes and starts behaviours, steps frames (Start, FixedUpdate,
// Update, coroutines, animator events, OnGUI, end-of-frame destroys and scene loads), clones
// hierarchies for Instantiate as Unity's serializer does, and sends messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static int buildDepth;
        private static string pendingScene;
        private static AsyncOperation pendingLoad;

        internal static bool BuildingAsset;
        internal static bool Building { get { return buildDepth > 0; } }

        /// <summary>The host's part: creates the named scene's objects (Awake follows once it returns).</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Set by Application.Quit; the host ends the run after the frame.</summary>
        public static bool QuitRequested { get; set; }

        public static string CurrentScene { get; private set; }

        /// <summary>Where the game's Resources folder and the player's data folder are; loads PlayerPrefs.</summary>
        public static void Configure(string resourcesFolder, string dataFolder)
        {
            Resources.root = resourcesFolder;
            Resources.cache.Clear();
            Application.dataPath = dataFolder;
            Application.persistentDataPath = dataFolder;
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataFolder, "Resources", "Data"));
            PlayerPrefs.Load();
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void PressButton(string text) { GUI.Press(text); }
        public static void TypeText(int field, string text) { GUI.Type(field, text); }

        /// <summary>Forgets every object, coroutine and pending request (a fresh player).</summary>
        public static void Reset()
        {
            foreach (GameObject go in AllObjects().ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            pendingLoad = null;
            QuitRequested = false;
            buildDepth = 0;
            Time.time = 0f;
            Input.Clear();
            GUI.Clear();
        }

        /// <summary>Runs create with Awake deferred until the whole tree exists, then wakes it.</summary>
        public static void Build(Action create)
        {
            buildDepth++;
            try { create(); }
            finally { buildDepth--; }
            if (buildDepth == 0)
                foreach (GameObject root in roots.ToArray()) WakeUp(root);
        }

        /// <summary>Unloads the scene (but for DontDestroyOnLoad objects) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.keepOnLoad) DestroyNow(root);
            CurrentScene = name;
            Build(delegate { if (SceneBuilder != null) SceneBuilder(name); });
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingLoad = operation;
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Running())
                if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once a frame here, whatever deltaTime, unlike Unity, which
            // runs it on a fixed timestep zero or more times a frame; LateUpdate is never sent
            // here.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Running())
                    if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, message);
            foreach (CoroutineState c in coroutines.ToArray()) c.Tick(deltaTime);
            foreach (GameObject go in AllObjects().Where(g => g.activeInHierarchy).ToArray())
                foreach (Animator animator in go.GetComponents<Animator>()) animator.Advance(deltaTime);
            GUI.BeginFrame();
            // OnGUI is called once a frame here; Unity calls it once per GUI event, several times
            // a frame.
            foreach (MonoBehaviour b in Running())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "OnGUI");
            GUI.EndFrame();
            EndOfFrame();
            Input.Clear();
        }

        /// <summary>Sends a message to every running behaviour (OnApplicationPause and the like).</summary>
        public static void SendToAll(string methodName, object value)
        {
            foreach (MonoBehaviour b in Running())
                if (b.awoken && !b.destroyed) Call(b, methodName, value);
        }

        /// <summary>What the player does on quitting: OnApplicationQuit, then every object destroyed.</summary>
        public static void Shutdown()
        {
            SendToAll("OnApplicationQuit", null);
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
        }

        private static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (o is GameObject) DestroyNow((GameObject)o);
                else if (o is Component && !o.destroyed) DestroyComponent((Component)o);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation operation = pendingLoad;
                pendingScene = null;
                pendingLoad = null;
                LoadScene(name);
                if (operation != null) operation.Complete();
            }
        }

        private static IEnumerable<MonoBehaviour> Running()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToArray().SelectMany(Tree);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void WakeUp(GameObject go)
        {
            if (Building) return;
            foreach (GameObject g in Tree(go).ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.awoken) Awake(b);
            }
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            // No OnDisable is sent before OnDestroy here, unlike Unity.
            foreach (GameObject g in Tree(go).ToArray())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (b.awoken) Call(b, "OnDestroy");
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            foreach (GameObject g in Tree(go).ToArray())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken) Call(b, "OnDestroy");
            c.gameObject.components.Remove(c);
            c.destroyed = true;
            coroutines.RemoveAll(s => s.owner == c);
        }

        /// <summary>Calls a method by name (any visibility) with no argument or with value; a script's
        /// exception is printed and the frame goes on, as in Unity.</summary>
        internal static void Call(Component target, string methodName, object value = null)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName);
            if (method == null) return;
            try
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (value is string && parameters.Length == 1 && parameters[0].ParameterType != typeof(string))
                    value = Convert.ChangeType(value, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                method.Invoke(target, parameters.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + methodName + ")\n" + e.InnerException.StackTrace);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[key] = found;
            return found;
        }

        internal static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            CoroutineState state = new CoroutineState(owner, routine);
            if (state.Advance()) coroutines.Add(state);
            // This handle is not tied to the routine, so yielding it waits just one frame here,
            // whereas in Unity it waits until the started routine ends.
            return new Coroutine();
        }

        /// <summary>A routine that yields null (a frame), WaitForSeconds, AsyncOperation or WWW.</summary>
        internal sealed class CoroutineState
        {
            public readonly MonoBehaviour owner;
            private readonly IEnumerator routine;
            private object waitingFor;
            private float secondsLeft;

            public CoroutineState(MonoBehaviour owner, IEnumerator routine)
            {
                this.owner = owner;
                this.routine = routine;
            }

            public void Tick(float deltaTime)
            {
                if (owner.destroyed || !owner.gameObject.activeInHierarchy) { coroutines.Remove(this); return; }
                if (waitingFor is WaitForSeconds)
                {
                    secondsLeft -= deltaTime;
                    if (secondsLeft > 0f) return;
                }
                else if (waitingFor is AsyncOperation && !((AsyncOperation)waitingFor).isDone) return;
                else if (waitingFor is WWW && !((WWW)waitingFor).isDone) return;
                if (!Advance()) coroutines.Remove(this);
            }

            /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
            public bool Advance()
            {
                try
                {
                    if (!routine.MoveNext()) return false;
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + owner.GetType().Name + ")\n" + e.StackTrace);
                    return false;
                }
                waitingFor = routine.Current;
                if (waitingFor is WaitForSeconds) secondsLeft = ((WaitForSeconds)waitingFor).seconds;
                return true;
            }
        }

        // ---- Instantiate: clone a hierarchy as Unity's serializer copies it ----

        internal static Object Clone(Object original)
        {
            // Only a GameObject can be cloned: any other Object fails this cast, while Unity's
            // Instantiate also copies components and assets.
            return CloneTree((GameObject)original);
        }

        private static GameObject CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            buildDepth++;
            bool asset = BuildingAsset;
            BuildingAsset = false;
            try
            {
                copy = CopyObject(original, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                copy.name = original.name + "(Clone)";
                copy.transform.localPosition = original.transform.position;
                copy.transform.localScale = original.transform.lossyScale;
            }
            finally { buildDepth--; BuildingAsset = asset; }
            WakeUp(copy);
            return copy;
        }

        private static GameObject CopyObject(GameObject from, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { layer = from.layer, tag = from.tag };
            to.SetActive(from.activeSelf);
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localScale = from.transform.localScale;
            // For the root, this gives the clone the original's local rotation, while Unity gives
            // a clone the original's world rotation.
            to.transform.localEulerAngles = from.transform.localEulerAngles;
            foreach (Component c in from.components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                to.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in from.transform.children)
                CopyObject(child.gameObject, map).transform.SetParent(to.transform, false);
            return to;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return false;
            return IsSerializable(f.FieldType);
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t)
                || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && !t.IsAbstract);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string) return value;
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return newArray;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList newList = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list) newList.Add(CopyValue(item, map, depth));
                return newList;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || depth >= 10) return value;
            if (type.IsValueType) return value;
            object copy = New(type);
            CopyFields(value, copy, type, map, depth + 1);
            return copy;
        }
    }

    public sealed class Coroutine { }
}
