/*
 * Runs the main menu: it cycles through camera path animations, scales an effect transform with
 * the low-band loudness of a playing sound, and manages four save profile slots kept under
 * "profile0/" to "profile3/" keys. Profile names, the selected profile and saved games are read
 * through ES2 keys and direct file checks under Application.persistentDataPath. Most profile
 * changes are followed by NameProfiles, CheckButtons and GlobalData.LoadGlobals, which refresh
 * labels, button states and globals. Confirmations use ask windows loaded from a resource. The
 * slot awaiting delete or recovery is held in a field until the Yes callback runs. Starting a game
 * fades to black and loads the "garaz" scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuControl : MonoBehaviour
{
	public CameraPathBezierAnimator[] paths;
	public GameObject guiProfilesPanel;
	public GameObject gui_askPanel;
	public Collider playButton;

	public UIButton newGameButton;
	public UIButton continueGameButton;
	public UIButton[] profileButtons;
	public   UIButton[] profileDeleteButtons;
	public   UIButton[] profileRecoverButtons;
	public   UIButton profileNewButton;
	public   UIButton profileManageButton;
	public GameObject profileSelectedFrame;

	private bool switchDoor = false;
	private bool switchHood = false;

	GameObject usePath;
	float timer;
	float nextFlash;
	float nextFlashPause;
	bool hiddenBody;

	int delProfTemp = -1;
	int setNameTemp = -1;
	public GameObject nameWindow;

	public AudioSource slowMoSound;

	public UILabel savedDate1;
	public UILabel savedDate2;
	
	public AudioSource musicAudio;
	
	public BloomAndLensFlares fx;
	public Transform fxTransform;
	Vector3 fxTransformOrg;
	public Renderer mat;
	/// <summary>
	/// Spectrum buffer for GetSpectrumData, which needs a power-of-two length; 1024 bins span 0 to
	/// fMax.
	/// </summary>
	float[] freqData = new float[1024];
	/// <summary>
	/// Nyquist frequency, half the output sample rate, set in Awake before any BandVol call.
	/// </summary>
	float fMax;
	
	
	/// <summary>
	/// Averages the spectrum bins between fLow and fHigh. At a 48000 Hz output, fMax is 24000, so
	/// BandVol(100, 300) gives n1 = floor(4.27) = 4 and n2 = floor(12.8) = 12, and returns the mean
	/// of 9 bins. It returns 0 while the sound is silent.
	/// </summary>
	public float BandVol(float fLow, float fHigh)
	{
		if (!slowMoSound.audio.isPlaying)
			return 0;

		// Clamping keeps fHigh at or above fLow, so n2 >= n1 and the divisor below is at least 1.
		fLow = Mathf.Clamp (fLow, 20, fMax);
		fHigh = Mathf.Clamp (fHigh, fLow, fMax);
		
		slowMoSound.audio.GetSpectrumData(freqData, 0, FFTWindow.BlackmanHarris);
		
		int n1 = (int) Mathf.Floor (fLow * 1024 / fMax);
		int n2 = (int) Mathf.Floor(fHigh * 1024 / fMax);
		float sum = 0;

		for (int i = n1; i <= n2; i++) 
		{
			sum += freqData[i];
		}

		return sum / (n2-n1+1);
	}
		
	public void LateUpdate ()
		{
		// Scale is the original times (1 + 3 × band average). When nothing plays, BandVol returns
		// 0 and the transform goes back to its original scale.
		fxTransform.localScale = fxTransformOrg * (1 + BandVol (100, 300) * 3);
		}

	public void CheckButtons()
	{
		// Four is the slot count, so a new profile is offered only while a slot is free.
		if (ProfilesCount() < 4) profileNewButton.isEnabled = true; else profileNewButton.isEnabled = false;

		if (ProfilesCount() == 0)
		{
			    profileManageButton.isEnabled = false;
				continueGameButton.isEnabled = false;
				newGameButton.isEnabled = false;
		}
		else
		{
			profileManageButton.isEnabled = true;
			newGameButton.isEnabled = true;
			continueGameButton.isEnabled = ProfileSavedGame(GameSettings.selectedProfile);
		}

		// Checked after the branches above so that having no selection overrides them and disables
		// both game buttons.
		if (GameSettings.selectedProfile == -1)
		{
			continueGameButton.isEnabled = false;
			newGameButton.isEnabled = false;
		}
		
	}
	
	// Use this for initialization
	public void Awake () {
		// Captured before LateUpdate starts multiplying it, so scaling is always relative to the
		// authored size.
		fxTransformOrg = fxTransform.localScale;
		fMax = AudioSettings.outputSampleRate / 2;
		
		// With no profiles on disk, the name window opens at once so the player must create one.
		if (ProfilesCount() == 0) PopUpNewProfile();

		// Restores the selection saved by SelProfile, CreateNewProfile or DelYes in an earlier
		// session.
		if (ES2.Exists("selectedProfile"))
		{
			GameSettings.selectedProfile = ES2.Load<int>("selectedProfile"); 
			GameSettings.selectedProfileName = GetProfileName(GameSettings.selectedProfile);
			
			GlobalData.Get().LoadGlobals();			
		}

		CheckButtons();
		NameProfiles();
		
		StartCoroutine(AnimLoop());
	}

	/// <summary>
	/// Clears and focuses the name input before showing the window; SetName handles the entered
	/// text.
	/// </summary>
	public void PopUpNewProfile ()
	{
		((UIInput)nameWindow.transform.FindChild ("Center/Panel/Input").GetComponent(typeof(UIInput))).selected = true;
		((UIInput)nameWindow.transform.FindChild ("Center/Panel/Input").GetComponent(typeof(UIInput))).text = string.Empty;

		NGUITools.SetActive (nameWindow, true);


	}

	public void PopUpProfiles ()
	{
		NGUITools.SetActive(guiProfilesPanel, true);
		NameProfiles();
	}

	/// <summary>
	/// Plays the paths in array order and wraps to index 0 after the last. Playback is checked only
	/// every 15 seconds, so the next path can start up to 15 s after one ends. The enabled flag is
	/// checked only between paths.
	/// </summary>
	public IEnumerator AnimLoop()
	{
		int pathNum = 0;
		while (this.enabled == true)
		{
			paths[pathNum].Stop();
			paths[pathNum].Play();
			
			while (paths[pathNum].playing)
			{ 
				yield return new WaitForSeconds(15);
				
			}
			
			pathNum++;
			if (pathNum > paths.Length-1) pathNum = 0;
			
		}
		yield return new WaitForSeconds(1);
	}
	
	
	/// <summary>
	/// Starting slowMoSound is what lets BandVol return non-zero, so the effect transform pulses
	/// while it plays.
	/// </summary>
	public void FlashBody (bool gfx)
	{
		slowMoSound.Play();
	}

	/// <summary>
	/// Set once by Exit so later calls return at once instead of restarting the fade and quit.
	/// </summary>
	bool quitting;

	/// <summary>
	/// Fades the "Music" object's volume to 0 over 2 s. After 1 s it fades the screen over 1 s,
	/// then quits, about 2 s in all.
	/// </summary>
	public IEnumerator Exit()
	{
	  if (quitting) yield break;

		quitting = true;
		Debug.Log ("Exit Game");

		iTween.AudioTo(GameObject.Find("Music"), iTween.Hash("volume",0, "time",2));
			yield return new WaitForSeconds(1);
				

					ScreenFader.Get().FadeToBlack(1);
					yield return new WaitForSeconds(1);
					Debug.Log ("Quit");
					Application.Quit();
	}

	public void GameNew()
	{
	// An existing "global" file means a game in progress, so the player must confirm wiping it
	// first.
	if (ProfileSavedGame(GameSettings.selectedProfile)) AskWindow("M_rozpoaczacOdNowa", DelCurrentGame);
	else StartCoroutine(GameContinue()); 
	}

	public void DelCurrentGame(GameObject go)
	{
	CancelWindow(go);
	// Deleting the profile folder also removes its name, so the name is saved back right after to
	// keep the slot occupied and selected.
	ES2.Delete("profile" + GameSettings.selectedProfile.ToString() + "/");
	ES2.Save(GameSettings.selectedProfileName, "profile" + GameSettings.selectedProfile.ToString() + "/name"); 

	StartCoroutine(GameContinue());
	}

	public IEnumerator GameContinue()
	{

		ScreenFader.Get().FadeToBlack(1);
		// The wait matches the 1 s fade so the scene loads on a black screen.
		yield return new WaitForSeconds(1);
		Loading.LoadScene("garaz");
	}



	/// <summary>
	/// Adds an AskWindow prefab under gui_askPanel at z -8 and sets its label from the localization
	/// key. Yes calls the given delegate and No closes the window. Both receive the button object,
	/// and CancelWindow destroys that button's parent, the window root.
	/// </summary>
	public void AskWindow (string text, UIEventListener.VoidDelegate okButtonSendTo)
	{
		UnityEngine.Object newWindowObject = Resources.Load("AskWindow");
		GameObject gameObject = (GameObject)NGUITools.AddChild(gui_askPanel, (GameObject) newWindowObject);
		gameObject.transform.localPosition = new Vector3(0, 0, -8);
		((UILabel)gameObject.transform.FindChild("question").GetComponent(typeof(UILabel))).text = Localization.instance.Get(text);

		UIEventListener.Get(gameObject.transform.FindChild ("YesButton").gameObject).onClick = okButtonSendTo;
		UIEventListener.Get(gameObject.transform.FindChild ("NoButton").gameObject).onClick = CancelWindow;



	}

	/// <summary>
	/// Same as AskWindow, but shows the text as given, with no localization lookup.
	/// </summary>
	public void AskWindowNoLocal (string text, UIEventListener.VoidDelegate okButtonSendTo)
	{
		UnityEngine.Object newWindowObject = Resources.Load("AskWindow");
		GameObject gameObject = (GameObject)NGUITools.AddChild(gui_askPanel, (GameObject) newWindowObject);
		gameObject.transform.localPosition = new Vector3(0, 0, -8);
		((UILabel)gameObject.transform.FindChild("question").GetComponent(typeof(UILabel))).text = text;
		
		UIEventListener.Get(gameObject.transform.FindChild ("YesButton").gameObject).onClick = okButtonSendTo;
		UIEventListener.Get(gameObject.transform.FindChild ("NoButton").gameObject).onClick = CancelWindow;
		
		
		
	}

	/// <summary>
	/// Single-button window whose button only closes it. The text is passed through
	/// Localization.Get.
	/// </summary>
	public void InformationWindow (string text)
	{
		UnityEngine.Object newWindowObject = Resources.Load("InformationWindow");
		GameObject gameObject = (GameObject)NGUITools.AddChild(gui_askPanel, (GameObject) newWindowObject);
		gameObject.transform.localPosition = new Vector3(0, 0, -8);
		((UILabel)gameObject.transform.FindChild("question").GetComponent(typeof(UILabel))).text = Localization.instance.Get(text);
		
		UIEventListener.Get(gameObject.transform.FindChild ("YesButton").gameObject).onClick = CancelWindow;
		
		
		
	}

	public void CancelWindow(GameObject go)
	{
		// Buttons are direct children of the window root, so destroying the clicked button's
		// parent removes the whole window.
		Destroy (go.transform.parent.gameObject);
	}

	/// <summary>
	/// Saves the selection under "selectedProfile" so Awake restores it next launch.
	/// </summary>
	public void SelProfile (int no)
	{
		GameSettings.selectedProfile = no;
		ES2.Save (GameSettings.selectedProfile, "selectedProfile");
		GameSettings.selectedProfileName = GetProfileName(GameSettings.selectedProfile);
		NameProfiles ();
		CheckButtons();
		GlobalData.Get().LoadGlobals(); 
	}

	public void DelProfile (int no)
	{
		// Kept for DelYes, which runs later from the ask window's Yes button.
		delProfTemp = no;
		AskWindow("M_SkasowacSave", DelYes);
	}

	public void RecoverFromBackup (int no)
	{
		recoverProfTemp = no;
		// The backup date is read from a tag and inserted into the localized question's format
		// string.
		string dateBackup = ES2.Load<string>("profile" + no.ToString() + "/backup/global?tag=date");

		AskWindow(string.Format(Localization.instance.Get("M_Backup_RecoverAsk"),dateBackup), RecoverYes);
	}

	/// <summary>
	/// Slot for RecoverYes; starts at 0 until RecoverFromBackup sets it.
	/// </summary>
	int recoverProfTemp;

	public void SetName (string a)
	{
		// Empty input is ignored and the name window stays open.
		if (a != string.Empty)
		{
			NGUITools.SetActive (nameWindow, false);
			CreateNewProfile(a);
			NameProfiles ();
		}
	}

	/// <summary>
	/// Replaces a profile's live files with its backup copies. On any exception it shows the error
	/// and skips the refresh below.
	/// </summary>
	public void RecoverYes (GameObject go)
	{
		CancelWindow (go);
		
		Debug.Log ("Recover Save");

		try
		{
			string profileNamePlus = "profile" + recoverProfTemp.ToString () + "/";
			System.IO.DirectoryInfo profileDir = new System.IO.DirectoryInfo(Application.persistentDataPath+ "/" + profileNamePlus);
		string profileDirBackup = Application.persistentDataPath+ "/" + profileNamePlus + "backup/";
		
			// GetFiles without a search option lists only the top level, so the backup subfolder
			// survives this delete.
			System.IO.FileInfo[] fileInfoUser = profileDir.GetFiles("*.*");
		foreach (System.IO.FileInfo fi in fileInfoUser) fi.Delete();
		
			System.IO.DirectoryInfo profileBackupDir = new System.IO.DirectoryInfo(profileDirBackup);
			System.IO.FileInfo[] fileInfoBackup = profileBackupDir.GetFiles("*.*");
		// Overwrite is on, since a backup file can share its name with one already in the profile
		// folder.
		foreach (System.IO.FileInfo fi in fileInfoBackup) fi.CopyTo(Application.persistentDataPath+ "/" + profileNamePlus + fi.Name , true);
		

		}
		catch (System.Exception e)
		{
			InformationWindow("RECOVER BACKUP ERROR\n" + e.Message);
			return;
		}

		InformationWindow ("OK");

		CheckButtons();
		GlobalData.Get().LoadGlobals();
	}
	
	public void DelYes (GameObject go)
	{
		CancelWindow (go);

		// -1 means no slot was requested, so nothing is deleted.
		if (delProfTemp == -1)
			return;

		// Deleting the selected profile clears the selection first; GetProfileName(-1) yields an
		// empty name.
		if (GameSettings.selectedProfile == delProfTemp)
		{
			GameSettings.selectedProfile = -1;
			GameSettings.selectedProfileName = GetProfileName(GameSettings.selectedProfile);
			ES2.Save(GameSettings.selectedProfile, "selectedProfile");
			
		}
		
		ES2.Delete("profile" + delProfTemp.ToString() + "/");
		
		NameProfiles ();
		CheckButtons();
		GlobalData.Get().LoadGlobals();


	}

	public void CreateNewProfile (string name)
	{
	// Checks run from slot 3 down, so the last match wins and the lowest free slot is used. With
	// slots 0 and 2 taken, a becomes 3, then 1, giving 1. With all four taken it stays -1 and
	// nothing is created.
	int a  = -1;

	if (!ES2.Exists("profile3/name")) a = 3;
	if (!ES2.Exists("profile2/name")) a = 2;
	if (!ES2.Exists("profile1/name")) a = 1;
	if (!ES2.Exists("profile0/name")) a = 0;

	if (a == -1) return;


	ES2.Save (name, "profile" + a.ToString() + "/name");

	GameSettings.selectedProfile = a;
	GameSettings.selectedProfileName = GetProfileName(GameSettings.selectedProfile);
	ES2.Save (GameSettings.selectedProfile, "selectedProfile");

	CheckButtons ();
	GlobalData.Get().LoadGlobals();

	}

	/// <summary>
	/// Returns an empty string for an unused slot, which NameProfiles and CheckButtons treat as
	/// empty.
	/// </summary>
	public string GetProfileName (int no)
	{
		if (ES2.Exists("profile" + no.ToString() + "/name"))
		return ES2.Load<string>("profile" + no.ToString() + "/name");
		else return string.Empty;
		
	}

	public int ProfilesCount ()
	{
		int a = 0;
		for (int i=0;i<4;i++)
		{
			// Counts slots by checking the "name" file on disk for indexes 0 to 3, not by an ES2
			// lookup.
			if (System.IO.File.Exists(Application.persistentDataPath+ "/" + "profile" + i.ToString() + "/name")) a++;
		}

		return a;
	}

	public bool ProfileSavedGame (int no)
	{
		// A profile has a game in progress exactly when its "global" file exists.
		string path = Application.persistentDataPath+ "/profile" + no.ToString() + "/global";
		if (!(System.IO.File.Exists(path))) return false; else return true;
	}

	public void NameProfiles ()
	{
		// i pairs each profile button with the same index in profileDeleteButtons and
		// profileRecoverButtons, so those arrays need at least as many entries.
		int i=0;

		foreach (UIButton button in profileButtons)
		{
			if (GetProfileName(i) == string.Empty)
			      {
				((UILabel)button.transform.FindChild ("Label").GetComponent(typeof(UILabel))).text = Localization.instance.Get("M_Pusty");
				profileDeleteButtons[i].isEnabled = false;
				profileButtons[i].isEnabled = false;
				profileRecoverButtons[i].isEnabled = false;

			      }
			      else
			      {
				((UILabel)button.transform.FindChild ("Label").GetComponent(typeof(UILabel))).text = GetProfileName(i);
				profileDeleteButtons[i].isEnabled = true;
				profileButtons[i].isEnabled = true;

				// Recovery is offered only when the backup carries the canRevertFromBackup tag.
				if (ES2.Exists("profile" + i.ToString () + "/backup/global?tag=canRevertFromBackup"))
					profileRecoverButtons[i].isEnabled = true;
				else
					profileRecoverButtons[i].isEnabled = false;
			      }

		if (GameSettings.selectedProfile == -1)
			profileSelectedFrame.active = false;
		else
			profileSelectedFrame.active = true;

			// Moves the selection frame to the height of the selected row's delete button, keeping
			// its x and z.
			if (GameSettings.selectedProfile == i)
			{


				Vector3 pos =((Transform) profileDeleteButtons[i].transform).position;
				float tt = pos.y;
				Vector3 aa = profileSelectedFrame.transform.position;
				aa.y = tt;
				profileSelectedFrame.transform.position = aa;
				
			}

			i++;
		
		}


	}

}
