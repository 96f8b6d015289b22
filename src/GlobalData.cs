using UnityEngine;
using System.IO;

/// <summary>
/// The profile's global save: money, xp, jobs, bank loan, statistics and save date, kept in
/// static fields and saved with ES2 as tags of "profile&lt;N&gt;/global", N being
/// GameSettings.selectedProfile. One instance, made by Get() when first asked for and kept across
/// scene loads.
/// </summary>
[System.Serializable]
public class GlobalData : MonoBehaviour
{
	public static string _BuildVersion = "1.0.0";
	public static string _BuildInfo = "build 1";

	// saved globals
	public static int money;
	public static int xp;
	public static int jobs;
	public static int bankLoan;
	public static int Stats_Bolts;
	public static int Stats_PartsUnmounted;
	public static int Stats_PartsRepaired;
	public static int Stats_MoneyIncome;
	public static int Stats_MoneyIncomeCars;
	public static int Stats_MoneyIncomeParts;
	public static int Stats_CarsOwned;
	public static int Stats_CarsSold;
	public static int Stats_JobsCompletted;
	public static string saveDate = string.Empty;

	// loading screen
	public static string loadingText = string.Empty;
	public static string loadingTextBonus = string.Empty;
	public static bool blockBonusText;

	// passed between scenes
	public static string testDriveCarFile = string.Empty;
	public static bool completed_TestDrive;
	public static bool completed_PathTest;
	public static string loadShowroom = string.Empty;

	/// <summary>Every car file and its name, from Application.dataPath/cars.txt ("file;name" lines).
	/// The first 15 are the cars without DLC.</summary>
	public static _carsData[] CarsData;

	private static GlobalData m_Instance;

	private bool loaded;
	private int loadedProfile = -2;
	private bool loadedFromFile;
	private bool saved = true;
	private bool savedGlobals = true;

	static GlobalData()
	{
		string[] lines = File.ReadAllLines(Application.dataPath + "/cars.txt");
		System.Collections.Generic.List<_carsData> cars = new System.Collections.Generic.List<_carsData>();
		foreach (string line in lines)
		{
			if (line.Trim() == string.Empty) continue;
			string[] f = line.Split(';');
			_carsData car = new _carsData();
			car.file = f[0].Trim();
			car.name = f[1].Trim();
			cars.Add(car);
		}
		CarsData = cars.ToArray();
	}

	public static GlobalData Get()
	{
		if (m_Instance == null)
		{
			m_Instance = (GlobalData)FindObjectOfType(typeof(GlobalData));
			if (m_Instance == null)
				m_Instance = (GlobalData)new GameObject("GlobalData").AddComponent(typeof(GlobalData));
			DontDestroyOnLoad(m_Instance.gameObject);
		}
		return m_Instance;
	}

	/// <summary>
	/// Reads the selected profile's globals; a profile without a "global" file starts a new game.
	/// </summary>
	public void LoadGlobals()
	{
		string path = "profile" + GameSettings.selectedProfile + "/global";
		loadedProfile = GameSettings.selectedProfile;
		loadedFromFile = ES2.Exists(path);
		if (loadedFromFile)
		{
			money = ES2.Load<int>(path + "?tag=money");
			xp = ES2.Load<int>(path + "?tag=xp");
			jobs = ES2.Load<int>(path + "?tag=jobs");
			bankLoan = ES2.Load<int>(path + "?tag=bankLoan");
			Stats_Bolts = ES2.Load<int>(path + "?tag=Stats_Bolts");
			Stats_PartsUnmounted = ES2.Load<int>(path + "?tag=Stats_PartsUnmounted");
			Stats_PartsRepaired = ES2.Load<int>(path + "?tag=Stats_PartsRepaired");
			Stats_MoneyIncome = ES2.Load<int>(path + "?tag=Stats_MoneyIncome");
			Stats_MoneyIncomeCars = ES2.Load<int>(path + "?tag=Stats_MoneyIncomeCars");
			Stats_MoneyIncomeParts = ES2.Load<int>(path + "?tag=Stats_MoneyIncomeParts");
			Stats_CarsOwned = ES2.Load<int>(path + "?tag=Stats_CarsOwned");
			Stats_CarsSold = ES2.Load<int>(path + "?tag=Stats_CarsSold");
			Stats_JobsCompletted = ES2.Load<int>(path + "?tag=Stats_JobsCompletted");
			saveDate = ES2.Load<string>(path + "?tag=date");
		}
		else
		{
			// new game
			money = 2000;
			xp = 0;
			jobs = 0;
			bankLoan = 0;
			Stats_Bolts = 0;
			Stats_PartsUnmounted = 0;
			Stats_PartsRepaired = 0;
			Stats_MoneyIncome = 0;
			Stats_MoneyIncomeCars = 0;
			Stats_MoneyIncomeParts = 0;
			Stats_CarsOwned = 0;
			Stats_CarsSold = 0;
			Stats_JobsCompletted = 0;
			saveDate = string.Empty;
		}
		loaded = true;
	}

