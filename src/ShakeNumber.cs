/*
 * Every tenth frame, shows number plus a random offset from -20 to 19 on the UILabel, so the value
 * jitters.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShakeNumber : MonoBehaviour
{
	public int number;

	public ShakeNumber()
	{
	}

	public virtual void Update()
	{
		if (Time.frameCount % 10 == 0)
		{
			((UILabel)this.GetComponent(typeof(UILabel))).text = (this.number + UnityEngine.Random.Range(-20, 20)).ToString();
		}
	}

	public virtual void Main()
	{
	}
}
