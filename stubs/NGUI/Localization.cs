// Replaces NGUI: Localization, the key -> text table of the current language, with this project's Init and SetLanguage(index).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the table of the current language from the text asset Resources/Localization/&lt;language&gt;
/// (lines "key = value"; blank lines and lines starting with "//" are skipped; "\n" in a value is
/// a line break) and answers Get(key) from it, with the key itself when the key is missing.
/// The chosen language is kept in PlayerPrefs ("Language").
/// </summary>
public class Localization
{
	/// <summary>
	/// The languages, by the index SetLanguage takes (the order of the language settings screen).
	/// </summary>
	static readonly string[] mLanguages = { "Chinese_simple", "Chinese_Traditional", "Korean", "English", "Vietnam", "Russian" };

	static Localization mInstance;

	public static Localization instance
	{
		get
		{
			if (mInstance == null) mInstance = new Localization();
			return mInstance;
		}
	}

	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	/// <summary>
	/// Name of the current language (loaded by Init on first use); setting it loads that
	/// language's table.
	/// </summary>
	public string currentLanguage
	{
		get
		{
			if (mLanguage == null) Init();
			return mLanguage;
		}
		set
		{
			if (string.IsNullOrEmpty(value)) return;
			mLanguage = value;
			Load(value);
		}
	}

	/// <summary>
	/// Loads the language chosen last time (the first language when none was chosen).
	/// </summary>
	public void Init()
	{
		currentLanguage = PlayerPrefs.GetString("Language", mLanguages[0]);
	}

	/// <summary>
	/// Switches to the language at index, remembers it, and sends OnLocalize(this) to every object
	/// so the texts on screen change.
	/// </summary>
	public void SetLanguage(int index)
	{
		if (index < 0 || index >= mLanguages.Length) return;
		currentLanguage = mLanguages[index];
		PlayerPrefs.SetString("Language", mLanguage);
		Transform[] all = Object.FindObjectsOfType<Transform>();
		for (int i = 0; i < all.Length; ++i)
		{
			if (all[i].parent == null) all[i].gameObject.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Text of the key in the current language; the key itself when the table has no such key.
	/// </summary>
	public string Get(string key)
	{
		if (key == null) return null;
		if (mLanguage == null) Init();
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}

	public static string Localize(string key)
	{
		return instance.Get(key);
	}

	void Load(string language)
	{
		mDictionary.Clear();
		TextAsset asset = Resources.Load("Localization/" + language, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.LogWarning("Localization: no text for language " + language);
			return;
		}
		string[] lines = asset.text.Split('\n');
		for (int i = 0; i < lines.Length; ++i)
		{
			string line = lines[i].Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			string key = line.Substring(0, eq).Trim();
			string val = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			mDictionary[key] = val;
		}
	}
}
