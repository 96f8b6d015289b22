/*
 * Drives the start, the intro and the main menu through Host commands, then checks three things:
 * the scene name, the text dump from Host.Screen, and state read back through ES2, PlayerPrefs and
 * the engine's settings. Most tests begin with ToMenu, which resets the static profile selection,
 * builds a fresh world and skips the intro. Tests that need a save first write it and then call
 * Host.Start and World.SkipIntro, so the menu reads the save. Several asserts depend on their
 * waits falling between scene changes, so longer fades or loading delays in the game can change
 * which scene a check sees.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, the intro and the main menu, driven as a player would.</summary>
public class MenuTests
{
	// A fresh world and save folder, through the intro (skipped) into the menu.
	static void ToMenu()
	{
		// Static fields keep their values across tests in one process, so the profile selection is
		// cleared here before the world is rebuilt.
		GameSettings.selectedProfile = -1;
		GameSettings.selectedProfileName = string.Empty;
		World.Fresh();
		World.SkipIntro();
	}

	[Fact]
	public void ProgramStartsThroughTheIntroToTheMenu()
	{
		World.Fresh();
		// A fresh world starts in the intro scene with these defaults: English, quality level 2
		// and antialiasing 2. The settings and garage tests below rely on the same values.
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(2, QualitySettings.antiAliasing);
		// After 1.5 s the intro is still running, so the later move to the menu comes from the
		// Escape press and not from the intro ending on its own.
		Host.Run("wait 1.5");
		Assert.Equal("intro", Application.loadedLevelName);
		Host.Run("key Escape");
		Host.Run("wait 1.5");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Contains("UI/Info/Welcome: Welcome", Host.Screen());
	}

	[Fact]
	public void StartAppliesSavedSettingsUnlessResetSettingsIsGiven()
	{
		World.Fresh();
		// Host.Start reads back the saved preset 0 and Polish. This shows the values really are
		// applied, so the second half can show resetSettings overriding them.
		PlayerPrefs.SetInt("_gfxPreset", 0);
		PlayerPrefs.SetString("Language", "Polish");
		Host.Start();
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal("Polish", PlayerPrefs.GetString("Language"));

		// The finally puts back empty arguments even if Start throws, so later Host.Start calls in
		// other tests do not reset the settings.
		Host.SetGameArgs(new[] { "resetSettings" });
		try { Host.Start(); }
		finally { Host.SetGameArgs(new string[0]); }
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void NameWindowOpensWithoutProfilesAndTheNameIsSaved()
	{
		ToMenu();
		// With no profile saved, the name window is on screen. Typing into its Input and then
		// clicking elsewhere creates profile 0 under that name.
		Assert.Contains("UI/NameWindow/Center/Panel/Title", Host.Screen());
		Host.Run("type Input Tom");
		Host.Run("click UI/Main/Profiles");
		string screen = Host.Screen();
		Assert.DoesNotContain("NameWindow", screen);
		Assert.Contains("UI/Profiles/Profile0/Label: Tom", screen);
		Assert.Contains("UI/Info/Profile: Tom", screen);
		Assert.Equal("Tom", ES2.Load<string>("profile0/name"));
	}

	[Fact]
	public void ProfilesAreSelectedAndDeletedAfterAsking()
	{
		ToMenu();
		Host.Run("type Input Tom");
		// Saving gives profile 0 a date under the global key's date tag, which the SaveDate label
		// must match once Tom is selected again.
		GlobalData.Get().SaveGame();
		Host.Run("click UI/Main/Profiles");
		Host.Run("click UI/Profiles/New");
		Host.Run("type Input Ann");
		// the new profile's own save date: none
		Assert.DoesNotContain("UI/Info/SaveDate", Host.Screen());
		Host.Run("click UI/Profiles/Profile0");
		Assert.Contains("UI/Info/Profile: Tom", Host.Screen());
		Assert.Contains("UI/Info/SaveDate: " + ES2.Load<string>("profile0/global?tag=date"), Host.Screen());
		// Clicking a profile also writes its index to the selectedProfile key.
		Assert.Equal(0, ES2.Load<int>("selectedProfile"));

		Host.Run("click UI/Profiles/Delete0");
		Assert.Contains("question: Delete this profile?", Host.Screen());
		// No leaves the profile and its label as they were. Only the second Delete, confirmed with
		// Yes, empties slot 0 and removes its name key.
		Host.Run("click NoButton");
		Assert.Contains("UI/Profiles/Profile0/Label: Tom", Host.Screen());
		Host.Run("click UI/Profiles/Delete0");
		Host.Run("click YesButton");
		Assert.Contains("UI/Profiles/Profile0/Label: Empty", Host.Screen());
		Assert.DoesNotContain("UI/Info/SaveDate", Host.Screen());
		Assert.False(ES2.Exists("profile0/name"));
	}

	[Fact]
	public void BackupIsRestoredAfterAskingAndOnlyWhenThereIsOne()
	{
		ToMenu();
		Host.Run("type Input Tom");
		Host.Run("click UI/Main/Profiles");
		// With no save yet there is no backup, so Host.Run reports the click as refused.
		Assert.StartsWith("refused", Host.Run("click UI/Profiles/Restore0"));
		// Two saves in a row, first with 9000 and then with 500. The restore brings back 9000,
		// both in the file and in GlobalData.money, so the backup holds the state from before the
		// latest save.
		GlobalData.money = 9000;
		GlobalData.Get().SaveGame();
		GlobalData.money = 500;
		GlobalData.Get().SaveGame();
		Host.Run("click UI/Profiles/Close");
		Host.Run("click UI/Main/Profiles");

		Host.Run("click UI/Profiles/Restore0");
		Assert.Contains("question: Restore the backup from", Host.Screen());
		Host.Run("click YesButton");
		Assert.Contains("InformationWindow(Clone)/question: OK", Host.Screen());
		Assert.Equal(9000, ES2.Load<int>("profile0/global?tag=money"));
		Assert.Equal(9000, GlobalData.money);
	}

	[Fact]
	public void ContinueShowsTheLoadingScreenThenTheGarage()
	{
		ToMenu();
		Host.Run("type Input Tom");
		// Continue is refused while the profile has no save.
		Assert.StartsWith("refused", Host.Run("click UI/Main/Continue"));
		GlobalData.money = 700;
		GlobalData.Get().SaveGame();
		// Restarting makes the menu read the new save. After 1.2 s the loading scene is up, and
		// after about 1 s more the garage, with the saved 700 money loaded.
		Host.Start();
		World.SkipIntro();
		Host.Run("click UI/Main/Continue");
		Host.Run("wait 1.2");
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Contains("LoadingText: Loading...", Host.Screen());
		Host.Run("wait 1");
		Assert.Equal("garaz", Application.loadedLevelName);
		Assert.Equal(700, GlobalData.money);
	}

	[Fact]
	public void NewGameAsksFirstWhenThereIsASaveThenStartsAfresh()
	{
		ToMenu();
		Host.Run("type Input Tom");
		GlobalData.money = 700;
		GlobalData.Get().SaveGame();
		Host.Run("click UI/Main/NewGame");
		Assert.Contains("question: Start a new game?", Host.Screen());
		Host.Run("click NoButton");
		Assert.Equal("menu", Application.loadedLevelName);
		Host.Run("click UI/Main/NewGame");
		Host.Run("click YesButton");
		Host.Run("wait 2.2");
		Assert.Equal("garaz", Application.loadedLevelName);
		// This passes if the global save is gone or no longer holds 700, so either way of starting
		// over is accepted. The name is kept and money starts at 2000.
		Assert.False(ES2.Exists("profile0/global") && ES2.Load<int>("profile0/global?tag=money") == 700);
		Assert.Equal("Tom", ES2.Load<string>("profile0/name"));
		Assert.Equal(2000, GlobalData.money);
	}

	[Fact]
	public void QuitFadesTheMusicAndEndsTheProgram()
	{
		ToMenu();
		AudioSource music = GameObject.Find("Music").audio;
		// Menu music plays at 0.3, compared to three decimals. After 1 s of the quit fade it is
		// under 0.2, yet the quit request only comes after a further 2 s.
		Assert.Equal(0.3f, music.volume, 3);
		Host.Run("click UI/Main/Exit");
		Host.Run("wait 1");
		Assert.True(music.volume < 0.2f);
		Assert.False(Engine.QuitRequested);
		Host.Run("wait 2");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SettingsAreSavedShownAgainAndApplied()
	{
		ToMenu();
		Host.Run("type Input Tom");
		Host.Run("click UI/Main/Video");
		Host.Run("choose Quality Low");
		Host.Run("choose Resolution 1920x1080");
		Host.Run("choose AA 8x");
		Host.Run("choose VSync Off");
		Host.Run("click UI/Video/Save");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(1920, Screen.width);
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Host.Run("click UI/Main/Video");
		Assert.Equal("Low", GameObject.Find("Quality").GetComponent<UIPopupList>().selection);
		Assert.Equal("8x", GameObject.Find("AA").GetComponent<UIPopupList>().selection);
		Host.Run("click UI/Video/Save");

		Host.Run("click UI/Main/Audio");
		Host.Run("slide UI/Audio/Global 0.5");
		Host.Run("slide UI/Audio/Music 0.2");
		Host.Run("click UI/Audio/Save");
		Assert.Equal(0.5f, AudioListener.volume);
		// A music slider at 0.2 shows as 20 % but sets the source volume to 0.12, checked to three
		// decimals.
		Assert.Equal(0.12f, GameObject.Find("Music").audio.volume, 3);
		Host.Run("click UI/Main/Audio");
		Assert.Contains("UI/Audio/Music/Value: 20 %", Host.Screen());
		Host.Run("click UI/Audio/Save");

		Host.Run("click UI/Main/Other");
		Host.Run("slide MouseSens 1");
		Host.Run("choose Language Polski");
		Host.Run("click UI/Other/Save");
		// A MouseSens slider at 1 stores 10.
		Assert.Equal(10f, GameSettings.mouseSens);
		Assert.Equal("Polish", PlayerPrefs.GetString("Language"));
		// One frame passes before the welcome label is checked in the new language.
		Host.Run("frames 1");
		Assert.Contains("UI/Info/Welcome: Witaj", Host.Screen());
	}

	[Fact]
	public void LanguageFilesHoldTheSameKeys()
	{
		// A file's keys are the trimmed text before the first '=' on each line that is neither
		// blank nor a '//' comment. Sorting makes the order in the files irrelevant, but
		// duplicates still count, so both files must hold the same keys the same number of times.
		Func<string, string[]> keys = name => File.ReadAllLines(Path.Combine(Application.dataPath, "Languages", name + ".txt"))
			.Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("//")).Select(l => l.Substring(0, l.IndexOf('=')).Trim()).OrderBy(k => k).ToArray();
		Assert.Equal(keys("English"), keys("Polish"));
	}

	[Fact]
	public void DefaultSettingsInTheGarageBobTheHeadAndCastShadows()
	{
		ToMenu();
		Host.Run("type Input Tom");
		Host.Run("click UI/Main/NewGame");
		Host.Run("wait 3");
		Host.Run("click GUI/Tutorial/Skip");
		Host.Run("axis Horizontal 1 0.1");
		// With default settings, 0.1 s of sideways movement moves the camera away from height 1.7
		// (two decimals); that is the head bob.
		Assert.NotEqual(1.7f, Camera.main.transform.localPosition.y, 2);
		// preset High (2)
		Assert.Equal(66f, QualitySettings.shadowDistance);
		Assert.NotNull(GameObject.Find("Details"));
	}

	[Fact]
	public void SettingsChangedInTheMenuReachTheGarage()
	{
		World.Fresh();
		Saves.NamedProfile();
		// The saved car on place 2 provides the hood and the test drive used at the end.
		Saves.Car("#CarSetup1", "car_RinoPiccolo", 2);
		ES2.Save(1f, "profile0/#CarSetup1?tag=carOilLevel");
		Host.Start();
		World.SkipIntro();
		Host.Run("click UI/Main/Video");
		Host.Run("choose Quality Low");
		Host.Run("choose SSAO Off");
		Host.Run("choose DOF On");
		Host.Run("choose Mirror Off");
		Host.Run("click UI/Video/Save");
		Host.Run("click UI/Main/Audio");
		Host.Run("slide UI/Audio/Sfx 0.3");
		Host.Run("choose Ambient Off");
		Host.Run("click UI/Audio/Save");
		Host.Run("click UI/Main/Other");
		Host.Run("choose HeadBob Off");
		Host.Run("click UI/Other/Save");
		Host.Run("click UI/Main/Continue");
		Host.Run("wait 3");
		Camera cam = Camera.main;
		Assert.False(cam.GetComponent<SSAOPro>().enabled);
		Assert.True(cam.GetComponent<DepthOfField34>().enabled);
		Assert.False(GameObject.Find("Mirror").GetComponent<MirrorReflection>().enabled);
		// Low quality gives a shadow distance of 0, where the default preset in the previous test
		// gives 66. Ambient Off leaves the Ambient object without an audio source.
		Assert.Equal(0f, QualitySettings.shadowDistance);
		Assert.Null(GameObject.Find("Details"));
		Assert.Null(GameObject.Find("Audio/Ambient").audio);
		Host.Run("axis Horizontal 1 0.1");
		// With HeadBob Off, the same sideways move leaves the camera at exactly 1.7.
		Assert.Equal(1.7f, cam.transform.localPosition.y);
		World.Use("Car/_Model/hood");
		// The Sfx value 0.3 reaches both the hood sound and the 2D clip played on the test drive,
		// to two decimals.
		Assert.Equal(0.3f, GameObject.Find("Audio/HoodOpen").audio.volume, 2);
		// the test drive's gate sound
		World.Use("Wall/TestDrive");
		Host.Run("click CarButton0");
		Host.Run("wait 4");
		Host.Run("axis Vertical 1 5");
		Assert.Equal(0.3f, GameObject.Find("AudioClip2D").audio.volume, 2);
	}

	[Fact]
	public void KeyRebindingIsKeptAndDefaultsRestore()
	{
		ToMenu();
		Host.Run("gui Game Settings");
		Host.Run("gui W");
		Host.Run("key Q");
		// Clicking the W button in the settings GUI and pressing Q binds Forward's first key to Q.
		// After a restart the button is labelled Q, which shows the binding was stored. Restore
		// default then puts W back.
		Assert.Equal(InputCode.Q, Rebind.keys.Dictionary["Forward"][0]);
		Host.Start();
		World.SkipIntro();
		Host.Run("gui Game Settings");
		Assert.Equal("gui Q: pressed", Host.Run("gui Q"));
		Host.Run("gui Restore default settings");
		Assert.Equal(InputCode.W, Rebind.keys.Dictionary["Forward"][0]);
	}

	[Fact]
	public void DlcsCreditsAndInformationLabels()
	{
		ToMenu();
		Host.Run("type Input Tom");
		GlobalData.Get().SaveGame();
		Host.Run("click UI/Main/DLCs");
		// For a fresh profile, every sprite under the DLC object shows "no".
		foreach (UISprite dlc in GameObject.Find("DLC").GetComponentsInChildren<UISprite>()) Assert.Equal("no", dlc.spriteName);
		Host.Run("click UI/DLC/Back");

		Host.Run("click UI/Main/Credits");
		Transform credits = GameObject.Find("Credits/Text").transform;
		// The credits text starts at y -300 and has moved up after 3 s.
		Assert.Equal(-300f, credits.localPosition.y);
		Host.Run("wait 3");
		Assert.True(credits.localPosition.y > -300f);

		string screen = Host.Screen();
		// The info labels show the build version, the profile name and the save date held in
		// GlobalData.
		Assert.Contains("UI/Info/Version: " + GlobalData._BuildVersion, screen);
		Assert.Contains("UI/Info/Profile: Tom", screen);
		Assert.Contains("UI/Info/SaveDate: " + GlobalData.saveDate, screen);
	}

	[Fact]
	public void ModsUnderTheGameFolderAreLogged()
	{
		// A temporary game folder gets Mods/PosterPack with a cms15mod.txt file. It also gets
		// links named data and example, pointing at the real data folder and its sibling example
		// folder. The game then runs from the new place, with a Mods folder beside its data.
		string data = Application.dataPath, game = Path.Combine(Path.GetTempPath(), "game-mods-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(game, "Mods", "PosterPack"));
		File.WriteAllText(Path.Combine(game, "Mods", "PosterPack", "cms15mod.txt"), "");
		Directory.CreateSymbolicLink(Path.Combine(game, "data"), data);
		Directory.CreateSymbolicLink(Path.Combine(game, "example"), Path.Combine(data, "..", "example"));
		// Standard error is swapped for a StringWriter while GAME_DATA points at the linked data.
		// The finally puts both back even if ToMenu throws, and the mod line is then looked for in
		// the captured text.
		TextWriter err = Console.Error;
		StringWriter log = new StringWriter();
		Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(game, "data"));
		Console.SetError(log);
		try { ToMenu(); }
		finally { Console.SetError(err); Environment.SetEnvironmentVariable("GAME_DATA", data); }
		Assert.Contains("Mod Found:PosterPack", log.ToString());
	}
}
