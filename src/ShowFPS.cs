using System;
using UnityEngine;

[Serializable]
public class ShowFPS : MonoBehaviour
{
	public float updateInterval;
	
	public bool showDelta;
	
	public bool enable;
	
	private float accum;// FPS accumulated over the interval
	
	private int frames;// Frames drawn over the interval
	
	private float timeleft;// Left time for current interval
	
	public ShowFPS()
	{
		updateInterval = 0.5f;
	}
	
	/// <summary>
	/// Disables itself when no GUIText is attached, so Update never writes to a missing component.
	/// </summary>
	public virtual void Start()
	{
		if (!guiText)
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	
	public virtual void Update()
	{
		if (!enable)
		{
			return;
		}
		timeleft -= Time.deltaTime;
		// Sums per-frame rates; 30 frames of 1/60 s give 1800, and 1800/30 shows 60. A timeScale
		// of 0 reads as 0.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			if (showDelta)
			{
				guiText.text = (accum / frames).ToString("f2") + " delta :" + Time.deltaTime.ToString() + " deltaSM :" + Time.smoothDeltaTime.ToString();
			}
			if (!showDelta)
			{
				guiText.text = (accum / frames).ToString("f0");
			}
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
