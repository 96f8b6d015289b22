/*
 * Fades a UI panel between black and visible by tweening its alpha with TweenAlpha. FadeToScreen
 * starts at alpha 1 and tweens to 0; FadeToBlack goes from 0 to 1. Both clear the label and record
 * the direction for IsFadingToScreen. Awake enables the panel for either awake option, and Start
 * fades in over one second when asked.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenFader : MonoBehaviour
{
	public bool fadeComplete;

	private bool fadingToScreen;

	public bool fadeToScreenOnAwake;

	public bool holdBlackOnAwake;

	private UIPanel panel;

	public UILabel label;

	[NonSerialized]
	private static ScreenFader m_Instance;

	public ScreenFader()
	{
	}

	static ScreenFader()
	{
	}

	public static ScreenFader Get()
	{
		// Unity's null check is also true for a destroyed object, so a destroyed fader is looked
		// up again with FindObjectOfType.
		if (m_Instance == null)
		{
			m_Instance = (ScreenFader)UnityEngine.Object.FindObjectOfType(typeof(ScreenFader));
		}
		return m_Instance;
	}

	public virtual bool IsFadingToScreen()
	{
		return this.fadingToScreen;
	}

	public virtual void Awake()
	{
		this.panel = (UIPanel)((Component)this).GetComponent(typeof(UIPanel));
		if (this.holdBlackOnAwake || this.fadeToScreenOnAwake)
		{
			((Behaviour)this.panel).enabled = true;
		}
	}

	public virtual void Start()
	{
		if (this.fadeToScreenOnAwake)
		{
			this.FadeToScreen(1f);
		}
	}

	public virtual void FadeToScreen(float time)
	{
		this.SetFaderLabel(string.Empty);
		Debug.Log("FadeToScreen");
		((Behaviour)this.panel).enabled = true;
		// Alpha is set before the tween starts, so the fade always begins from full black.
		this.panel.alpha = 1f;
		this.fadingToScreen = true;
		TweenAlpha.Begin(this.gameObject, time, 0f);
	}

	public virtual void FadeToBlack(float time)
	{
		this.SetFaderLabel(string.Empty);
		((Behaviour)this.panel).enabled = true;
		this.panel.alpha = 0f;
		this.fadingToScreen = false;
		TweenAlpha.Begin(this.gameObject, time, 1f);
	}

	public virtual void SetFaderLabel(string s)
	{
		if ((bool)this.label)
		{
			this.label.text = s;
		}
	}

	public virtual void Main()
	{
	}
}
