using UnityEngine;

/// <summary>
/// On a wheel: AddBolts puts boltCount copies of boltPrefab in a circle of boltRadius round the
/// wheel's axis (its local x), as children of the wheel. Done once.
/// </summary>
[System.Serializable]
public class WheelBolts : MonoBehaviour
{
	public GameObject boltPrefab;
	public int boltCount = 4;
	private float boltRadius = 0.05f;
	private bool added;

	public void AddBolts()
	{
		if (added) return;
		for (int i = 0; i < boltCount; i++)
		{
			float a = i * Mathf.PI * 2 / boltCount;
			GameObject bolt = (GameObject)Instantiate(boltPrefab);
			bolt.transform.parent = transform;
			bolt.transform.localPosition = new Vector3(0, Mathf.Sin(a) * boltRadius, Mathf.Cos(a) * boltRadius);
			bolt.transform.localRotation = Quaternion.identity;
		}
		added = true;
	}
}
