// Replaces NGUI: UILabel, a widget printing text with a font.
using UnityEngine;

/// <summary>
/// Keeps the text, font, effect and line settings. Its size for layout is the printed size of the
/// text (wrapped at lineWidth when set, measured as UIFont measures), in units of the transform's scale.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		/// <summary>
		/// Underline in effectColor, offset by effectDistance (this project's addition, used for links).
		/// </summary>
		BottomeLine,
	}

	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mLineWidth = 0;
	[SerializeField] bool mEncoding = true;
	[SerializeField] bool mPassword = false;
	[SerializeField] bool mShowLastChar = false;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	/// <summary>
	/// Maximum line width in pixels; 0 means no wrapping.
	/// </summary>
	public int lineWidth
	{
		get { return mLineWidth; }
		set { mLineWidth = value; }
	}

	/// <summary>
	/// Whether [rrggbb] colour codes in the text are read as colours rather than printed.
	/// </summary>
	public bool supportEncoding
	{
		get { return mEncoding; }
		set { mEncoding = value; }
	}

	public bool password
	{
		get { return mPassword; }
		set { mPassword = value; }
	}

	public bool showLastPasswordChar
	{
		get { return mShowLastChar; }
		set { mShowLastChar = value; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { mEffectDistance = value; }
	}

	/// <summary>
	/// The text as it prints: wrapped at lineWidth, and hidden behind '*' for a password.
	/// </summary>
	string processedText
	{
		get
		{
			string s = mText;
			if (mPassword)
			{
				s = new string('*', mShowLastChar && s.Length > 0 ? s.Length - 1 : s.Length);
				if (mShowLastChar && mText.Length > 0) s += mText[mText.Length - 1];
			}
			if (mLineWidth > 0)
			{
				float scale = cachedTransform.localScale.x;
				if (scale != 0f) s = UIFont.Wrap(s, mLineWidth / scale, 1000, mEncoding, null);
			}
			return s;
		}
	}

	internal override Vector2 relativeSize
	{
		get
		{
			Vector2 size = UIFont.PrintedSize(processedText, mEncoding, null);
			size.x = Mathf.Max(size.x, 0.01f);
			size.y = Mathf.Max(size.y, 1f);
			return size;
		}
	}
}
