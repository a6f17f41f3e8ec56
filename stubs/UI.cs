// Stand-in for the Unity engine: UnityEngine.UI (Text, Image, Button, Dropdown, LayoutRebuilder) and
// UnityEngine.Events. Nothing is drawn and layout does nothing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { listeners.ToArray().ForEach(l => l()); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { listeners.ToArray().ForEach(l => l(arg0)); }
	}

	static class Listeners
	{
		internal static void ForEach<T>(this T[] items, System.Action<T> action) { foreach (T item in items) action(item); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		[System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Dropdown : Behaviour
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		public class DropdownEvent : UnityEvent<int> { }
		[System.NonSerialized] public DropdownEvent onValueChanged = new DropdownEvent();
		public List<OptionData> options = new List<OptionData>();
		int current;

		// A set value is clamped to the options; a different one fires onValueChanged, as a player's choice does.
		public int value
		{
			get { return current; }
			// When value changes, Unity's Dropdown also refreshes its caption text and image; this
			// stub has no caption and stores only the index.
			set
			{
				value = Mathf.Clamp(value, 0, options.Count - 1);
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}
}
