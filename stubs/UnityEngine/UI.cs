// Stands in for uGUI (UnityEngine.UI) and UnityEngine.Events: Graphic, Image, Text, Selectable, Button, Dropdown, UnityEvent, UnityAction.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public partial class UnityEvent
	{
		[NonSerialized] List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.UI
{
	public partial class Graphic : MonoBehaviour { }
	public partial class Image : Graphic
	{
		public Sprite sprite;
	}
	public partial class Text : Graphic
	{
		public string text = "";
	}
	public partial class Selectable : MonoBehaviour
	{
		public bool interactable = true;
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
			public OptionData(string text) { this.text = text; }
		}
		public List<OptionData> options = new List<OptionData>();
		public int value;
		public void AddOptions(List<OptionData> list) { options.AddRange(list); }
		/// <summary>
		/// This only clamps value to the options here; Unity's version also redraws the caption,
		/// and its value property itself clamps and raises onValueChanged.
		/// </summary>
		public void RefreshShownValue()
		{
			value = Math.Max(0, Math.Min(value, options.Count - 1));
		}
	}
}

// Named only (Shop.cs has `using UnityEngine.Networking;`, IAPMgr.cs `using Security.Cryptography;`): nothing in them is used.
namespace UnityEngine.Networking { internal static class NamedOnly { } }
namespace Security.Cryptography { internal static class NamedOnly { } }
