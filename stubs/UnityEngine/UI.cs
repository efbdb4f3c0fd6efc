// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and the event
// system interfaces (UnityEngine.EventSystems). Nothing is drawn: the components hold their values
// and raise their events when the player clicks, types, chooses, toggles, slides or drags.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		public void RemoveAllListeners() { Clear(); }
		internal abstract void Clear();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) { listeners.Add(a); }
		public void RemoveListener(UnityAction a) { listeners.Remove(a); }
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
		internal override void Clear() { listeners.Clear(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) { listeners.Add(a); }
		public void RemoveListener(UnityAction<T0> a) { listeners.Remove(a); }
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in listeners.ToList()) a(v); }
		internal override void Clear() { listeners.Clear(); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public GameObject pointerDrag, pointerEnter, pointerPress;
		public Vector2 position, delta;
		public int clickCount = 1;
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		void Awake() { current = this; }
		/// <summary>
		/// This always returns false, since nothing is drawn to hit.
		/// </summary>
		public bool IsPointerOverGameObject() { return false; }
		public GameObject currentSelectedGameObject;
		public void SetSelectedGameObject(GameObject g) { currentSelectedGameObject = g; }

		/// <summary>Sends an event to the enabled handlers on one object, as Unity's ExecuteEvents does.</summary>
		public static bool Execute<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
		{
			bool any = false;
			if (!target || !target.activeInHierarchy) return false;
			foreach (Component c in target.GetComponents<Component>()) {
				T h = c as T;
				Behaviour b = c as Behaviour;
				if (h == null || (b != null && !b.isActiveAndEnabled)) continue;
				any = true;
				try { call(h); } catch (Exception e) { Engine.ReportException(e); }
			}
			return any;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite, overrideSprite;
		public Type type;
		public float fillAmount = 1f;
		public bool preserveAspect;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
	}

	public class InputField : Selectable
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		public enum ContentType { Standard, IntegerNumber, DecimalNumber, EmailAddress, Password, Name }
		public string text = "";
		public int characterLimit;
		public ContentType contentType;
		public bool isFocused;
		public void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
		public void ActivateInputField() { isFocused = true; }
		public Graphic placeholder;
		public Text textComponent;
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();

		/// <summary>The player's `type` command.</summary>
		public void Type(string value)
		{
			if (!interactable) return;
			// Unlike Unity, which raises onValueChanged per edit and onEndEdit when editing ends,
			// the whole truncated text is applied once and fires both events in turn; contentType
			// is not enforced.
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			text = value;
			onValueChanged.Invoke(value);
			onEndEdit.Invoke(value);
		}
	}

	public class Dropdown : Selectable
	{
		[Serializable] public class OptionData { public string text; public Sprite image; public OptionData() { } public OptionData(string text) { this.text = text; } }
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		public List<OptionData> options = new List<OptionData>();
		public Text captionText;
		public DropdownEvent onValueChanged = new DropdownEvent();
		int current;

		public int value {
			get { return current; }
			set {
				value = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
				if (value == current) return;
				current = value;
				RefreshShownValue();
				onValueChanged.Invoke(current);
			}
		}
		public void AddOptions(List<string> o) { options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
		public void AddOptions(List<OptionData> o) { options.AddRange(o); RefreshShownValue(); }
		/// <summary>
		/// The selection goes back to 0 without raising onValueChanged.
		/// </summary>
		public void ClearOptions() { options.Clear(); current = 0; RefreshShownValue(); }
		public void RefreshShownValue() { if (captionText != null) captionText.text = current < options.Count ? options[current].text : ""; }
	}

	public class ToggleGroup : Behaviour { public bool allowSwitchOff; }

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		/// <summary>
		/// The group is never consulted, so turning one toggle on does not turn the others in its
		/// group off, as Unity's ToggleGroup does.
		/// </summary>
		bool on = true;
		public bool isOn {
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		float current;
		public float value {
			get { return current; }
			set {
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.Round(v);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
		/// <summary>
		/// Unlike Unity, this has no setter; an empty range (min equals max) gives 0.
		/// </summary>
		public float normalizedValue { get { return maxValue == minValue ? 0 : (current - minValue) / (maxValue - minValue); } }
	}

	public class Scrollbar : Selectable { public float value, size; }

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public bool horizontal, vertical = true;
		public float verticalNormalizedPosition = 1f, horizontalNormalizedPosition;
	}

	public class Mask : Behaviour { }
	public class ContentSizeFitter : Behaviour { }
	public class LayoutGroup : Behaviour { }
	public class VerticalLayoutGroup : LayoutGroup { }
	public class HorizontalLayoutGroup : LayoutGroup { }
	public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize; }
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public int sortingOrder;
		public Camera worldCamera;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;
	}
}
