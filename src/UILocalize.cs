using UnityEngine;

/// <summary>
/// Fills the UILabel, UISprite or UIComplexLabel on this object from the current language's table,
/// with RepacleText inserted as string.Format arguments.
/// </summary>
[AddComponentMenu("NGUI/UI/Localize")]
public class UILocalize : MonoBehaviour
{
	/// <summary>
	/// Localization key.
	/// </summary>

	public string key;
	
	string mLanguage;
	bool mStarted;
	string[] replaceText;
	
	// UI的Display
	UILabel lbl;
	UISprite sp;
	UIComplexLabel cl;	
	UIDisplay w;
	public string[] RepacleText
	{
		get  { return replaceText; }
		set  { replaceText = value; }
	}
	/// <summary>
	/// Assigning the key localizes at once, even when the language is unchanged.
	/// </summary>
	public string Key { set { key = value; Localize(Localization.instance); } }
	/// <summary>
	/// Always reapplies the text; OnLocalize only does so when the language differs from the one
	/// last saved.
	/// </summary>
	void Localize (Localization loc)
	{
		// Components are looked up lazily, because this can run before Start.
		if(null == w)
		{
			Init();
		}

		// Save the language
		mLanguage = loc.currentLanguage;
		
		// If we have no key, then dont bother checking further
		if(key == string.Empty)
		{
			if ( null != cl && !string.IsNullOrEmpty( cl.Text ) )
				cl.Text = string.Empty;
			if ( null != lbl && !string.IsNullOrEmpty( lbl.text ) )
				lbl.text = string.Empty;
			return;
		}
			

		// First, make sure that the key exists, so that the missing key doesnt overwrite the text
		if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;
		// A missing key is handed to loc.Get as is; only an empty key gives an empty value.
		string value = string.IsNullOrEmpty(key) ? string.Empty : loc.Get(key);
		
		// Immediately set the text
		if (lbl != null)
		{		
			if(key == string.Empty && !string.IsNullOrEmpty(lbl.text))
			{
				lbl.text = string.Empty;
			}
			else if(RepacleText != null)
			{
				//如果有需要替换的字符则进行处理，替换字符序号需要从0开始								
				value = string.Format(value, RepacleText);
			}
			// Comparing first skips assigning a value that is already shown.
			if (lbl.text != value)
			{	
				lbl.text = value;
			}
		}
		else if (sp != null)
		{		
			if(key == string.Empty && !string.IsNullOrEmpty(lbl.text))
			{
				lbl.text = string.Empty;
			}
			else if(RepacleText != null)
			{
				//如果有需要替换的字符则进行处理，替换字符序号需要从0开始								
				value = string.Format(value, RepacleText);
			}
			// The localized value is used as the sprite name; resizing to pixel size happens only
			// when that name changes.
			if(sp.spriteName != value)
			{
				sp.spriteName = value;
				sp.MakePixelPerfect();
			}
		}
		else if ( cl != null )
		{
			if(key == string.Empty && !string.IsNullOrEmpty(lbl.text))
			{
				lbl.text = string.Empty;
			}
			else if(RepacleText != null)
			{
				//如果有需要替换的字符则进行处理，替换字符序号需要从0开始								
				value = string.Format(value, RepacleText);
			}
			if(cl.Text != value)
			{
				cl.Text = value;
			}
		}
	}

	/// <summary>
	/// Does nothing when the language matches the saved one, so repeated notices for the same
	/// language are cheap.
	/// </summary>
	void OnLocalize(Localization loc)
	{
		if(null == w)
		{
			Init();
		}
		if (mLanguage != loc.currentLanguage)
		{
			// Save the language
			mLanguage = loc.currentLanguage;
			
			// If we have no key, then dont bother checking further
			if(key == string.Empty)
			{
				if ( null != lbl && !string.IsNullOrEmpty( lbl.text ) )
					lbl.text = string.Empty;
				if ( null != cl && !string.IsNullOrEmpty( cl.Text ) )
					cl.Text = string.Empty;
				return;
			}
				
			
			// First, make sure that the key exists, so that the missing key doesnt overwrite the text
			if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;
			string value = string.IsNullOrEmpty(key) ? string.Empty : loc.Get(key);
			
			// Immediately set the text
			if (lbl != null)
			{		
				// Placeholders start at {0}; a value with a higher index than RepacleText holds
				// makes string.Format throw.
				if(key == string.Empty && string.IsNullOrEmpty(lbl.text))
					lbl.text = string.Empty;
				else if(RepacleText != null)
				{
					//如果有需要替换的字符则进行处理，替换字符序号需要从0开始
					value = string.Format(value, RepacleText);
				}
				if (lbl.text != value)
				{
					lbl.text = value;
				}
			}
			else if (sp != null)
			{		
				if(key == string.Empty && !string.IsNullOrEmpty(lbl.text))
					lbl.text = string.Empty;
				else if(RepacleText != null)
				{
					//如果有需要替换的字符则进行处理，替换字符序号需要从0开始
					value = string.Format(value, RepacleText);
				}
				if(sp.spriteName != value)
				{
					sp.spriteName = value;
					sp.MakePixelPerfect();
				}
			}
			else if ( cl != null )
			{
				if(key == string.Empty && !string.IsNullOrEmpty(lbl.text))
					lbl.text = string.Empty;
				else if(RepacleText != null)
				{
					//如果有需要替换的字符则进行处理，替换字符序号需要从0开始
					value = string.Format(value, RepacleText);
				}
				if(cl.Text != value)
				{
					cl.Text = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Only the widget types listed here are recognised; for any other UIDisplay all three stay
	/// null and nothing is written.
	/// </summary>
	void Init()
	{
		w = gameObject.GetComponent<UIDisplay>();
		if(w is UILabel)
			lbl = w as UILabel;
		
		if(w is UISprite)
			sp = w as UISprite;
		
		if ( w is UIComplexLabel )
			cl = w as UIComplexLabel;

	}
	/// <summary>
	/// Localize the text on enable, just in case.
	/// </summary>

	void OnEnable ()
	{
		if (Localization.instance != null) Localize(Localization.instance);
	}

	/// <summary>
	/// Localize the widget on start.
	/// </summary>

	void Start ()
	{
		// The flag keeps the first localization to a single pass.
		if (!mStarted)
		{
			mStarted = true;
			if (Localization.instance != null) OnLocalize(Localization.instance);
		}
	}
}
