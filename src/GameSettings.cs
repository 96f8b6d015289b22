/*
 * Loads, saves and applies the game's video, audio and control settings, keeping them in
 * PlayerPrefs and mirroring them in static fields that any scene can read. Each menu opener runs
 * LoadSettings, then SetGUI to copy the statics into the NGUI widgets, then shows its panel. Each
 * Save method works the other way: it reads the widgets, writes PlayerPrefs, and calls a
 * SetSettings method that reloads the statics and applies them to the engine. Start runs one of
 * three paths, chosen by the firstScene, menu and game flags set on the component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
	 
[System.Serializable]
public class GameSettings : MonoBehaviour  
{
	/// <summary>
	/// Display names shown in the language list; SetGUI reads them by position, so their order must
	/// match Localization.instance.languages.
	/// </summary>
	private string[] locName = new string[] {
        "Polski",
        "English",
        "French",
        "German",
        "Italian",
        "Russian",
        "Spanish",
        "Turkish",
        "Hungarian",
        "Czech (beta)",
        "Portuguese BR",
        "Dutch (beta)"
    };

	// hello settings bool
	public bool firstScene;
	public bool menu;
	public bool game;
	public bool setClipping;
	
	// ui menu control
	public MenuControl menuControl;
	
	// gfx menu
	public GameObject videoSettingsGUI;
	public UIPopupList resolutionPopUp;
	public UIPopupList gfxPresetPopUp;
	public UIPopupList fullScreenPopUp;
	public UIPopupList aaPopUp;
	public UIPopupList ssaoPopUp;
	public UIPopupList dofPopUp;
	public UIPopupList vsyncPopUp;
	public UIPopupList motionPopUp;
	public UIPopupList headBobPopUp;
	public UIPopupList mirrorReflPopUp;
		
	// audio menu
	public GameObject audioSettingsGUI;
	public UISlider audioGlobalSlider;
	public UISlider audioSfxSlider;
	public UISlider audioMusicSlider;
	public UIPopupList audioAmbientPopUp;
	
	// other menu
	public GameObject otherSettingsGUI;
	public UISlider mouseSensSlider;
	public UISlider keySensSlider;
	public UIPopupList invertMousePopUp;
	public UIPopupList languagePopUp;
	public UIPopupList mouseSmoothPopUp;
	public UIPopupList azertyKeyPopUp;
	public UIPopupList zoomOnPartsPopUp;
	
	// panel patch
	public GameObject patchPanel;
	public UILabel patchText;
	public string patchLink;
	
	// gfx vars
	static public int gfxPreset = 3;
	static public int screenResX = 1024;
	static public int screenResY = 768;
	static public bool fullScreen = true;
	static public int aa = 8;
	static public bool ssao = true;
	static public bool dof = true;
	static public bool motion = true;
	static public bool vsync = true;
	static public bool mirrorRefl = true;
	
	// audio vars
	static public float audioGlobal = 1.0f;
	static public float audioSfx = 1.0f;
	static public float audioMusic = 0.5f;
	static public bool audioAmbient = true;
	
	// other vars
	static public float mouseSens = 5.0f;
	static public float keySens = 5.0f;
	static public bool invertMouse = false;
	static public bool mouseSmooth = true;
	static public bool headBob = true;
	static public bool azertyKey = false;
	static public bool zoomOnParts = true;
	static public bool settingsLoaded;
	static public bool helloWorld;
	
	// profiles
	static public int selectedProfile = -1;
	static public string selectedProfileName = string.Empty;
   
	public virtual void AudiSettings()
	{
		print ("video settings");
		LoadSettings();
		SetGUI();
		NGUITools.SetActive(audioSettingsGUI, true);
	}
	
	public virtual void VideoSettings()
	{
		print ("video settings");
		LoadSettings();
		SetGUI();
		NGUITools.SetActive(videoSettingsGUI, true);
	}
	
	public virtual void OtherSettings()
	{
		print ("other settings");
		LoadSettings();
		SetGUI();
		NGUITools.SetActive(otherSettingsGUI, true);
	}
	
	/// <summary>
	/// Copies every stored setting into the statics, and a missing key falls back to the second
	/// argument. The resolution defaults to the current desktop resolution. Sensitivities are read
	/// as ints, so their values are whole numbers from 1 to 10.
	/// </summary>
	public virtual void LoadSettings()
	{
		print ("load settings");
		gfxPreset = PlayerPrefs.GetInt ("_gfxPreset", 2);
		screenResX = PlayerPrefs.GetInt ("_screenX", Screen.currentResolution.width);
		screenResY = PlayerPrefs.GetInt ("_screenY", Screen.currentResolution.height);
		fullScreen = PlayerPrefsX.GetBool ("_fullScreen", true);
		aa = PlayerPrefs.GetInt ("_aa", 2);
		ssao = PlayerPrefsX.GetBool ("_ssao", false);
		dof = PlayerPrefsX.GetBool ("_dof", false);
		motion = PlayerPrefsX.GetBool ("_motion", false);
		vsync = PlayerPrefsX.GetBool ("_vsync",true);
		mirrorRefl = PlayerPrefsX.GetBool ("_mirrorRefl", false);

		audioGlobal = PlayerPrefs.GetFloat ("_audioGlobal", 1.0f);
		audioSfx = PlayerPrefs.GetFloat ("_audioSfx", 1.0f);
		audioMusic = PlayerPrefs.GetFloat ("_audioMusic", 0.5f);
		audioAmbient = PlayerPrefsX.GetBool ("_audioAmbient", true);

		keySens = PlayerPrefs.GetInt ("_keySens", 5);
		mouseSens = PlayerPrefs.GetInt ("_mouseSens", 5);
		invertMouse = PlayerPrefsX.GetBool ("_invertMouse", false);
		mouseSmooth = PlayerPrefsX.GetBool ("_mouseSmooth", true);
		azertyKey = PlayerPrefsX.GetBool ("_azertyKey", false);
		headBob = PlayerPrefsX.GetBool ("_headBob", true);
		zoomOnParts = PlayerPrefsX.GetBool ("_zoomOnParts", true);
	}
	
	public virtual void SaveSettingsGFX()
	{
		print ("save gfx");
		// Each popup's index is stored as is, so the order of items in the preset list must match
		// the quality levels used by SetSettingsGFX.
		PlayerPrefs.SetInt ("_gfxPreset", gfxPresetPopUp.GetItemIndex);
		// Splits the selection on the character 'x', so "1920x1080" gives "1920" and "1080".
		string[] pRes = resolutionPopUp.selection.Split(("x")[0]);
		PlayerPrefs.SetInt ("_screenX", int.Parse (pRes[0]));
		PlayerPrefs.SetInt ("_screenY", int.Parse (pRes[1]));
		// For every on/off popup, index 1 means on and index 0 means off; SetGUI uses the same
		// mapping when filling them.
		PlayerPrefsX.SetBool ("_fullScreen", (fullScreenPopUp.GetItemIndex == 1));
		// Maps popup index 0..3 to 0, 2, 4 or 8 antialiasing samples; SetGUI maps them back.
		if (aaPopUp.GetItemIndex == 0) PlayerPrefs.SetInt ("_aa", 0);
		if (aaPopUp.GetItemIndex == 1) PlayerPrefs.SetInt ("_aa", 2);
		if (aaPopUp.GetItemIndex == 2) PlayerPrefs.SetInt ("_aa", 4);
		if (aaPopUp.GetItemIndex == 3) PlayerPrefs.SetInt ("_aa", 8);
		PlayerPrefsX.SetBool ("_ssao", (ssaoPopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_dof", (dofPopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_motion", (motionPopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_vsync", (vsyncPopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_mirrorRefl", (mirrorReflPopUp.GetItemIndex == 1));
		PlayerPrefs.Save ();
		// Passing false reloads the values just saved and applies the quality level and resolution
		// as well.
		SetSettingsGFX(false);
	}

	public virtual void SaveSettingsAudio()
	{
		PlayerPrefs.SetFloat ("_audioGlobal", audioGlobalSlider.sliderValue);
		// Only the sfx slider is checked for null, so a menu without it can still be saved.
		if (audioSfxSlider) PlayerPrefs.SetFloat ("_audioSfx", audioSfxSlider.sliderValue);
		PlayerPrefs.SetFloat ("_audioMusic", audioMusicSlider.sliderValue);
		PlayerPrefsX.SetBool ("_audioAmbient", (audioAmbientPopUp.GetItemIndex == 1));
		PlayerPrefs.Save ();
		NGUITools.SetActive(audioSettingsGUI, false);
		SetSettingsAudio();
	}
	
	public virtual void SaveSettingsOther()
	{
		// Turns a slider value from 0..1 into an int from 1 to 10: 0.5 gives 5.5, which truncates
		// to 5, and 1.0 gives 10.
		PlayerPrefs.SetInt ("_keySens", (int)(keySensSlider.sliderValue*9+1));
		PlayerPrefs.SetInt ("_mouseSens", (int)(mouseSensSlider.sliderValue*9+1));
		PlayerPrefsX.SetBool ("_invertMouse", (invertMousePopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_mouseSmooth", (mouseSmoothPopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_azertyKey", (azertyKeyPopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_headBob", (headBobPopUp.GetItemIndex == 1));
		PlayerPrefsX.SetBool ("_zoomOnParts", (zoomOnPartsPopUp.GetItemIndex == 1));
		PlayerPrefs.Save ();
		NGUITools.SetActive(otherSettingsGUI, false);
		SetSettingsOther();
	}
	
	/// <summary>
	/// With ingame false, it reloads the stored values and applies the quality level and screen
	/// resolution. With ingame true, it uses the current statics and skips both. AA and vsync are
	/// applied in both cases.
	/// </summary>
	public virtual void SetSettingsGFX(bool ingame)
	{
		Debug.Log ("SetSettingsGFX");
		if (!ingame) LoadSettings();
		if (!ingame) QualitySettings.SetQualityLevel (gfxPreset, true);
		QualitySettings.antiAliasing = aa;
		QualitySettings.vSyncCount = (vsync) ? 1 : 0;
		
		// In game, the first MirrorReflection found is turned off when reflections are disabled;
		// nothing here turns it back on.
		if(ingame && !mirrorRefl) {
			MirrorReflection mRefl = (MirrorReflection)FindObjectOfType(typeof(MirrorReflection));
			if (mRefl) mRefl.enabled = false;
		}
		if (!ingame) Screen.SetResolution (screenResX, screenResY, fullScreen);
		// In the menu, the main camera receives this message so that its own components can update
		// their image settings.
		if (menu) Camera.main.SendMessage("ApplyCameraQuality");
	}
		
	public virtual void SetSettingsAudio()
	{
		LoadSettings();
		AudioListener.volume = audioGlobal;
		// Music plays at 60% of the stored level, so the default of 0.5 gives a volume of 0.3.
		if (GameObject.Find ("Music")) GameObject.Find ("Music").audio.volume = 0.6f*audioMusic;
	}

	public virtual void SetSettingsOther()
	{
		LoadSettings();
		// The language is taken from the popup, not from PlayerPrefs. A change reloads the current
		// scene so that every label is built again in the new language.
		if (languagePopUp.GetItemIndex != Localization.instance.currentLanguageInt)
		{
			Localization.instance.currentLanguageInt = languagePopUp.GetItemIndex;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	/// <summary>
	/// Each widget is filled only if it is assigned, so one method serves every panel and the menu
	/// scene.
	/// </summary>
	public virtual void SetGUI()
	{
		if (resolutionPopUp)
		{
			List<string> m_resoList = null;
			m_resoList = new List<string>();
			Resolution[] resos = Screen.resolutions;
			// Lists every resolution the screen reports as "WxH", the same format SaveSettingsGFX
			// splits.
			foreach (Resolution reso in resos) m_resoList.Add (reso.width+"x"+reso.height);
			// Later checks overwrite earlier ones, so 22 resolutions end with a text scale of 0.5.
			if (resos.Length > 13) resolutionPopUp.textScale = 0.7f;
			if (resos.Length > 15) resolutionPopUp.textScale = 0.6f;
			if (resos.Length > 20) resolutionPopUp.textScale = 0.5f;
			if (resos.Length > 25) resolutionPopUp.textScale = 0.4f;
			resolutionPopUp.items = m_resoList;
			// If the stored size is not in the list, the popup is still given that text as its
			// selection.
			resolutionPopUp.selection = screenResX+"x"+screenResY;
		}
		if (gfxPresetPopUp) gfxPresetPopUp.SetItemByIndex(gfxPreset);
		if (fullScreenPopUp) fullScreenPopUp.SetItemByIndex((!fullScreen) ? 0 : 1);
		if (aaPopUp)
		{
			// An aa value other than 0, 2, 4 or 8 leaves this popup unchanged.
			if (aa == 0) aaPopUp.SetItemByIndex(0);
			if (aa == 2) aaPopUp.SetItemByIndex(1);
			if (aa == 4) aaPopUp.SetItemByIndex(2);
			if (aa == 8) aaPopUp.SetItemByIndex(3);
		}
		if (ssaoPopUp) ssaoPopUp.SetItemByIndex((!ssao) ? 0 : 1);
		if (dofPopUp) dofPopUp.SetItemByIndex((!dof) ? 0 : 1);
		if (motionPopUp) motionPopUp.SetItemByIndex((!motion) ? 0 : 1);
		if (vsyncPopUp) vsyncPopUp.SetItemByIndex((!vsync) ? 0 : 1);
		if (mirrorReflPopUp) mirrorReflPopUp.SetItemByIndex((!mirrorRefl) ? 0 : 1);
		if (headBobPopUp) headBobPopUp.SetItemByIndex((!headBob) ? 0 : 1);
		
		if (audioGlobalSlider) audioGlobalSlider.sliderValue = audioGlobal;
		if (audioSfxSlider) audioSfxSlider.sliderValue = audioSfx;
		if (audioMusicSlider) audioMusicSlider.sliderValue = audioMusic;
		if (audioAmbientPopUp) audioAmbientPopUp.SetItemByIndex((!audioAmbient) ? 0 : 1);
		
		// Inverts the mapping used when saving: a stored 5 gives (5-1)/9, about 0.44.
		if (mouseSensSlider) mouseSensSlider.sliderValue = (mouseSens-1)/9.0f;
		if (keySensSlider) keySensSlider.sliderValue = (keySens-1)/9.0f;
		if (invertMousePopUp) invertMousePopUp.SetItemByIndex((!invertMouse) ? 0 : 1);
		if (zoomOnPartsPopUp) zoomOnPartsPopUp.SetItemByIndex((!zoomOnParts) ? 0 : 1);
		
		if (languagePopUp)
		{
			List<string> m_langList = null;
			m_langList = new List<string>();
			int n = 0;
			foreach (TextAsset lang in Localization.instance.languages)
			{
			    // Adds one name per loaded language by position, so index n is shared by locName
			    // and the localization list.
			    m_langList.Add (locName[n]);
		        n++;
			}
			languagePopUp.items = m_langList;
			languagePopUp.SetItemByIndex(Localization.instance.currentLanguageInt);
		}
		if (mouseSmoothPopUp) mouseSmoothPopUp.SetItemByIndex((!mouseSmooth) ? 0 : 1);
		if (azertyKeyPopUp)  azertyKeyPopUp.SetItemByIndex((!azertyKey) ? 0 : 1);
	}
	
	/// <summary>
	/// Returns false when the folder above the data path holds any .cdx or .ini file, and true
	/// otherwise.
	/// </summary>
	public virtual bool HelloWorld()
	{
		bool Qgame = true;
		DirectoryInfo saveData = new DirectoryInfo(Application.dataPath + "/../");
		FileInfo[] cdxFiles = saveData.GetFiles("*.cdx");
		if (cdxFiles.Length > 0) Qgame=false;
		FileInfo[] iniFiles = saveData.GetFiles("*.ini");
		if (iniFiles.Length > 0) Qgame=false;
		return Qgame;
	}
	
	/// <summary>
	/// When the reported fillrate is negative, builds an estimate from shader level, then scales it
	/// by core count and video memory. For example, shader level 30 with 4 cores and 1024 MB gives
	/// 3000*2*2 = 12000. At 1024x768 the need is 30/1e6 * (786432+120000) * 320, about 8702. The
	/// result is only logged.
	/// </summary>
	public virtual void AutoDetectRigPower()
	{
		float estimatedFPS = 30;
		int estimatedResolution = Screen.width * Screen.height + 120000;
		int estFilRate = SystemInfo.graphicsPixelFillrate;
		int estShaderLevel = SystemInfo.graphicsShaderLevel;
		int estVRam = SystemInfo.graphicsMemorySize;
		int estCores = SystemInfo.processorCount;
		if (estFilRate < 0)
		{
			if (estShaderLevel < 10) { estFilRate = 1000; }
			else if (estShaderLevel < 20) { estFilRate = 1300; }
			else if (estShaderLevel < 30) { estFilRate = 2000; }
			else { estFilRate = 3000; }
			if (estCores >= 8) estFilRate = (int)(estFilRate * 3.5f);
			else if (estCores >= 6) estFilRate = estFilRate * 3;
			else if (estCores >= 3) estFilRate = estFilRate * 2;
			if (estVRam >= 2048) estFilRate = estFilRate * 3;
			else if (estVRam >= 1024) estFilRate = estFilRate * 2;
			else if (estVRam <= 512) estFilRate = estFilRate / 2;
		}
		float desiredFillRate = (estimatedFPS / 1000000.0f) * estimatedResolution * 320;
		Debug.Log ("Fillrate: "+estFilRate+"fillneed: "+desiredFillRate);
	}
	
	public virtual void Awake()
	{
	    // Restores the index of the last chosen profile and, if stored under "profile<n>/name",
	    // its name.
	    if (ES2.Exists("selectedProfile"))
	    {
	        selectedProfile = ES2.Load<int> ("selectedProfile");
	        if (ES2.Exists("profile"+selectedProfile.ToString()+"/name")) selectedProfileName = ES2.Load<string> ("profile"+selectedProfile.ToString()+"/name");
	    }
	}
	
	public virtual void Start ()
	{
		Screen.showCursor = false;
		if (firstScene)
		{
			string[] sArgs = System.Environment.GetCommandLineArgs();
			// Starting with "resetSettings" as the first command-line argument deletes every
			// PlayerPrefs key before anything else is read.
			if (sArgs.Length>1 && sArgs[1]=="resetSettings") PlayerPrefs.DeleteAll();
			// Only on first run, or after a reset, the system language picks the stored language
			// name. Any language not listed here stays "English".
			if (PlayerPrefs.GetString("Language")==string.Empty)
			{
				Debug.Log ("First Run : No Language Selected");
				SystemLanguage sysLang = Application.systemLanguage;
				Debug.Log ("sysLang : "+sysLang);
				string gameLang = "English";
				switch (sysLang) {
					case SystemLanguage.Polish:  gameLang="Polish"; break;
					case SystemLanguage.English: gameLang="English"; break;
					case SystemLanguage.French:  gameLang="French"; break;
					case SystemLanguage.German:  gameLang="German"; break;
					case SystemLanguage.Italian: gameLang="Italian"; break;
					case SystemLanguage.Russian: gameLang="Russian"; break;
					case SystemLanguage.Spanish: gameLang="Spanish"; break;
					case SystemLanguage.Hungarian: gameLang="Hungarian"; break;
					case SystemLanguage.Turkish: gameLang="Turkish"; break;
					case SystemLanguage.Czech: gameLang="Czech"; break;
					case SystemLanguage.Dutch: gameLang="Dutch"; break;
				}
				Debug.Log ("game Lang: "+gameLang);
				PlayerPrefs.SetString ("Language", gameLang);
			}
			Debug.Log ("Init : "+GlobalData._BuildVersion);
			Debug.Log ("dataPath :"+Application.dataPath);
			Debug.Log ("savePath :"+Application.persistentDataPath);
			Debug.Log ("deviceModel :"+SystemInfo.deviceModel);
			Debug.Log ("deviceName :"+SystemInfo.deviceName);
			Debug.Log ("graphicsShaderLevel :"+SystemInfo.graphicsShaderLevel);
			Debug.Log ("operatingSystem :"+SystemInfo.operatingSystem);
			Debug.Log ("graphicsDeviceName :"+SystemInfo.graphicsDeviceName);
			Debug.Log ("graphicsPixelFillrate :"+SystemInfo.graphicsPixelFillrate);
			Debug.Log ("processorCount :"+SystemInfo.processorCount);
			Debug.Log ("graphicsMemorySize :"+SystemInfo.graphicsMemorySize);
			Debug.Log ("systemMemorySize :"+SystemInfo.systemMemorySize);
			if (!HelloWorld()) helloWorld = true;
			// Settings are applied here before the next scene loads, so later scenes only need the
			// in-game path.
			SetSettingsGFX(false);
			SetSettingsAudio();
			Debug.Log ("gfxPreset:"+gfxPreset);
			Debug.Log ("fullScreen:"+fullScreen);
			Debug.Log ("aa:"+aa);
			Debug.Log ("ssao:"+ssao);
			Debug.Log ("dof:"+dof);
			Debug.Log ("motion:"+motion);
			Debug.Log ("vsync:"+vsync);
			Debug.Log ("mirrorRefl:"+mirrorRefl);
			// Loads the scene after this one in build order. The rest of Start still runs in this
			// call, including setting settingsLoaded.
			Application.LoadLevel (Application.loadedLevel + 1);
		}
		if (menu)
		{
			GlobalData.loadingText = Localization.instance.Get("GUI_Wczytywanie");
			SetGUI();
		}
		// Game scenes apply only AA, vsync and reflections, and keep the quality level and
		// resolution set in the first scene.
		if (game) SetSettingsGFX(true);
		// These messages go to other components on the same object, in the first scene and in game
		// scenes respectively.
		if ((firstScene) && (setClipping)) gameObject.SendMessage("BackUpOriginal");
		if ((game) && (setClipping)) gameObject.SendMessage("ClipC");
		settingsLoaded = true;
	}
	
	public virtual void LoadScene(string name) 
	{
		Application.LoadLevel (name);			
	}

	public virtual void Main () 
	{
	
	}
}
