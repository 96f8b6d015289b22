/*
 * Spins the object at speed degrees per second on each axis, starting from a random offset of up
 * to one second's rotation.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
	public Vector3 speed;

	public Rotate()
	{
	}

	public virtual void Start()
	{
		this.transform.Rotate(this.speed * UnityEngine.Random.Range(0f, 1f));
	}

	public virtual void Update()
	{
		this.transform.Rotate(this.speed * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
