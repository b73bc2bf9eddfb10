// Replaces NGUI: TypewriterEffect, which types a label's text out a few characters at a time, with this project's Text/Offset/MaxOffset accessors.
using UnityEngine;

/// <summary>
/// Shows the first Offset characters of Text on the label of this object, adding charsPerSecond
/// characters a second until all MaxOffset are shown. Setting Offset to MaxOffset shows the
/// whole text at once.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;

	UILabel mLabel;
	string mText = "";
	int mOffset = 0;
	float mNextChar = 0f;

	/// <summary>
	/// The whole text to type.
	/// </summary>
	public string Text
	{
		get { return mText; }
		set { mText = value ?? ""; mOffset = Mathf.Min(mOffset, mText.Length); Show(); }
	}

	/// <summary>
	/// Number of characters shown.
	/// </summary>
	public int Offset
	{
		get { return mOffset; }
		set { mOffset = Mathf.Clamp(value, 0, mText.Length); mNextChar = Time.time; Show(); }
	}

	/// <summary>
	/// Number of characters of the whole text.
	/// </summary>
	public int MaxOffset { get { return mText.Length; } }

	void Update()
	{
		if (mOffset >= mText.Length || charsPerSecond <= 0) return;
		if (mNextChar <= Time.time)
		{
			float delay = 1f / charsPerSecond;
			// Types as many characters as the time since the last one allows.
			while (mNextChar <= Time.time && mOffset < mText.Length)
			{
				++mOffset;
				mNextChar += delay;
			}
			Show();
		}
	}

	void Show()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel != null) mLabel.text = mText.Substring(0, mOffset);
	}
}
