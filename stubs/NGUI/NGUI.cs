// Stand-in for the NGUI plug-in: widgets that hold what the screens show, inputs, toggles, grids,
// scroll views, the click listener, AddChild, and tweens that change their object over their
// duration and then call onFinished.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIButton : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

// Lays its active children out in a column.
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100;

	public void Reposition ()
	{
		int row = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf)
				child.localPosition = new Vector3 (0, -cellHeight * row++, 0);
	}
}

public class UIScrollView : MonoBehaviour
{
	// Nothing scrolls without a touch, so the view is already at its start.
	public void ResetPosition ()
	{
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);

	/// <summary>
	/// NGUI's UIEventListener calls onClick from its own OnClick when the object is clicked; this
	/// stub has no such method, so onClick runs only when some code calls it directly.
	/// </summary>
	public VoidDelegate onClick;

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener> ();
		return listener != null ? listener : go.AddComponent<UIEventListener> ();
	}
}

public static class NGUITools
{
	/// <summary>
	/// NGUI's AddChild also resets the child's local rotation and scale and gives it the parent's
	/// layer; this stub sets only the parent and the local position.
	/// </summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate (prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	public Action onFinished;
	float elapsed;

	protected abstract void Sample (float factor);

	protected static T Begin<T> (GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T> ();
		if (tween == null)
			tween = go.AddComponent<T> ();
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		// The factor grows in a straight line with scaled frame time, whereas NGUI's tweens pass
		// it through an animation curve and by default ignore the time scale.
		float factor = duration > 0 ? Math.Min (1, elapsed / duration) : 1;
		Sample (factor);
		if (factor >= 1) {
			enabled = false;
			if (onFinished != null)
				onFinished ();
		}
	}
}

public class TweenAlpha : UITweener
{
	public float from, to;

	public float value {
		get {
			UIWidget w = GetComponent<UIWidget> ();
			return w != null ? w.alpha : 1;
		}
		set {
			UIWidget w = GetComponent<UIWidget> ();
			if (w != null)
				w.alpha = value;
		}
	}

	protected override void Sample (float factor)
	{
		value = from + (to - from) * factor;
	}

	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha> (go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.localScale = Vector3.Lerp (from, to, factor);
	}

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale> (go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.localPosition = Vector3.Lerp (from, to, factor);
	}

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition> (go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}
