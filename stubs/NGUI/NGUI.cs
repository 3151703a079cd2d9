// Stands in for NGUI: the widgets (label, sprite, texture), button, slider, toggle and NGUITools members the
// game calls, as plain components that hold what is set on them.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>Places the widget's rectangle (centre pivot) at x, y with the given size.</summary>
	public void SetRect (float x, float y, float width, float height)
	{
		this.width = Mathf.RoundToInt(width);
		this.height = Mathf.RoundToInt(height);
		transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public override string ToString () { return text; }
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color disabledColor = Color.grey;
	bool mIsEnabled = true;

	/// <summary>Whether the button takes clicks (NGUI switches its collider).</summary>
	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// A click on the button runs its handlers.
	void OnClick () { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>A handler wired in the scene: a method called by name on a component.</summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate (MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) if (d.target != null) EngineLoop.Send(d.target, d.methodName, null);
	}
}

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose onChange handlers are running.</summary>
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UIToggle prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	// A click on the toggle flips it.
	void OnClick () { if (enabled) value = !value; }
}

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state) { if (go != null) go.SetActive(state); }

	/// <summary>A random integer from min to max, both included.</summary>
	public static int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}
}
