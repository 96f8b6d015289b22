/*
 * Each frame eases the rotation toward its last rotation plus a noise offset, at ten times the
 * frame time, then stores the result so the offsets build on each other.
 */
using System;
using UnityEngine;

[Serializable]
public class ShakeObject : MonoBehaviour
{
	public Vector3 lastRot;
	public ShakeObject()
	{
	}
	
	public virtual void Awake()
	{
		lastRot = transform.rotation.eulerAngles;
	}
	
	public virtual void Update()
	{
		Vector3 shake = Vector3.Scale(HelpClass.Noise(0.5f), new Vector3(1,1,1));
		Vector3 shakeAdd = lastRot;
		shakeAdd.x += shake.x;
		shakeAdd.y += shake.y;
		shakeAdd.z += shake.z;
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(shakeAdd.x, shakeAdd.y, shakeAdd.z),Time.deltaTime*10);
		lastRot = transform.rotation.eulerAngles;
	}
}
