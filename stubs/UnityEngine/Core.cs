// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with Unity's null rules, active state, tags, Instantiate/Destroy and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum HideFlags { None }

	public class Object
	{
		static int nextId = 1;
		internal bool destroyed;
		internal int id = nextId++;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public HideFlags hideFlags;
		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a)) return IsNull(b);
			if (IsNull(b)) return false;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return id; }
		/// <summary>
		/// The type name is the short one, as in "Player (GameObject)", unlike Unity, which prints
		/// the full name, as in "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }
		/// <summary>
		/// A child object or a component on a child makes its root GameObject survive scene loads
		/// here, unlike Unity, which only logs a warning and keeps nothing when the object is not a
		/// root.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, position, rotation); }
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, null, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).Cast<T>().ToArray(); }
		// Unity returns an array of the exact type asked for, so "as Text[]" works.
		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Engine.FindObjects(type).ToArray();
			Array arr = Array.CreateInstance(type, found.Length);
			Array.Copy(found, arr, found.Length);
			return (Object[])arr;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// This stub needs a public parameterless constructor and calls neither Awake nor OnEnable,
		/// unlike Unity, which has no new() constraint and calls Awake and OnEnable on a new
		/// ScriptableObject.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			bool rect = types.Any(t => t == typeof(RectTransform));
			AddInternal(rect ? new RectTransform() : new Transform());
			Engine.Register(this);
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public bool isStatic;

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value || destroyed) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			bool after = activeInHierarchy;
			if (before != after) Engine.ActiveChanged(this, after);
		}

		internal Component AddInternal(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type t)
		{
			// An abstract type makes Activator.CreateInstance throw here, unlike Unity, which logs
			// an error and returns null.
			Component c = (Component)Activator.CreateInstance(t);
			AddInternal(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string typeName) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == typeName); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type t) { return components.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type t) { return GetComponentInChildren(t, false); }
		public Component GetComponentInChildren(Type t, bool includeInactive) { return Walk(includeInactive).Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Walk(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
		/// <summary>
		/// Parents are searched whether active or not, unlike Unity, whose parameterless
		/// GetComponentInParent returns only components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// Depth first, this object first; inactive branches only when asked for.
		internal IEnumerable<GameObject> Walk(bool includeInactive)
		{
			if (destroyed || (!includeInactive && !activeInHierarchy)) yield break;
			yield return this;
			foreach (Transform c in transform.children.ToArray())
				foreach (GameObject g in c.gameObject.Walk(includeInactive)) yield return g;
		}

		/// <summary>
		/// Any string is compared as it is, unlike Unity, which logs an error when the tag is not
		/// defined in the tag list.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public static GameObject Find(string name)
		{
			// A path: from a root when it starts with '/', else from an object of that name anywhere.
			if (name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject first in name.StartsWith("/") ? Engine.Roots() : Engine.AllObjects()) {
					if (first.name != parts[0] || !first.activeInHierarchy) continue;
					Transform t = first.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public void SendMessage(string method) { Messages.Send(this, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { Messages.Send(this, method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { Messages.Send(this, method, null, false, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Messages.Send(this, method, value, true, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			for (Transform t = transform; t != null; t = t.parent)
				got |= Messages.Send(t.gameObject, method, value, true, SendMessageOptions.DontRequireReceiver);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		public void SendMessageUpwards(string method, SendMessageOptions options) { SendMessageUpwards(method, null, options); }
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			foreach (GameObject g in Walk(false).ToArray())
				got |= Messages.Send(g, method, value, value != null, SendMessageOptions.DontRequireReceiver);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + method + " has no receiver!");
		}
		public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? "" : go.name; } set { if (go != null) go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }

		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string t) { return go.GetComponent(t); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(method, value, options); }
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(method, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeInHierarchy) Engine.EnabledChanged(mb, value);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal bool awoken, started;
		public bool useGUILayout;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null);
			// An unknown method name makes m null, so m.Invoke throws a NullReferenceException,
			// unlike Unity, which logs that the coroutine couldn't be started.
			return StartCoroutine((IEnumerator)m.Invoke(this, value != null ? new[] { value } : null));
		}
		public void StopCoroutine(Coroutine c) { if (c != null) c.stopped = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.Where(c => c.routine == routine)) c.stopped = true; }
		/// <summary>
		/// Only coroutines with a recorded method name are matched. StartCoroutine(string) goes
		/// through StartCoroutine(IEnumerator), which records no name, so such coroutines are not
		/// stopped here, unlike Unity, where StopCoroutine(string) stops them.
		/// </summary>
		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.Where(c => c.method == methodName)) c.stopped = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.stopped = true; }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
	}

	// Delivers messages by name to the MonoBehaviours of one object, private methods included.
	internal static class Messages
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type t, string name, bool withArg)
		{
			string key = t.FullName + ":" + name + ":" + withArg;
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type cur = t; cur != null && found == null; cur = cur.BaseType)
				found = cur.GetMethods(All | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= (withArg ? 1 : 0))
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			cache[key] = found;
			return found;
		}

		// Converts the argument as Unity does (numbers widen, e.g. an int reaches a float parameter).
		static bool TryArg(MethodInfo m, object value, out object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			args = null;
			if (ps.Length == 0) return true;
			Type pt = ps[0].ParameterType;
			if (value == null) { args = new object[] { null }; return !pt.IsValueType; }
			if (pt.IsInstanceOfType(value)) { args = new[] { value }; return true; }
			if (value is IConvertible && pt.IsPrimitive && value.GetType().IsPrimitive) { args = new[] { Convert.ChangeType(value, pt) }; return true; }
			return false;
		}

		internal static bool Send(GameObject go, string method, object value, bool withArg, SendMessageOptions options)
		{
			bool got = false;
			if (go && go.activeInHierarchy) {
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
					if (mb.destroyed) continue;
					MethodInfo m = Find(mb.GetType(), method, true);
					if (m == null || !TryArg(m, value, out object[] args)) continue;
					got = true;
					Invoke(mb, m, args);
				}
			}
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
			return got;
		}

		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object r;
			try {
				r = m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Engine.ReportException(e.InnerException);
				return;
			}
			if (r is IEnumerator && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, (IEnumerator)r, m.Name);
		}

		// Calls a Unity message (Awake, Start, Update...) if the class declares it.
		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
		}
		internal static bool Has(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, false);
			return m != null && m.GetParameters().Length == 0;
		}
	}
}
