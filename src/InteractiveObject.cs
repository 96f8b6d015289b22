using UnityEngine;
using HighlightingSystem;

/// <summary>
/// Something in the garage that the player can point at and click (a car panel, a door, a
/// machine). Raycast finds it under the screen centre, asks SetMouseOver(true) every frame it is
/// pointed at and hands its type ("#hood", "#engine", ...) to GameScript.
/// </summary>
[System.Serializable]
public class InteractiveObject : MonoBehaviour
{
	public string type = string.Empty;
	public bool on = true;
	public float distanceMod = 1f;
	public bool dummy; // a part of the car that never comes off (body, details)

	private Shader[] backupShaders = new Shader[0];

	public virtual void Awake()
	{
		BackupShaders();
	}

	public virtual void SetDummyIO(bool b)
	{
		dummy = b;
	}

	// The highlight of a pointed-at IO is drawn by the renderer's highlighting effect, which draws
	// nothing here.
	public virtual void SetMouseOver(bool b)
	{
	}

	public virtual void HOOff()
	{
	}

	/// <summary>Lets the highlighter pick up changed materials.</summary>
	public virtual void ReinitMaterials()
	{
		Highlighter h = GetComponent(typeof(Highlighter)) as Highlighter;
		if (h) h.ReinitMaterials();
	}

	public virtual void SetLayerRecursively(int layer)
	{
		foreach (Transform t in GetComponentsInChildren(typeof(Transform), true)) t.gameObject.layer = layer;
	}

	/// <summary>Keeps the shaders of the object's materials, to be put back by ReplaceShader(false).</summary>
	public virtual void BackupShaders()
	{
		if (!renderer) return;
		Material[] mats = renderer.materials;
		backupShaders = new Shader[mats.Length];
		for (int i = 0; i < mats.Length; i++) backupShaders[i] = mats[i].shader;
	}

	/// <summary>true: the unmounted look (silhouette shader); false: the kept shaders.</summary>
	public virtual void ReplaceShader(bool b)
	{
		if (!renderer) return;
		Material[] mats = renderer.materials;
		for (int i = 0; i < mats.Length; i++)
		{
			if (b) mats[i].shader = Shader.Find("Cg silhouette enhancement");
			else if (i < backupShaders.Length) mats[i].shader = backupShaders[i];
		}
	}
}
