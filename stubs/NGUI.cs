// Stand-in for NGUI (outside code, the UI kit): widgets, panels, the event listener, tweens,
// EventDelegate and NGUITools, with the members the app's views call. A touch is the messages
// OnPress(true), OnPress(false) and OnClick, which UIEventListener hands to its delegates.
// Tweens play forward or back over their duration on the stand-in clock, then call onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public int width = 100;
	public int height = 100;
	public bool autoResizeBoxCollider = true;
	public Color color = new Color(1f, 1f, 1f);

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public class UIScrollView : MonoBehaviour
{
	// nothing scrolls here, so the content is always at its start
	public void ResetPosition() { }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onHover;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	void OnHover(bool isOver)
	{
		if (onHover != null)
		{
			onHover(gameObject, isOver);
		}
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	internal EventDelegate(Callback call) { callback = call; }

	/// <summary>
	/// Unlike NGUI, whose Add returns the EventDelegate and skips a callback already in the list,
	/// this stub returns nothing and adds duplicates.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

	public static void Remove(List<EventDelegate> list, Callback callback) { list.RemoveAll(d => d.callback == callback); }

	internal static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			d.callback();
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	internal float duration = 1f;
	[NonSerialized] public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	float direction = 1f;

	public void PlayForward() { Play(1f); }

	public void PlayReverse() { Play(-1f); }

	void Play(float dir)
	{
		direction = dir;
		enabled = true;
	}

	void Update()
	{
		factor = Mathf.Clamp(factor + direction * Engine.Delta / duration, 0f, 1f);
		Sample(factor);
		if (factor == (direction > 0f ? 1f : 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	internal abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	internal Vector3 from;
	internal Vector3 to;

	internal override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	internal float from = 1f;
	internal float to = 1f;

	internal override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		w.color = new Color(w.color.r, w.color.g, w.color.b, from + (to - from) * f);
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		for (int i = 0; i < go.transform.childCount; i++)
		{
			SetLayer(go.transform.GetChild(i).gameObject, layer);
		}
	}

	public static void DestroyImmediate(UnityEngine.Object obj) { Engine.Destroy(obj, true); }
}
