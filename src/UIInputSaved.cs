using UnityEngine;

/// <summary>
/// This script allows you to save the value of a UIInput to player prefs.
/// This is useful for things such as login screens, where a user would prefer to not have to type something in constantly.
/// </summary>

[AddComponentMenu("NGUI/UI/Input (Saved)")]
public class UIInputSaved : UIInput
{
	/// <summary>
	/// What player prefs field will be used to save the data.
	/// </summary>

	public string playerPrefsField;

	/// <summary>
	/// Label's text is overwritten by the saved value on Awake().
	/// </summary>

	public override string text
	{
		get
		{
			return base.text;
		}
		set
		{
			// Every assignment is saved immediately, including the one made while loading in
			// Awake.
			base.text = value;
			SaveToPlayerPrefs(value);
		}
	}

	void Awake()
	{
		onSubmit = SaveToPlayerPrefs;

		// The saved value is loaded only when a field name is set and that key already exists.
		if (!string.IsNullOrEmpty(playerPrefsField) && PlayerPrefs.HasKey(playerPrefsField))
		{
			text = PlayerPrefs.GetString(playerPrefsField);
		}
	}

	void SaveToPlayerPrefs (string val)
	{
		if (!string.IsNullOrEmpty(playerPrefsField))
		{
			PlayerPrefs.SetString(playerPrefsField, val);
		}
	}

	void OnApplicationQuit()
	{
		// Saves the latest text on quit, because typing alone does not go through the setter.
		SaveToPlayerPrefs(text);
	}
}
