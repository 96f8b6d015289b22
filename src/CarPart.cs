/*
 * Serializable state of one car part: its object, switched, in-progress and unmounted flags,
 * condition, and tuned id. Defaults are full condition 1 and tunedID -1.
 */
using System;



using UnityEngine;



[Serializable]
public class carPart {
	public GameObject handle;
	public bool switched;
	public bool inprogress;
	public float condition;
	public bool unmounted;
	public int tunedID;
	private bool __unity3dCompatibilityInitialized;
	
	public carPart() {
		// The flag applies defaults once per instance, so either constructor leaves condition 1
		// and tunedID -1.
		if (__unity3dCompatibilityInitialized != true) {
		condition = 1;
		tunedID = -1;
		__unity3dCompatibilityInitialized = true;
		}
	}
	
	public carPart(GameObject go) {
		if (__unity3dCompatibilityInitialized != true) {
		condition = 1;
		tunedID = -1;
		__unity3dCompatibilityInitialized = true;
		}
		handle = go;
		switched = false;
		inprogress = false;
		condition = 1;
		unmounted = false;
		tunedID = -1;
	}
}
