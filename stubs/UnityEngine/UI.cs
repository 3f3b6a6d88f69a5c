// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events (Unity's uGUI): components hold their
// values and events call their listeners; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();
		internal readonly List<(Object target, string method)> persistent = new List<(Object, string)>();	// wired in the inspector (the table)
		public void RemoveAllListeners() => calls.Clear();
	}
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke()
		{
			foreach (var (t, m) in persistent) if (t != null) StandIn.Player.Call(t, StandIn.Player.FindMethod(t.GetType(), m, null), null);
			foreach (UnityAction d in calls.ToArray()) d();
		}
	}
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		/// <summary>
		/// Only listeners added in code run for this event; the persistent list is not called here,
		/// unlike Unity, which also runs the listeners wired in the inspector.
		/// </summary>
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> d in calls.ToArray()) d(arg0); }
	}
	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
		/// <summary>
		/// As with the one-argument event, persistent entries are not called here, though Unity
		/// calls them.
		/// </summary>
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> d in calls.ToArray()) d(arg0, arg1); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
	}
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		protected override void Awake() { current = this; }
	}
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
	}
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { }
	public interface IPointerUpHandler : IEventSystemHandler { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}
	public abstract class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
	}
	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}
	public class RawImage : MaskableGraphic { }

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		ToggleGroup inGroup;
		/// <summary>The group the scene sets: else a ToggleGroup on the parent, where the placeholders table puts one.</summary>
		public ToggleGroup group { get => inGroup ?? (inGroup = transform.parent?.gameObject.GetComponents<ToggleGroup>() is { Length: > 0 } g ? g[0] : null); set => inGroup = value; }
		public Graphic graphic;
		bool on;
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				// This stub shows or hides the checkmark graphic by switching its enabled flag;
				// Unity fades the graphic's alpha instead.
				if (graphic != null) graphic.enabled = value;
				if (value && group != null) group.Notify(this);
				onValueChanged.Invoke(value);
			}
		}
	}
	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff { get; set; }
		readonly List<Toggle> toggles = new List<Toggle>();
		public void RegisterToggle(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
		internal void Notify(Toggle t) { RegisterToggle(t); foreach (var o in toggles.ToArray()) if (o != t) o.isOn = false; }
	}
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public bool wholeNumbers { get; set; }
		float v;
		public float value
		{
			get => v;
			set
			{
				var n = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
				if (n == v) return;
				v = n; onValueChanged.Invoke(n);
			}
		}
	}
	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }
		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
		float v;
		public float value { get => v; set { var n = Mathf.Clamp01(value); if (n == v) return; v = n; onValueChanged.Invoke(n); } }
	}
	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public Scrollbar verticalScrollbar { get; set; }
		Vector2 pos = new Vector2(0, 1);
		public Vector2 normalizedPosition
		{
			get => pos;
			set { if (value == pos) return; pos = value; onValueChanged.Invoke(value); }
		}
		public float verticalNormalizedPosition { get => pos.y; set => normalizedPosition = new Vector2(pos.x, value); }
	}
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public int characterLimit { get; set; }
		string t = "";
		public string text
		{
			get => t;
			set { var n = value ?? ""; if (characterLimit > 0 && n.Length > characterLimit) n = n.Substring(0, characterLimit); if (n == t) return; t = n; onValueChanged.Invoke(n); }
		}
	}
	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(Screen.width, Screen.height);
	}
	public abstract class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
	}
	public class Outline : Shadow { }
}
