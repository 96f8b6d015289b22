/*
 * At Start, binds a fixed cubemap as _Cube on materials, with the choice of renderers set by
 * flags. doubledeep covers the whole hierarchy, deep covers direct children only, and otherwise
 * only this object's renderer is used. A disabled component does nothing.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RealReflectionSetCubeMap : MonoBehaviour
{
	public bool deep;

	public bool doubledeep;

	public Cubemap cubemap;

	public RealReflectionSetCubeMap()
	{
	}

	public virtual void Start()
	{
		// When both flags are set, doubledeep wins and deep is cleared.
		if (this.deep && this.doubledeep)
		{
			this.deep = false;
		}
		if (!((Behaviour)this).enabled)
		{
			return;
		}
		this.UpdateCubemap();
	}

	/// <summary>
	/// Depth-first: binds this object's materials, then recurses into each child, so every
	/// descendant with a renderer is reached.
	/// </summary>
	public virtual void Recurent(Transform obj)
	{
		if ((bool)((Component)obj).gameObject.renderer)
		{
			int num = 0;
			Material[] materials = ((Component)obj).gameObject.renderer.materials;
			int num2 = ((Array)materials).Length;
			while (num < num2)
			{
				materials[num].SetTexture("_Cube", this.cubemap);
				num++;
			}
		}
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(obj);
		while (enumerator.MoveNext())
		{
			object obj2 = enumerator.Current;
			if (!(obj2 is Transform))
			{
				obj2 = RuntimeServices.Coerce(obj2, typeof(Transform));
			}
			Transform obj3 = (Transform)obj2;
			this.Recurent(obj3);
			UnityRuntimeServices.Update(enumerator, obj3);
		}
	}

	public virtual void UpdateCubemap()
	{
		if (this.doubledeep)
		{
			this.Recurent(this.transform);
			return;
		}
		if (this.deep)
		{
			// Enumerating a Transform yields only its direct children, so grandchildren are left
			// untouched.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (!(obj is Transform))
				{
					obj = RuntimeServices.Coerce(obj, typeof(Transform));
				}
				Transform transform = (Transform)obj;
				if (!(bool)((Component)transform).renderer)
				{
					continue;
				}
				int num = 0;
				Material[] materials = ((Component)transform).renderer.materials;
				int num2 = ((Array)materials).Length;
				while (num < num2)
				{
					materials[num].SetTexture("_Cube", this.cubemap);
					num++;
				}
			}
		}
		else
		{
			int num3 = 0;
			Material[] materials2 = ((Component)this).renderer.materials;
			int num4 = ((Array)materials2).Length;
			while (num3 < num4)
			{
				materials2[num3].SetTexture("_Cube", this.cubemap);
				num3++;
			}
		}
	}

	public virtual void Main()
	{
	}
}
