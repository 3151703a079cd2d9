// Stands in for uGUI (UnityEngine.UI) and UnityEngine.Events: Graphic, Image, Text, Selectable, Button, Dropdown, UnityEvent, UnityAction.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public partial class UnityEvent
	{
		[NonSerialized] List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
	public partial class UnityEvent<T0>
	{
		[NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.UI
{
	public partial class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}
	public partial class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
	public partial class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}
	public partial class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
	}
	public partial class Button : Selectable
	{
		public partial class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
	public partial class Dropdown : Selectable
	{
		public partial class OptionData
		{
			public string text;
			public Sprite image;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}
		public partial class DropdownEvent : UnityEvent<int> { }
		public List<OptionData> options = new List<OptionData>();
		public Text captionText;
		public DropdownEvent onValueChanged = new DropdownEvent();
		int _value;
		public int value
		{
			get { return _value; }
			set
			{
				value = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
				if (_value == value) return;
				_value = value;
				RefreshShownValue();
				onValueChanged.Invoke(value);
			}
		}
		public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
		public void AddOptions(List<string> list) { AddOptions(list.Select(s => new OptionData(s)).ToList()); }
		public void ClearOptions() { options.Clear(); _value = 0; RefreshShownValue(); }
		public void RefreshShownValue() { if (captionText != null) captionText.text = options.Count > _value ? options[_value].text : ""; }
	}
}

// Named only (Shop.cs has `using UnityEngine.Networking;`, IAPMgr.cs `using Security.Cryptography;`): nothing in them is used.
namespace UnityEngine.Networking { internal static class NamedOnly { } }
namespace Security.Cryptography { internal static class NamedOnly { } }