	/// <summary>
	/// The menu may switch to another profile, or wipe the selected one, without calling
	/// LoadGlobals; the globals are then read again here.
	/// </summary>
	public bool isLoaded()
	{
		if (loadedProfile != GameSettings.selectedProfile || (loadedFromFile && !ES2.Exists("profile" + GameSettings.selectedProfile + "/global")))
			LoadGlobals();
		return loaded;
	}

	public void SaveGlobals()
	{
		savedGlobals = false;
		string path = "profile" + GameSettings.selectedProfile + "/global";
		saveDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		ES2.Save(money, path + "?tag=money");
		ES2.Save(xp, path + "?tag=xp");
		ES2.Save(jobs, path + "?tag=jobs");
		ES2.Save(bankLoan, path + "?tag=bankLoan");
		ES2.Save(Stats_Bolts, path + "?tag=Stats_Bolts");
		ES2.Save(Stats_PartsUnmounted, path + "?tag=Stats_PartsUnmounted");
		ES2.Save(Stats_PartsRepaired, path + "?tag=Stats_PartsRepaired");
		ES2.Save(Stats_MoneyIncome, path + "?tag=Stats_MoneyIncome");
		ES2.Save(Stats_MoneyIncomeCars, path + "?tag=Stats_MoneyIncomeCars");
		ES2.Save(Stats_MoneyIncomeParts, path + "?tag=Stats_MoneyIncomeParts");
		ES2.Save(Stats_CarsOwned, path + "?tag=Stats_CarsOwned");
		ES2.Save(Stats_CarsSold, path + "?tag=Stats_CarsSold");
		ES2.Save(Stats_JobsCompletted, path + "?tag=Stats_JobsCompletted");
		ES2.Save(saveDate, path + "?tag=date");
		loadedProfile = GameSettings.selectedProfile;
		loadedFromFile = true;
		savedGlobals = true;
	}

	public bool isSavedGlobals()
	{
		return savedGlobals;
	}

	/// <summary>
	/// Copies the last save into "profile&lt;N&gt;/backup/" (what MenuControl.RecoverYes restores),
	/// then saves the globals and, in the garage, the garage.
	/// </summary>
	public void SaveGame()
	{
		saved = false;
		string dir = Application.persistentDataPath + "/profile" + GameSettings.selectedProfile + "/";
		if (File.Exists(dir + "global"))
		{
			Directory.CreateDirectory(dir + "backup/");
			foreach (FileInfo fi in new DirectoryInfo(dir + "backup/").GetFiles("*.*")) fi.Delete();
			foreach (FileInfo fi in new DirectoryInfo(dir).GetFiles("*.*")) fi.CopyTo(dir + "backup/" + fi.Name, true);
			ES2.Save(true, "profile" + GameSettings.selectedProfile + "/backup/global?tag=canRevertFromBackup");
		}
		SaveGlobals();
		if (GameScript.Get() != null) GameScript.Get().SaveGarageData();
		saved = true;
	}

	public bool isSaved()
	{
		return saved;
	}

	public static void AddMoney(int amount)
	{
		money += amount;
	}

	public static bool GotMoney(int amount)
	{
		return money >= amount;
	}

	public static void SetLoadingBonusText(string text)
	{
		if (!blockBonusText) loadingTextBonus = text;
	}

	public string GetCarName(string file)
	{
		foreach (_carsData car in CarsData)
			if (car.file == file) return car.name;
		return file;
	}

	public Texture2D GetCarPrev(string file)
	{
		return (Texture2D)Resources.Load("CarPreviews/" + file, typeof(Texture2D));
	}
}
