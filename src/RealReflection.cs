/*
 * Renders the surroundings into a cube RenderTexture from a hidden camera placed at this object
 * plus targetOffset, and binds the texture as _Cube on the materials of chosen renderers. Start
 * sizes the texture from the graphics preset and renders all faces. LateUpdate then refreshes
 * either one face per frame or all six. The camera and texture are created on first use, and
 * OnDisable destroys both.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RealReflection : MonoBehaviour
{
	public GameObject[] alsoSetOn;

	private int cubemapSize;

	public bool oneFacePerFrame;

	public Vector3 targetOffset;

	public bool deep;

	public bool m_VertexLit;

	private Camera cam;

	private RenderTexture rtex;

	public RealReflection()
	{
		this.cubemapSize = 512;
		this.oneFacePerFrame = true;
		this.deep = true;
		this.m_VertexLit = true;
	}

	public virtual void Start()
	{
		if (!((Behaviour)this).enabled)
		{
			return;
		}
		// Size grows with gfxPreset: preset 2 gives 1024 / 2 = 512, and preset 3 gives 1024.
		this.cubemapSize = 1024 / (4 - GameSettings.gfxPreset);
		// 63 sets all six face bits, so the first render fills the whole cubemap.
		this.UpdateCubemap(63);
		Debug.Log(RuntimeServices.op_Addition("Realtime cubemap :", this.cubemapSize));
	}

	public virtual void LateUpdate()
	{
		if (this.oneFacePerFrame)
		{
			// Cycles faces 0..5, so each face refreshes once every six frames; frame 8 gives face
			// 2 and mask 4.
			int num = Time.frameCount % 6;
			int faceMask = 1 << (num & 31);
			this.UpdateCubemap(faceMask);
		}
		else
		{
			this.UpdateCubemap(63);
		}
	}

	public virtual void UpdateCubemap(int faceMask)
	{
		if (!(bool)this.cam)
		{
			GameObject gameObject = new GameObject("CubemapCamera", new Type[]
			{
				typeof(Camera)
			});
			gameObject.transform.position = this.transform.position + this.targetOffset;
			gameObject.transform.rotation = Quaternion.identity;
			// The camera stays disabled, so it renders only through RenderToCubemap.
			this.cam = gameObject.camera;
			// Leaves out this object's own layer and several fixed layer bits, so the reflector is
			// not drawn into its own cubemap.
			this.cam.cullingMask = ~(1 << ((Component)this.transform).gameObject.layer | 2048 | 2097152 | 65536 | 131072 | 8388608);
			this.cam.farClipPlane = 50f;
			this.cam.clearFlags = Camera.main.clearFlags;
			this.cam.backgroundColor = Camera.main.backgroundColor;
			if (this.m_VertexLit)
			{
				this.cam.renderingPath = RenderingPath.VertexLit;
			}
			((Behaviour)this.cam).enabled = false;
		}
		if (!(bool)this.rtex)
		{
			Debug.Log("Creating RealReflection Texture");
			this.rtex = new RenderTexture(this.cubemapSize, this.cubemapSize, 16);
			this.rtex.isPowerOfTwo = true;
			this.rtex.isCubemap = true;
			this.rtex.useMipMap = true;
			// deep binds only the direct children's renderers, not deeper descendants; otherwise
			// this object's own renderer is used.
			if (this.deep)
			{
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
					// renderer.materials returns per-renderer material instances, so other objects
					// sharing a material are not changed.
					Material[] materials = ((Component)transform).renderer.materials;
					int i = ((Array)materials).Length;
					while (num < i)
					{
						materials[num].SetTexture("_Cube", this.rtex);
						num++;
					}
				}
			}
			else
			{
				int j = 0;
				Material[] materials = ((Component)this).renderer.materials;
				int num2 = ((Array)materials).Length;
				while (j < num2)
				{
					materials[j].SetTexture("_Cube", this.rtex);
					j++;
				}
			}
			// Materials are bound once, when the texture is made; later renders update that same
			// texture in place.
			int num3 = 0;
			GameObject[] array = this.alsoSetOn;
			int num4 = ((Array)array).Length;
			while (num3 < num4)
			{
				int num5 = 0;
				Material[] materials = array[num3].renderer.materials;
				int k = ((Array)materials).Length;
				while (num5 < k)
				{
					materials[num5].SetTexture("_Cube", this.rtex);
					num5++;
				}
				num3++;
			}
		}
		((Component)this.cam).transform.position = this.transform.position + this.targetOffset;
		this.cam.RenderToCubemap(this.rtex, faceMask);
	}

	public virtual void OnDisable()
	{
		if ((bool)this.cam)
		{
			UnityEngine.Object.DestroyImmediate(((Component)this.cam).gameObject);
		}
		// After this, the next UpdateCubemap recreates both the camera and the texture and binds
		// the materials again.
		UnityEngine.Object.DestroyImmediate(this.rtex);
	}

	public virtual void Main()
	{
	}
}
