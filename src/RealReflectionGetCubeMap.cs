/*
 * Only stores a from GameObject; its empty Update does no work.
 */
using System;
using UnityEngine;

[Serializable]
public class RealReflectionGetCubeMap : MonoBehaviour
{
	public GameObject from;

	public RealReflectionGetCubeMap()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
