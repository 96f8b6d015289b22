// Stand-in for OrbCreationExtensions (GameObject helpers): world bounds of an object from its renderers.
using UnityEngine;

namespace OrbCreationExtensions
{
	public static class GameObjectExtensions
	{
		// The box around every renderer of the object and its children; without renderers, an
		// empty box at the object's position.
		public static Bounds GetWorldBounds(this GameObject go)
		{
			Renderer[] rs = go.GetComponentsInChildren<Renderer>();
			if (rs.Length == 0) return new Bounds(go.transform.position, Vector3.zero);
			Vector3 min = rs[0].bounds.min, max = rs[0].bounds.max;
			for (int i = 1; i < rs.Length; i++)
			{
				min = Vector3.Min(min, rs[i].bounds.min);
				max = Vector3.Max(max, rs[i].bounds.max);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}
}
