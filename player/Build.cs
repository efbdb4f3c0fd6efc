// Helpers that build scene objects in code: panels, labels, buttons (with the project's
// BBUIButtonMessageForUUI), inputs, dropdowns, toggles and sliders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	static class Build
	{
		/// <summary>
		/// Each object gets a RectTransform so UI layout applies to it. SetParent with
		/// worldPositionStays false keeps its local position relative to the parent. The tag and
		/// the active state are set after parenting, so an inactive object is still created and
		/// placed in the tree.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent, bool active = true, string tag = null)
		{
			GameObject g = new GameObject(name, typeof(RectTransform));
			if (parent != null) g.transform.SetParent(parent.transform, false);
			if (tag != null) g.tag = tag;
			g.SetActive(active);
			return g;
		}

		public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

		public static Text Label(string name, GameObject parent, string text, bool active = true)
		{
			// The text is a component on a new child object, not on the parent. Callers name that
			// child "Text" or "Label", which Game.Show prints as "Parent/Text".
			Text t = Add<Text>(Obj(name, parent, active));
			t.text = text;
			return t;
		}

		public static Image Picture(string name, GameObject parent, bool active = true) { return Add<Image>(Obj(name, parent, active)); }

		/// <summary>A button whose click sends method(button) to receiver; a null receiver finds the GameController.</summary>
		public static GameObject Button(string name, GameObject parent, GameObject receiver, string method, string label = null, bool active = true)
		{
			GameObject g = Obj(name, parent, active);
			Add<Image>(g);
			// The click transition tints the Image just added, because it is set as the button's
			// target graphic.
			Add<Button>(g).targetGraphic = g.GetComponent<Image>();
			BBUIButtonMessageForUUI m = Add<BBUIButtonMessageForUUI>(g);
			m.toSendGameObject = receiver;
			// Auto-find is switched on only when no receiver is given, so an explicit receiver is
			// always used as it stands.
			m.wantAutoFind = receiver == null;
			m.methodToCall = method;
			if (label != null) Label("Text", g, label);
			return g;
		}

		/// <summary>A button with a plain onClick listener (for receivers that take no argument).</summary>
		public static GameObject ClickButton(string name, GameObject parent, Action onClick, string label = null)
		{
			GameObject g = Obj(name, parent);
			Add<Image>(g);
			// The lambda calls onClick when the click happens, so the button keeps no listener of
			// its own.
			Add<Button>(g).onClick.AddListener(() => onClick());
			if (label != null) Label("Text", g, label);
			return g;
		}

		public static InputField Input(string name, GameObject parent, string text = "")
		{
			GameObject g = Obj(name, parent);
			InputField f = Add<InputField>(g);
			// The visible text lives on a child "Text" that starts with the same value as the
			// field.
			f.textComponent = Label("Text", g, text);
			f.text = text;
			// Every change to the field's value is copied into that child, so what is shown
			// follows typed text.
			f.onValueChanged.AddListener(v => f.textComponent.text = v);
			return f;
		}

		public static Dropdown Dropdown(string name, GameObject parent, params string[] options)
		{
			GameObject g = Obj(name, parent);
			Dropdown d = Add<Dropdown>(g);
			// The caption is an empty child "Label". With no options passed, the dropdown has an
			// empty list.
			d.captionText = Label("Label", g, "");
			d.AddOptions(new List<string>(options));
			return d;
		}

		public static Toggle Toggle(string name, GameObject parent, bool on, string label = null)
		{
			GameObject g = Obj(name, parent);
			Toggle t = Add<Toggle>(g);
			t.isOn = on;
			if (label != null) Label("Label", g, label);
			return t;
		}

		public static Slider Slider(string name, GameObject parent, float min, float max, float value)
		{
			Slider s = Add<Slider>(Obj(name, parent));
			s.minValue = min; s.maxValue = max; s.value = value;
			return s;
		}
	}
}
