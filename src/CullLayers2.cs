/*
 * Sets main-camera cull distances per layer as a fraction of its far plane, e.g. 0.5 with far 1000
 * culls that layer beyond 500. Start applies them once, and Update repeats this only when
 * realTimeUpdate is set.
 */
using UnityEngine;

[System.Serializable]
public class cull
{
	public int layer;
	public float normalizedDistance;
}

[System.Serializable]
public class CullLayers2 : MonoBehaviour
{
	public bool realTimeUpdate;
	public cull[] normalizedDistances;
	public float[] Distances = new float[32];
	float Max = 0;
	
	public virtual void Start()
	{
		int i = 0;
		foreach(cull item in normalizedDistances)
		{
			// layer indexes the 32-entry array, so it must lie in 0..31.
			Distances[item.layer] = item.normalizedDistance*Camera.main.far;
			i++;
		}
		Camera.main.layerCullDistances = Distances;
	}
	
	public virtual void Update()
	{
		if(!realTimeUpdate)
			return;
		int i = 0;
		foreach(cull item in normalizedDistances)
		{
			Distances[item.layer] = item.normalizedDistance*Camera.main.far;
			i++;
		}
		Camera.main.layerCullDistances = Distances;
	}
}
