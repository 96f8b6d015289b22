/*
 * Calls ApplyCameraQuality once when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public partial class SetCameraQuality : MonoBehaviour
{
	public SetCameraQuality()
	{
	}

	public virtual void Start()
	{
		this.ApplyCameraQuality();
	}

	public virtual void Main()
	{
	}
}
