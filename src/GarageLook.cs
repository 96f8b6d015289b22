using UnityEngine;

/// <summary>
/// The look of the garage: an upgrade bought (garage unlock 0-8) shows its object, and each
/// custom material slot colours its renderer with the option chosen in the customize menu.
/// </summary>
[System.Serializable]
public class GarageLook : MonoBehaviour
{
	private static GarageLook m_Instance;

	/// <summary>By garage unlock number: shown once it is bought.</summary>
	public GameObject[] unlockObjects = new GameObject[0];
	/// <summary>By custom material slot: the renderer that takes the chosen option.</summary>
	public Renderer[] materialTargets = new Renderer[0];
	/// <summary>The options, picked by GameScript.GetGarageCustomMaterials(slot), wrapping round.</summary>
	public Color[] materialOptions = new Color[0];

	public static GarageLook Get()
	{
		if (m_Instance == null) m_Instance = (GarageLook)FindObjectOfType(typeof(GarageLook));
		return m_Instance;
	}

	public void ApplyGarageLook(int no)
	{
		unlockObjects[no].SetActive(GameScript.Get().GetGarageUnLocks(no));
	}

	public void ApplyGarageMaterial(int no)
	{
		int option = GameScript.Get().GetGarageCustomMaterials(no) % materialOptions.Length;
		materialTargets[no].material.color = materialOptions[option];
	}
}
