// The player: does the Unity player's part. It registers the scenes (built in code), starts
// at build index 0, and runs one frame after each command it reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
	public static class Game
	{
		/// <summary>
		/// Commands are read from standard input until it ends. Blank lines and lines whose first
		/// non-space character is # are skipped before Do sees them.
		/// </summary>
		public static void Main(string[] args)
		{
			Start(args);
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Do(line);
			}
		}

		/// <summary>Registers the scenes and prefabs, loads build index 0 and runs its first frame.</summary>
		public static void Start(string[] args)
		{
			Engine.Reset();
			// Packaged mode needs all three arguments, "--compiled TYPE NICK". RegisterPackaged
			// runs before Register, so the launcher scene exists by the time it is loaded below.
			bool packaged = args.Length >= 3 && args[0] == "--compiled";
			if (packaged) Scenes.RegisterPackaged(args[1], args[2]);
			Scenes.Register();
			// a framework's demo scene, which no menu reaches, opens as in the editor
			bool demo = args.Length >= 2 && args[0] == "--scene" && Scenes.DemoScenes.Contains(args[1]);
			// The first scene is chosen in this order: the packaged launcher, then a named demo
			// scene, then the first registered scene name.
			Engine.LoadSceneNow(packaged ? Scenes.PackagedScene : demo ? args[1] : Engine.SceneNames.First());
			Engine.Frame();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

		/// <summary>Runs one command, then one frame.</summary>
		public static void Do(string line)
		{
			// Split of a blank line gives an empty list with no a[0], which is why Main drops
			// blank lines before calling Do.
			List<string> a = Split(line);
			string cmd = a[0];
			try {
				switch (cmd) {
				// click takes the rest of the line, so an object name with spaces, such as
				// "SlotTrak (16)", needs no quotes.
				case "click": Click(Target(Rest(a, 1))); break;
				case "type": Target(a[1]).GetComponent<InputField>().Type(Rest(a, 2)); break;
				case "choose": Target(a[1]).GetComponent<Dropdown>().value = int.Parse(a[2]); break;
				case "toggle": Target(a[1]).GetComponent<Toggle>().isOn = a[2] == "on"; break;
				case "slide": Target(a[1]).GetComponent<Slider>().value = float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture); break;
				case "key": Input.Press(a[1]); break;
				case "axis": Input.SetAxis(a[1], float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture)); break;
				case "pinch": Input.Pinch(float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture)); break;
				case "drag": Drag(Target(a[1]), Target(a[2])); break;
				case "touch": Touch(Target(a[1]), Target(a[2])); break;
				case "send":
					if (a.Count > 3) Target(a[1]).SendMessage(a[2], Arg(Rest(a, 3))); else Target(a[1]).SendMessage(a[2]);
					break;
				// Do always adds one frame at its end, so this runs one fewer. For example,
				// "frames 5" runs 4 here and 1 after, 5 in all.
				case "frames": Frames(int.Parse(a[1]) - 1); break;
				// Seconds become whole frames, rounded up, with one left for the end of Do. For
				// example, if FrameStep were 0.02, "wait 0.05" gives ceil(2.5) = 3, so 2 frames
				// run here and 1 after.
				case "wait": Frames((int)Math.Ceiling(float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture) / Time.FrameStep) - 1); break;
				case "show":
					if (a.Count > 1) ShowObject(Rest(a, 1)); else Show();
					break;
				// An unknown command returns before the closing frame, so it advances no time.
				default: Console.WriteLine("unknown command: " + cmd); return;
				}
			} catch (CommandError e) {
				Console.WriteLine(e.Message);
			}
			// A frame runs even after a command that printed a CommandError.
			Engine.Frame();
		}

		class CommandError : Exception { public CommandError(string m) : base(m) { } }

		/// <summary>
		/// Tokens are separated by spaces outside double quotes, and the quotes themselves are
		/// dropped. `type Name "a b"` gives [type, Name, a b]. A pair of quotes with nothing inside
		/// gives an empty token, because cur becomes "". Runs of spaces give no empty tokens.
		/// </summary>
		static List<string> Split(string line)
		{
			List<string> parts = new List<string>();
			string cur = null; bool quoted = false;
			foreach (char c in line.Trim()) {
				if (c == '"') { quoted = !quoted; cur = cur ?? ""; continue; }
				if (c == ' ' && !quoted) { if (cur != null) parts.Add(cur); cur = null; continue; }
				cur = (cur ?? "") + c;
			}
			if (cur != null) parts.Add(cur);
			return parts;
		}
		/// <summary>
		/// The tokens are joined back with single spaces, so repeated spaces outside quotes become
		/// one.
		/// </summary>
		static string Rest(List<string> a, int from) { return string.Join(" ", a.Skip(from)); }

		/// <summary>
		/// A value is tried as an int first, then as an invariant-culture float, then as the
		/// literal true or false; anything else stays a string. So "3" is an int and "3.5" is a
		/// float.
		/// </summary>
		static object Arg(string s)
		{
			if (int.TryParse(s, out int i)) return i;
			if (float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f)) return f;
			if (s == "true" || s == "false") return s == "true";
			return s;
		}

		static GameObject Target(string name)
		{
			// Objects that are not active in the hierarchy are never chosen, so names shared by
			// hidden panels do not clash.
			GameObject g = Engine.Named(name).FirstOrDefault(o => o.activeInHierarchy);
			// a path "Parent/Child" reaches a child whose name others share
			int slash = name.IndexOf('/');
			// The part before the first slash is resolved recursively, and Find looks up the rest
			// beneath it. "PanelPlayerLose/ButtonGameOverGoToMainMenu" reaches that panel's
			// button. An unknown parent throws its own CommandError.
			Transform child = g == null && slash > 0 ? Target(name.Substring(0, slash)).transform.Find(name.Substring(slash + 1)) : null;
			if (child != null && child.gameObject.activeInHierarchy) g = child.gameObject;
			if (g == null) throw new CommandError("no active object named " + name);
			return g;
		}

		// Unity's event system hands the click to the nearest object, upwards, that handles it.
		static void Click(GameObject g)
		{
			// The same event object is passed to every handler that is tried.
			PointerEventData e = new PointerEventData { pointerPress = g, pointerEnter = g };
			// Walking up through the parents stops at the first object whose click handlers run,
			// because Execute reports whether any handled the event.
			for (Transform t = g.transform; t != null; t = t.parent)
				if (EventSystem.Execute<IPointerClickHandler>(t.gameObject, h => h.OnPointerClick(e))) return;
			// nothing there takes it: a child drawn over it does (a list row named as its button)
			foreach (Transform c in g.GetComponentsInChildren<Transform>().Skip(1))
				if (EventSystem.Execute<IPointerClickHandler>(c.gameObject, h => h.OnPointerClick(e))) return;
		}

		static void Drag(GameObject item, GameObject onto)
		{
			// The steps run in Unity's order: begin drag, drag, drop, end drag. The drag gets the
			// target's position before OnDrag.
			PointerEventData e = new PointerEventData { pointerDrag = item, pointerPress = item };
			EventSystem.Execute<IBeginDragHandler>(item, h => h.OnBeginDrag(e));
			e.position = onto.transform.position;
			EventSystem.Execute<IDragHandler>(item, h => h.OnDrag(e));
			e.pointerEnter = onto;
			// nothing there takes it: a child drawn over it does (a slot's cell)
			if (!EventSystem.Execute<IDropHandler>(onto, h => h.OnDrop(e)))
				foreach (Transform c in onto.GetComponentsInChildren<Transform>().Skip(1))
					if (EventSystem.Execute<IDropHandler>(c.gameObject, h => h.OnDrop(e))) break;
			// End-drag runs whether or not any drop handler took the item.
			EventSystem.Execute<IEndDragHandler>(item, h => h.OnEndDrag(e));
		}

		static void Touch(GameObject a, GameObject b)
		{
			Physics.Touch(a, b);
		}

		/// <summary>
		/// Only active objects are listed. A Text is printed only if it is enabled, so the disabled
		/// demo labels never appear. The children "Text" and "Label" are shown with their parent's
		/// name, because Build gives every label one of those two names.
		/// </summary>
		static void Show()
		{
			Console.WriteLine("scene: " + Engine.ActiveScene);
			foreach (GameObject g in Engine.SceneObjects().Where(o => o.activeInHierarchy)) {
				Text t = g.GetComponent<Text>();
				string name = g.transform.parent != null && (g.name == "Text" || g.name == "Label") ? g.transform.parent.name + "/" + g.name : g.name;
				if (t != null && t.enabled) Console.WriteLine("  " + name + ": " + t.text);
				InputField f = g.GetComponent<InputField>();
				if (f != null) Console.WriteLine("  " + g.name + " [input]: " + f.text);
			}
		}

		static void ShowObject(string name)
		{
			// Unlike Target, this takes the first object with the name even when it is inactive,
			// so hidden panels can be inspected.
			GameObject g = Engine.Named(name).FirstOrDefault();
			if (g == null) { Console.WriteLine("no object named " + name); return; }
			string path = g.name;
			for (Transform p = g.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
			Console.WriteLine(path + " active: " + g.activeInHierarchy + " position: " + g.transform.position);
			foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform))) {
				List<string> values = new List<string>();
				// The walk goes from the component's own type up through its base types and stops
				// before Component. Members that Component and Object declare are left out.
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						values.Add(f.Name + "=" + Format(f.GetValue(c)));
					foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) values.Add(p.Name + "=" + Format(p.GetValue(c)));
				}
				Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
			}
		}

		/// <summary>
		/// A Unity object that tests false prints as null. Strings are checked before IEnumerable,
		/// because a string is itself enumerable. Four colours print by name. Collections are
		/// formatted recursively, for example [1, "a"].
		/// </summary>
		static string Format(object v)
		{
			UnityEngine.Object o = v as UnityEngine.Object;
			if (o is object) return o ? o.name : "null";
			if (v == null) return "null";
			if (v is string) return "\"" + v + "\"";
			if (v is Color) { Color c = (Color)v; return c == Color.red ? "red" : c == Color.green ? "green" : c == Color.yellow ? "yellow" : c == Color.white ? "white" : c.ToString(); }
			if (v is System.Collections.IEnumerable) return "[" + string.Join(", ", ((System.Collections.IEnumerable)v).Cast<object>().Select(Format)) + "]";
			return v.ToString();
		}
	}
}
