// Stand-in for the Unity player loop: the objects of the running scene, their messages (Awake,
// OnEnable, Start, Update...), Instantiate/Destroy, Invoke, coroutines and scene loading.
// Engine is not a Unity API: the player (player/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// An engine component that moves each frame (a NavMeshAgent, an Animator...).
	internal interface IEngineTick { void Tick(); }

	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<SceneEntry> scenes = new List<SceneEntry>();
		static int building, prefabBuilding;
		static string pendingScene;
		static AsyncOperation pendingOperation;
		internal static string activeScene = "";
		internal static int activeSceneIndex = -1;

		class InvokeEntry { public MonoBehaviour mb; public string method; public float time, repeat; }
		class SceneEntry { public string name; public Action build; }

		/// <summary>The player registers one builder a scene, in build order (index 0 starts).</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new SceneEntry { name = name, build = build }); }
		public static IEnumerable<string> SceneNames { get { return scenes.Select(s => s.name); } }

		/// <summary>Builds a prefab: objects made inside are kept out of the scene and never awakened.</summary>
		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			prefabBuilding++;
			try { return build(); } finally { prefabBuilding--; }
		}

		/// <summary>Forgets every object and scene; for tests, which start each in a fresh data folder.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); invokes.Clear(); scenes.Clear();
			Coroutines.all.Clear();
			pendingScene = null; pendingOperation = null; activeScene = ""; activeSceneIndex = -1;
			building = 0; prefabBuilding = 0;
			Time.Reset(); Input.Reset(); Resources.Reset(); PlayerPrefs.Reload();
		}

		internal static void Register(GameObject g)
		{
			if (prefabBuilding > 0) g.isPrefab = true;
			objects.Add(g);
		}

		/// <summary>The scene's objects of that name, active ones first.</summary>
		public static GameObject[] Named(string name)
		{
			return AllObjects().Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).ToArray();
		}
		public static string ActiveScene { get { return activeScene; } }
		public static IEnumerable<GameObject> SceneObjects() { return AllObjects(); }

		internal static IEnumerable<GameObject> Roots() { return objects.Where(g => !g.destroyed && !g.isPrefab && g.transform.parent == null).ToList(); }
		internal static IEnumerable<GameObject> AllObjects() { return Roots().SelectMany(r => r.Walk(true)); }
		internal static IEnumerable<Object> FindObjects(Type t)
		{
			return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed && t.IsInstanceOfType(c)).Cast<Object>());
		}
		internal static void ParentChanged(GameObject g)
		{
			Transform p = g.transform.parent;
			if (p != null && p.gameObject.isPrefab) foreach (GameObject c in g.Walk(true)) c.isPrefab = true;
		}

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isPrefab) return;
			if (building > 0) { pendingAwake.Add(mb); return; }
			if (c.gameObject.activeInHierarchy) Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Messages.Call(mb, "Awake");
			if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (g.isPrefab) return;
			foreach (GameObject o in g.Walk(true).Where(o => o.activeInHierarchy == nowActive).ToList()) {
				foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) {
					if (nowActive) {
						if (!mb.awoken) { if (building == 0) Awaken(mb); }
						else if (mb.enabledFlag) Messages.Call(mb, "OnEnable");
					} else if (mb.awoken) {
						if (mb.enabledFlag) Messages.Call(mb, "OnDisable");
						foreach (Coroutine c in mb.coroutines) c.stopped = true;
					}
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool enabled) { Messages.Call(mb, enabled ? "OnEnable" : "OnDisable"); }

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g != null) {
				foreach (GameObject o in g.Walk(true).Reverse().ToList()) {
					foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) DestroyComponent(mb, o.activeInHierarchy);
					o.destroyed = true;
				}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.RemoveAll(o => o.destroyed);
				return;
			}
			Component c = obj as Component;
			if (c is Transform) { DestroyNow(c.gameObject); return; }
			if (c != null) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); return; }
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && !mb.destroyed) {
				if (active && mb.enabledFlag) Messages.Call(mb, "OnDisable");
				Messages.Call(mb, "OnDestroy");
				foreach (Coroutine co in mb.coroutines) co.stopped = true;
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name;
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			bool wasPrefab = prefabBuilding > 0;
			building++;
			GameObject root;
			try {
				root = CloneTree(src, map);
				root.name = src.name + "(Clone)";
				// the copied fields (the transform's too) first, so the given place and rotation stay
				foreach (var pair in map) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				if (parent != null) root.transform.SetParent(parent, false);
				foreach (var pair in map) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				// after the copied fields, which hold the original's place
				if (pos.HasValue) root.transform.position = pos.Value;
				if (rot.HasValue) root.transform.rotation = rot.Value;
			} finally { building--; }
			if (!wasPrefab && building == 0) FlushAwake();
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.activeSelfFlag = src.activeSelfFlag;
			copy.tag = src.tag; copy.layer = src.layer;
			map[src] = copy;
			map[src.transform] = copy.transform;
			foreach (Component c in src.components.Skip(1)) {
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				copy.AddInternal(cc);
				map[c] = cc;
				if (cc is MonoBehaviour && building > 0 && !copy.isPrefab) pendingAwake.Add((MonoBehaviour)cc);
			}
			foreach (Transform child in src.transform.children) {
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.FieldType.IsPointer) return false;
			if (f.DeclaringType.Assembly == typeof(Engine).Assembly) return true;
			return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (t == typeof(MonoBehaviour) || (t == typeof(Behaviour) && f.Name != "enabledFlag")) continue;
					if (t == typeof(Transform) && f.Name == "children") continue;
					if (t == typeof(Transform) && f.Name == "parentT") continue;
					if (!Serialized(f)) continue;
					object v = f.GetValue(from);
					if (CopyValue(v, f.FieldType, map, out object nv)) f.SetValue(to, nv);
				}
			}
		}

		static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, out object result)
		{
			result = v;
			if (v == null) return true;
			Object o = v as Object;
			if (o != null) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
			Type vt = v.GetType();
			if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return true;
			if (vt.IsArray) {
				Array a = (Array)v, na = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { CopyValue(a.GetValue(i), vt.GetElementType(), map, out object e); na.SetValue(e, i); }
				result = na; return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)v, nl = (IList)Activator.CreateInstance(vt);
				foreach (object e in l) { CopyValue(e, null, map, out object ne); nl.Add(ne); }
				result = nl; return true;
			}
			if (vt.IsSerializable || v is Events.UnityEventBase) {
				if (vt.GetConstructor(Type.EmptyTypes) == null) return true;
				object copy = Activator.CreateInstance(vt);
				CopyFields(v, copy, map);
				result = copy; return true;
			}
			return false;
		}

		static void FlushAwake()
		{
			while (pendingAwake.Count > 0) {
				List<MonoBehaviour> list = pendingAwake.ToList();
				pendingAwake.Clear();
				foreach (MonoBehaviour mb in list) Awaken(mb);
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { mb = mb, method = method, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Any(i => i.mb == (object)mb && (method == null || i.method == method)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.Where(i => i.time <= Time.time).ToList()) {
				if (!invokes.Contains(e)) continue;
				if (e.repeat > 0) e.time += e.repeat; else invokes.Remove(e);
				if (!e.mb) { invokes.Remove(e); continue; }
				MethodInfo m = Messages.Find(e.mb.GetType(), e.method, false);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.method + " couldn't be called."); continue; }
				if (e.mb.gameObject.activeInHierarchy) Messages.Invoke(e.mb, m, null);
			}
		}

		// ---- scenes ----
		internal static AsyncOperation RequestScene(string name, bool async)
		{
			if (!scenes.Any(s => s.name == name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}
		internal static AsyncOperation RequestScene(int index)
		{
			if (index < 0 || index >= scenes.Count) {
				Debug.LogError("Scene with build index " + index + " couldn't be loaded.");
				return null;
			}
			return RequestScene(scenes[index].name, false);
		}

		/// <summary>Loads a scene now (the player's start, and the end of a frame that asked for one).</summary>
		public static void LoadSceneNow(string name)
		{
			SceneEntry entry = scenes.First(s => s.name == name);
			foreach (GameObject root in Roots().Where(r => !r.keepOnLoad).ToList()) DestroyNow(root);
			pendingDestroy.RemoveAll(p => p.Key.destroyed);
			activeScene = name;
			activeSceneIndex = scenes.IndexOf(entry);
			Time.levelLoadTime = Time.time;
			building++;
			try { entry.build(); } finally { building--; }
			FlushAwake();
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			Time.Advance();
			int steps = Time.FixedSteps();
			for (int i = 0; i < steps; i++) {
				Each("FixedUpdate");
				Physics.Step();
				Coroutines.Run(Coroutines.Phase.Fixed);
			}
			RunStarts();
			Each("Update");
			foreach (GameObject g in AllObjects().Where(o => o.activeInHierarchy).ToList())
				foreach (IEngineTick t in g.components.OfType<IEngineTick>().ToList())
					if (!((Component)t).destroyed && (!(t is Behaviour) || ((Behaviour)t).enabled)) t.Tick();
			RunInvokes();
			Coroutines.Run(Coroutines.Phase.Update);
			Each("LateUpdate");
			Coroutines.Run(Coroutines.Phase.EndOfFrame);
			foreach (var p in pendingDestroy.Where(p => p.Value <= Time.time).ToList()) {
				pendingDestroy.Remove(p);
				if (p.Key) DestroyNow(p.Key);
			}
			if (pendingScene != null) {
				string name = pendingScene; AsyncOperation op = pendingOperation;
				pendingScene = null; pendingOperation = null;
				LoadSceneNow(name);
				op.isDone = true; op.progress = 1f;
			}
			Input.EndFrame();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live()) {
				if (mb.started || !mb.awoken || !mb.enabledFlag || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Messages.Call(mb, "Start");
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Live()) {
				if (!mb.started || !mb.enabledFlag || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				if (Messages.Has(mb, message)) Messages.Call(mb, message);
			}
		}

		internal static void ReportException(Exception e)
		{
			string where = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
		}
	}
}
