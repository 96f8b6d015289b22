/*
 * Holds a gerLogo texture; its empty Awake does no work.
 */
using System;
using UnityEngine;

[Serializable]
public class SetLogo : MonoBehaviour
{
	public Texture2D gerLogo;

	public SetLogo()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Main()
	{
	}
}
