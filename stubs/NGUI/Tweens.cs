// Stand-in for the NGUI interface kit (UITweener, TweenColor, TweenAlpha, TweenScale): values change linearly over game time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor = 0f;
	float mDirection = 1f;

	// Each frame moves the factor by deltaTime/duration towards 1 (forward) or 0 (back); at the
	// end the value is set exactly and the tween turns itself off.
	void Update()
	{
		mFactor += mDirection * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
		}
		else Sample(mFactor);
	}

	protected abstract void Sample(float factor);

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction.
	public void Reset()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}

	protected void Finish()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f);
		enabled = false;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget Widget { get { return GetComponentInChildren<UIWidget>(); } }

	Color color
	{
		get { UIWidget w = Widget; return w != null ? w.color : Color.white; }
		set { UIWidget w = Widget; if (w != null) w.color = value; }
	}

	protected override void Sample(float f) { color = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		comp.Finish();
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// A panel on the object fades everything under it; otherwise the first widget fades.
	float alpha
	{
		get
		{
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) return p.alpha;
			UIWidget w = GetComponentInChildren<UIWidget>();
			return w != null ? w.color.a : 1f;
		}
		set
		{
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) { p.alpha = value; return; }
			UIWidget w = GetComponentInChildren<UIWidget>();
			if (w != null) { Color c = w.color; c.a = value; w.color = c; }
		}
	}

	protected override void Sample(float f) { alpha = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.Finish();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
