/*
 * A component whose Start and Update are both empty, so it does nothing at runtime.
 */
using UnityEngine;

public class KlockiFlip : MonoBehaviour {

	public void Start () {
	
	}
	
	public void Update () {
	
	}
}
