/*
 * Defines a mod record and a component that, when scanForMods is set, logs at Start each folder
 * under Mods containing cms15mod.txt.
 */
using UnityEngine;

[System.Serializable]
public class mod
{
	public string path;
	public int type;
	public int name;
}


[System.Serializable]
public class Mods : MonoBehaviour
{
	public bool scanForMods;

	public UnityScript.Lang.Array modList = new UnityScript.Lang.Array();

	public void ScanMods ()
		{

		Debug.Log ("Scanning for mods");

		// Mods sits one level above Application.dataPath.
		string dir = Application.dataPath + "/../Mods/";
		System.IO.DirectoryInfo profileDir = new System.IO.DirectoryInfo(dir);
		if (!profileDir.Exists) return;
		
		// AllDirectories finds marker files at any depth inside Mods.
		System.IO.FileInfo[] fileInfos = profileDir.GetFiles("cms15mod.txt", System.IO.SearchOption.AllDirectories);

		foreach (System.IO.FileInfo fi in fileInfos) Debug.Log ("Mod Found:" + fi.Directory.Name);
		}


	public void Start ()
		{
		if (scanForMods) ScanMods ();
		}
}
