/*
 * Holds the input text as a list of typed segments (system, user, guild) and mirrors it into a
 * plain UILabel, a UIComplexLabel, or both. Desktop keystrokes arrive through OnInput and mobile
 * text through a TouchScreenKeyboard that Update polls. Both paths edit the segment list through
 * ApendText, SetText or backspace handling, then redraw both labels. Selection changes swap the
 * placeholder text and colour in and out and switch IME composition. Submission sets the static
 * current for the duration of SendMessage calls to eventReceiver, which falls back to this object.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

[AddComponentMenu("NGUI/UI/Input (Basic)")]
public class UIInput : MonoBehaviour
{
	public delegate char Validator(string currentText, char nextChar);
	public delegate void BoolDelegate(bool b);
	public enum TextType
	{
		SYSTEM,
		USER,
	    GUILD
	}
	/// <summary>
	/// One run of text of a single type; text returns all runs joined in list order.
	/// </summary>
	public struct TextElem
	{
		public TextType m_tt;
		public string m_text;
	}
    public bool m_bFontDisaprear;
    public int nFontDisaprear = 16;
	/// <summary>
	/// Non-null only while submit and change messages are being sent, so receivers can read the
	/// sending input from it.
	/// </summary>
	public static UIInput current;
	public UILabel label;
    public UIComplexLabel c_Label;
	/// <summary>
	/// Width in label-local units beyond which UpdateLabel slides the label left from c_lb_InitPos.
	/// </summary>
	public float clb_MaxSize = 300;
	/// <summary>
	/// Caret appended after the text and IME composition string while the input is selected.
	/// </summary>
	public string caratChar = "|";
	/// <summary>
	/// Limit measured with NGUIMath.GetTextLength; zero or less means no limit.
	/// </summary>
	public int maxChars;	
	public bool isPassword;	
	public Color activeColor = Color.white;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public Vector3 c_lb_InitPos;
	public string InputChangeFunctionName = "OnInputChange";
	public UIInput.OnSubmit onSubmit;
	public int Inputtype;
	public TouchScreenKeyboard mKeyboard;
	public UIInput.Validator validator;
	public UIInput.BoolDelegate onSelect;
	/// <summary>
	/// Complex-label content and last text pushed to the labels; the plain-label path stores its
	/// content in TextList instead.
	/// </summary>
	string mText = string.Empty;	
	string mDefaultText = string.Empty;	
	Color mDefaultColor = Color.white;	
	List<TextElem> TextList = new List<TextElem>();	
	public bool m_autoMove = true;
	/// <summary>
	/// The getter rebuilds the string from TextList on every read. The setter replaces all content
	/// with a single filtered USER segment and redraws both labels.
	/// </summary>
	public virtual string text
	{
		get{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach(TextElem te in TextList){
			sb.Append(te.m_text);
		}
		return sb.ToString();
		}
		set{
			SetText(value,TextType.USER);
			UpdateShow();
			
		}
	}	
	public bool selected
	{
		// Selection is UICamera's single global selection. Setting false clears it only if this
		// object holds it, so another object's selection is never cleared.
		get	{
			return UICamera.selectedObject == gameObject;
		}
		set{
			if (!value && UICamera.selectedObject == gameObject)
			{
				UICamera.selectedObject = null;
			}
			else if (value)
			{
				UICamera.selectedObject = gameObject;
			}
		}
	}
	protected void Init()
	{
		// Complex-label defaults are read after the plain label's, so when both exist they
		// overwrite the placeholder text and colour.
		if (label == null)
		{
			label = GetComponentInChildren<UILabel>();
		}
		if (label != null)
		{
			mDefaultText = label.text;
			mDefaultColor = label.color;
			label.supportEncoding = false;
		}
		if (c_Label == null)
		{
			c_Label = GetComponentInChildren<UIComplexLabel>();
		}
		if (c_Label != null)
		{			
			mDefaultText = c_Label.Text;
			mDefaultColor = c_Label.m_FontColor;		
		}	
	}	
	void Awake()
	{
		Init();
	}
	void OnEnable()
	{
		// Re-applies selection when enabled or disabled while highlighted, so the placeholder and
		// IME state match.
		if (UICamera.IsHighlighted(gameObject))
		{
			OnSelect(true);
		}
	}
	void OnDisable()
	{
		if (UICamera.IsHighlighted(gameObject))
		{
			OnSelect(false);
		}
	}
	void OnLBSelect(bool isSelected)
	{
		// Fires even when no plain label exists, before any label check.
		if(onSelect != null)
		{
			onSelect(isSelected);
		}
		if (label != null && enabled && gameObject.activeSelf)
		{
			if (isSelected)
			{
				// A label still showing the placeholder starts empty, so the placeholder never
				// becomes user text.
				string processedText = (label.text == mDefaultText) ? string.Empty : label.text;
				SetText(processedText,TextType.USER);			
				label.color = activeColor;
			if (isPassword)
			{
				label.password = true;
			}
				// On phones the touch keyboard opened by OnClick does the editing, so IME and
				// redraw are skipped.
				if ((Application.platform == RuntimePlatform.IPhonePlayer)||(Application.platform == RuntimePlatform.Android))
					return;
			Input.imeCompositionMode = IMECompositionMode.On;
				UpdateLabel();
			}
			else if(null != mKeyboard)
			{
				mKeyboard.active = false;
			}
			else
			{
				// The placeholder is stored as a USER segment, so text returns it until
				// reselection clears it.
				if (string.IsNullOrEmpty(text))
				{
					SetText(mDefaultText,TextType.USER);	
					label.color = mDefaultColor;
					if (isPassword)
					{
						label.password = false;
					}
				}
				label.text = text;
				label.showLastPasswordChar = false;
				Input.imeCompositionMode = IMECompositionMode.Off;
			} 
		}
	}	
	void OnCLBSelect(bool isSelected)
	{
		if (c_Label != null && enabled && gameObject.activeSelf)
		{
			if (isSelected)
			{
				// The complex label edits mText directly rather than TextList.
				mText = (c_Label.Text == mDefaultText) ? string.Empty : c_Label.Text;
				c_Label.m_FontColor = activeColor;
				if ((Application.platform == RuntimePlatform.IPhonePlayer)||(Application.platform == RuntimePlatform.Android))
					return;
				Input.imeCompositionMode = IMECompositionMode.On;

				//    重设候选字窗口位置
				Transform t = c_Label.transform;
				Input.compositionCursorPos = UICamera.currentCamera.WorldToScreenPoint(t.position);
				
				UpdateCLabel();
			}
			else if(null != mKeyboard)
			{
				mKeyboard.active = false;
			}
			else
			{
				if (string.IsNullOrEmpty(mText))
				{
					c_Label.Text = mDefaultText;
					c_Label.m_FontColor = mDefaultColor;
				}
				else { c_Label.Text = mText; }
				Input.imeCompositionMode = IMECompositionMode.Off;
			} 
		}
	}	
	void OnClick()
	{
		// Only iPhone and Android open a keyboard, and only when none is active. Inputtype 0 picks
		// the default layout and any other value picks the phone pad. Prefilled text depends on
		// the plain label.
		if(Application.platform == RuntimePlatform.IPhonePlayer||
			Application.platform == RuntimePlatform.Android)
		{
			if (mKeyboard == null || !mKeyboard.active)
			{
				if(Inputtype == 0)
				{
					if(null != label)
					{
            			mKeyboard = TouchScreenKeyboard.Open(mText,TouchScreenKeyboardType.Default,true,true,isPassword);
					}
					else
					{
            			mKeyboard = TouchScreenKeyboard.Open(String.Empty, TouchScreenKeyboardType.Default, true, true, isPassword);
					}
				}
				else
				{
					if(null != label)
					{
						mKeyboard = TouchScreenKeyboard.Open(mText,TouchScreenKeyboardType.PhonePad,true,true,isPassword);
						
					}
					else
					{
						mKeyboard = TouchScreenKeyboard.Open(String.Empty, TouchScreenKeyboardType.PhonePad, true, true, isPassword);
					}
				}
			}

		}
	}
	void OnSelect(bool isSelected)
	{
		// The plain label is handled first; both handlers run on every selection change.
		OnLBSelect(isSelected);
		OnCLBSelect(isSelected);
	}
	void Update()
	{
 		if (mKeyboard != null)
		{
			// A newline in the keyboard text counts as submit. SetText runs Filter, which strips
			// newlines before they reach the labels.
			if (mKeyboard.done || mKeyboard.text.Contains("\n"))
			{
				string text = mKeyboard.text;
				bool isFiltered = true;
				if (isFiltered)
				{
					if(label != null || c_Label != null)
					{
						SetText(text,TextType.USER);				
					}
					UpdateLabel();
					UpdateCLabel();
				}
				mKeyboard.active = false;
				mKeyboard = null;
				// Unlike desktop Enter, this path also sends the change message before
				// deselecting.
				current = this;
				if (eventReceiver == null)
				{
					eventReceiver = gameObject;
				}
				eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
				eventReceiver.SendMessage(InputChangeFunctionName, SendMessageOptions.DontRequireReceiver);

				current = null;
				selected = false;
			}
		}
	}
	void OnInput(string input)
	{
		if (selected && enabled && gameObject.activeSelf)
		{
			// On phones text comes from the touch keyboard in Update instead.
			if (Application.platform == RuntimePlatform.Android)
				return;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				return;				
			for (int i = 0, imax = input.Length; i < imax; ++i)
			{
				char ch = input[i];
				// Backspace trims one character from a user or guild segment and drops the segment
				// once empty. A system segment is removed whole. Example: [SYSTEM "abc", USER "x"]
				// loses "x" and its segment, then "abc" at once.
				if (ch == '\b'){
					if(TextList.Count > 0)
					{
						TextElem te = TextList[TextList.Count-1];
						if(te.m_tt != TextType.SYSTEM)
						{
							te.m_text = te.m_text.Substring(0,te.m_text.Length - 1);
							if(String.IsNullOrEmpty(te.m_text))
							{
								TextList.RemoveAt(TextList.Count - 1);
							}
							else
							{
								TextList[TextList.Count-1] = te;
							}
						}
						else
						{
							TextList.RemoveAt(TextList.Count - 1);
						}
					}
				}else if(ch == '\r' || ch == '\n'){
					
					current = this;
					if (eventReceiver == null)
					{
						eventReceiver = gameObject;
					}
					eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
					current = null;
					selected = false;
					return;
				}else if (ch >= ' ')
				{
					bool isFiltered = true;
					if (isFiltered){
						if(maxChars == 14)
						{
							string tmp = ch.ToString();
							ApendText(tmp.ToLower(),TextType.USER);
						}
						else ApendText(ch.ToString(),TextType.USER);
					}
				}
			}			
			UpdateLabel();
			UpdateCLabel();
		}
		// The change message is sent even when not selected or disabled.
		if (eventReceiver == null)
		{
			eventReceiver = gameObject;
		}
        eventReceiver.SendMessage(InputChangeFunctionName, SendMessageOptions.DontRequireReceiver);
	}
    string Filter(string text)
		{
			text = System.Text.RegularExpressions.Regex.Replace(text, "/[ὠ-ὤ]|[✂-➰]|[Ὠ-Ὤ]|[ἰ-ὰ]{☀-⛿]/g", "");
		    
			// In that scene markup characters are deleted; elsewhere they become '*' and the
			// StringFilterSystem pattern is masked too.
			if (Application.loadedLevelName == "dl_dt_a")
			{
				text = text.Replace("#", "");
				text = text.Replace("[", "");
				text = text.Replace("]", "");
				text = text.Replace("<", "");
				text = text.Replace(">", "");
				text = text.Replace("|", "");
				text = text.Replace("\\", "");
				text = text.Replace("\n", "");
				text = text.Replace("\\n", "");
				return text;
			}
			text = text.Replace('#', '*');
			text = text.Replace('[', '*');
			text = text.Replace(']', '*');
			text = text.Replace('<', '*');
			text = text.Replace('>', '*');
			text = text.Replace('|', '*');
			text = text.Replace('\\', '*');
			text = text.Replace("\n", "");
			text = text.Replace("\\n", "");
			return System.Text.RegularExpressions.Regex.Replace(text, StringFilterSystem.instance.Reg,"*");
		}
	public void ApendText(string txt,TextType type)
	{
		// Overflow drops all of txt rather than a part, and shows the MaxInputTip effect with the
		// limit.
		int tmpcount = NGUIMath.GetTextLength(txt);
		int allcount = NGUIMath.GetTextLength(text);
		if(maxChars > 0 && tmpcount + allcount > maxChars)
		{
			string[] info = new string[]{maxChars.ToString()};
			UIFontEffectManager.AddFontEffect("MaxInputTip", info, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
			return;
		}
		if(TextList.Count > 0)
		{
			TextElem te = TextList[TextList.Count - 1];
			// Consecutive user input merges into one segment and the whole segment is refiltered,
			// so masking can catch words split across keystrokes.
			if(te.m_tt == TextType.USER && type == TextType.USER)
			{
				te.m_text += txt;
				te.m_text = Filter(te.m_text);
				TextList[TextList.Count - 1] = te;
			}
			else
			{
				te = new TextElem();
				te.m_tt = type;
				te.m_text = txt;
				TextList.Add(te);
			}
		}
		else
		{
			TextElem te = new TextElem();
			te.m_tt = type;
			te.m_text = txt;
			if(type == TextType.USER)
				te.m_text = Filter(te.m_text);
			TextList.Add(te);
		}
	}
	/// <summary>
	/// Replaces all content. On overflow it shows the tip and leaves the old content untouched. An
	/// empty filtered result leaves TextList empty.
	/// </summary>
	public void SetText(string text,TextType type)
	{
		int tmpCount = 0;
		if (maxChars == 14)
		{
			tmpCount = NGUIMath.GetTextLength(text.ToLower());
		}
		else
		{
			tmpCount = NGUIMath.GetTextLength(text);
		}
		if(maxChars > 0 && tmpCount > maxChars)
		{
			string[] info = new string[]{maxChars.ToString()};
			UIFontEffectManager.AddFontEffect("MaxInputTip", info, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
			return;
		}
		if(type == TextType.USER)
			text = Filter(text);
		TextList.Clear();
		if(!string.IsNullOrEmpty(text))
		{
			TextElem te = new TextElem();
			te.m_tt = type;
			te.m_text = text;
			TextList.Add(te);
		}
	}
	/// <summary>
	/// Same trimming as backspace in OnInput; returns false only when there is nothing to delete.
	/// </summary>
	public bool Delete()
	{
		if(TextList.Count > 0)
		{
			TextElem te = TextList[TextList.Count-1];
			if(te.m_tt != TextType.SYSTEM)
			{
				te.m_text = te.m_text.Substring(0,te.m_text.Length - 1);
				if(String.IsNullOrEmpty(te.m_text))
				{
					TextList.RemoveAt(TextList.Count - 1);
				}
				else
				{
					TextList[TextList.Count-1] = te;
				}
			}
			else
			{
				TextList.RemoveAt(TextList.Count - 1);
				return true;
			}
			return true;
		}
		return false;
	}
	public void UpdateShow()
	{
		UpdateCLabel();
		UpdateLabel();
	}
	void UpdateCLabel()
	{
		if (null == c_Label) { return; }
		mText = text;
		// Truncation counts string characters, while the limit check uses NGUIMath.GetTextLength.
		int condition = NGUIMath.GetTextLength(mText);
		if (maxChars > 0 && condition > maxChars)
		{
			mText = mText.Substring(0, maxChars);
		}
		
		if(c_Label.m_Font != null)
		{
			// Composition string and caret are shown only while selected.
			string processedText = selected ? (mText + Input.compositionString + caratChar) : mText;
			c_Label.Text = processedText;
		}
	}
	void UpdateLabel()
	{
		if (null == label) { return; }
		mText = text;
		int condition = NGUIMath.GetTextLength(mText);
		if (maxChars > 0 && condition > maxChars)
		{
			getStr(mText,maxChars,"");
		}
		
		if(label.font != null)
		{
			string processedText = selected ? (text + Input.compositionString + caratChar) : text;
			#region contain the trick for label 
			// Line width is divided by the x scale to get font units before wrapping, with up to
			// 1000 lines.
			processedText = label.font.WrapText(processedText, label.lineWidth / label.cachedTransform.localScale.x, 1000, false);
			label.text = processedText;
			label.showLastPasswordChar = selected;
			Vector2 size = label.font.CalculatePrintedSize(processedText, false, UIFont.SymbolStyle.Uncolored);
			// Printed width is converted back to local units for comparison with clb_MaxSize.
			float ltp_length = size.x * label.transform.localScale.x;
			if(m_autoMove)
			{
				// Slides left by the overflow so the text end stays visible. Example: width 350,
				// limit 300, x becomes c_lb_InitPos.x - 50.
				if(ltp_length > clb_MaxSize)
				{
					float diff = ltp_length - clb_MaxSize;
					Vector3 pos = c_lb_InitPos;
					pos.x -= diff;
					label.transform.localPosition = pos;
				}
				else
				{
					label.transform.localPosition = c_lb_InitPos;
				}
			}
			#endregion
		}
	}
	
	/// <summary>
	/// Cuts s to a budget l where characters that ASCII encoding turns into byte 63 cost two units
	/// and others cost one. endStr is appended only if cut. Example: "abc", l=2, "" gives temp
	/// "abc", costs 1, 2, 3; breaks at 3, returning "ab".
	/// </summary>
	public static string getStr(string s, int l, string endStr)
	{
		string temp = s.Substring(0, s.Length<l + 1 ? s.Length : l + 1);
		byte[] encodedBytes = System.Text.Encoding.ASCII.GetBytes(temp);
		string outputStr = "";
		int ssl = 0;
		for (int i = 0; i < temp.Length; i++)
		{
			if ((int)encodedBytes[i] == 63)
			{
				ssl = ssl + 2;
			}
			else
			{
				ssl++;
			}

			if (ssl <= l - endStr.Length)
			{
				outputStr = outputStr + temp.Substring(i, 1);
			}
			else if (ssl > l) { break; }
		}
		// Everything fit, so the whole prefix is returned without endStr.
		if (ssl <= l) { outputStr = temp; endStr = ""; }
		outputStr = outputStr + endStr;
		return outputStr;
	}
	/// <summary>
	/// Handler shape for submitted text, taking the submitted string.
	/// </summary>
	public delegate void OnSubmit(string inputString);
}
