/*
 * Spawns a randomly chosen boom prefab at this object's position and rotation, first at once and
 * then every second.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RandomEx : MonoBehaviour
{
	public GameObject[] boom;

	public RandomEx()
	{
	}

	public virtual void Start()
	{
		this.InvokeRepeating("Boom", (float)0, 1f);
	}

	public virtual void Boom()
	{
		GameObject gameObject = this.boom[UnityEngine.Random.RandomRange(0, this.boom.Length)];
		UnityEngine.Object.Instantiate(gameObject, this.transform.position, this.transform.rotation);
	}

	public virtual void Main()
	{
	}
}
