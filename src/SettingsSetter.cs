/*
 * With enableRealTimeShadow set, shadow distance becomes gfxPreset × 33 at Start (preset 2 gives
 * 66) and is reset to 0 on destroy.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SettingsSetter : MonoBehaviour
{
	public bool enableRealTimeShadow;

	public SettingsSetter()
	{
	}

	public virtual void Start()
	{
		if (this.enableRealTimeShadow)
		{
			QualitySettings.shadowDistance = (float)(GameSettings.gfxPreset * 33);
		}
	}

	public virtual void OnDestroy()
	{
		if (this.enableRealTimeShadow)
		{
			QualitySettings.shadowDistance = 0f;
		}
	}

	public virtual void Main()
	{
	}
}
