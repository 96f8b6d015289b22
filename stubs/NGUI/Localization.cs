// Stand-in for the NGUI interface kit (Localization): texts by key in the chosen language, read from data/Languages.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Language files: Application.dataPath/Languages/languages.txt names the languages in order, one a
// line (the order of `languages`, which the settings menu pairs with its names); each language is
// Languages/<Name>.txt with `key = value` lines (blank lines and lines starting with // skipped;
// `\n` in a value is a line break). A key the language lacks reads as the key itself.
public class Localization : MonoBehaviour
{
	static Localization mInst;

	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = (Localization)Object.FindObjectOfType(typeof(Localization));
				if (mInst == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}

	public string startingLanguage = "English";
	public TextAsset[] languages;

	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	// The first one lives on across scenes and loads the language saved in PlayerPrefs "Language";
	// later ones go away.
	void Awake()
	{
		if (mInst == null || mInst == this)
		{
			mInst = this;
			DontDestroyOnLoad(gameObject);
			Init();
		}
		else Destroy(this);
	}

	void Init()
	{
		if (mLanguage != null) return;
		if (languages == null || languages.Length == 0)
		{
			List<TextAsset> list = new List<TextAsset>();
			string names = Path.Combine(Folder, "languages.txt");
			if (File.Exists(names))
				foreach (string line in File.ReadAllLines(names))
					if (line.Trim() != "") { TextAsset t = new TextAsset(); t.name = line.Trim(); list.Add(t); }
			languages = list.ToArray();
		}
		Load(PlayerPrefs.GetString("Language", startingLanguage));
	}

	static string Folder { get { return Path.Combine(Application.dataPath, "Languages"); } }

	// Position of the current language in `languages` (-1 when it is not listed); setting it
	// switches to that language and saves the choice.
	public int currentLanguageInt
	{
		get
		{
			Init();
			for (int i = 0; i < languages.Length; i++)
				if (languages[i] != null && languages[i].name == mLanguage) return i;
			return -1;
		}
		set
		{
			Init();
			if (value < 0 || value >= languages.Length || languages[value] == null) return;
			Load(languages[value].name);
			PlayerPrefs.SetString("Language", mLanguage);
		}
	}

	void Load(string name)
	{
		mLanguage = name;
		mDictionary.Clear();
		string file = Path.Combine(Folder, name + ".txt");
		if (!File.Exists(file)) return;
		foreach (string raw in File.ReadAllLines(file))
		{
			string line = raw.Trim();
			if (line == "" || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	public string Get(string key)
	{
		Init();
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val)) return val;
		return key;
	}
}
