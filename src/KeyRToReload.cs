/*
 * A component whose Update is empty, so adding it changes nothing at runtime.
 */
using UnityEngine;

public class KeyRToReload : MonoBehaviour {

	public void Update () {
	}
}
