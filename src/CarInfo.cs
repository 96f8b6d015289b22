/*
 * Holds inspector references to a car's hood, door, four suspension corners, engine, underside
 * pieces, driver camera point and drivable model. It has no behaviour of its own.
 */
using System;



using UnityEngine;



[System.Serializable]
public class CarInfo : MonoBehaviour {
	public GameObject hoodModel;
	public GameObject doorModel;
	public GameObject suspFL;
	public GameObject suspFR;
	public GameObject suspRL;
	public GameObject suspRR;
	public GameObject engine;
	public GameObject under;
	public GameObject underEngine;
	public Transform driverCam;
	public GameObject drivableModel;
	
	public virtual void Main() {
	}
}
