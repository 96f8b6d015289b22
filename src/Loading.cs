/*
 * Switches scenes in two steps. LoadScene stores the target scene in a static field and opens the
 * loading scene. Its object survives the next load and draws a random screenshot with the global
 * loading texts. Its coroutine waits, loads the stored scene, and then waits for the screen fader
 * to begin fading in. After that it logs how long it took and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;

public class Loading : MonoBehaviour {

	/// <summary>
	/// Static so it survives the switch into the loading scene, where the new Loading instance
	/// reads it.
	/// </summary>
	static public string sceneToLoad;
	public UISlider bar;
	public UISprite spriteFill;
	public AsyncOperation async;
	public UITexture shotTex;
	public Texture2D[] loadingShots;
	string debugText;
	int randomTextureNo;
	GUIStyle style;
	
	static public void LoadScene (string s)
	{
		sceneToLoad = s;
		Application.LoadLevel("loading");
	}
	
	public void Awake () {
		GlobalData.loadingTextBonus="";
		GlobalData.blockBonusText=false;
		
		// Kept across the next scene load so the loading screen keeps drawing until the new scene
		// starts fading in.
		DontDestroyOnLoad(transform.gameObject);
		// The int overload leaves out the upper bound, so four shots give an index from 0 to 3.
		randomTextureNo = Random.Range(0, loadingShots.Length);
		style = new GUIStyle ();
		style.normal.textColor = Color.white;
		style.alignment = TextAnchor.MiddleCenter;
	}
	
	public void Start () {
		// Frees memory left by the previous scene before the next one is loaded.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		StartCoroutine(Load());
	}
	
	public void OnGUI ()
	{
		// The screenshot fills the middle 60% of the screen height, from 20% to 80%, and the two
		// text lines sit at 80% and 82%.
		GUI.DrawTexture(new Rect(0, Screen.height*0.2f, Screen.width, Screen.height * 0.6f), loadingShots[randomTextureNo], ScaleMode.ScaleToFit);
		GUI.Label(new Rect(0, Screen.height*0.8f, Screen.width, Screen.height * 0.01f), GlobalData.loadingText, style);
		GUI.Label(new Rect(0, Screen.height*0.82f, Screen.width, Screen.height * 0.01f), GlobalData.loadingTextBonus, style);
	}
	
	public System.Collections.IEnumerator Load()
	{
		yield return new WaitForSeconds(0.5f);
		
		Stopwatch stopwatch = new Stopwatch();
	    stopwatch.Start();
		UnityEngine.Debug.Log("Loading Scene " + sceneToLoad);
		Application.LoadLevel(sceneToLoad);
		yield return new WaitForSeconds(0.5f);
		ScreenFader screenfader = ScreenFader.Get();
		// If the new scene has no fader, the object is destroyed right after the half-second wait.
		if(screenfader)
		{
			while(!screenfader.IsFadingToScreen())
			{
				yield return null;
			}
		}
		
	    stopwatch.Stop();
		UnityEngine.Debug.Log("Loading DONE, Time " + stopwatch.Elapsed);
		Destroy(this.gameObject);
	}
}
