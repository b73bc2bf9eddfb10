// Replaces NGUI: UIFont, the bitmap font labels print with (text measuring and wrapping, symbols).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Measures and wraps text in units of the line height: there are no glyph tables here, so a
/// full-width character (CJK and the like) or a symbol is one unit wide and any other character
/// half a unit.
/// </summary>
public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	[SerializeField] List<BMSymbol> mSymbols = new List<BMSymbol>();

	public List<BMSymbol> symbols { get { return mSymbols; } }

	/// <summary>
	/// Width and height of the printed text; a line is 1 high.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		return PrintedSize(text, encoding, symbolStyle == SymbolStyle.None ? null : mSymbols);
	}

	/// <summary>
	/// Printed size with the given symbols (null: none); labels measure themselves with it too.
	/// </summary>
	internal static Vector2 PrintedSize(string text, bool encoding, List<BMSymbol> symbols)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float maxX = 0f;
		float x = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; )
		{
			if (text[i] == '\n')
			{
				maxX = Mathf.Max(maxX, x);
				x = 0f;
				++lines;
				++i;
				continue;
			}
			float w;
			i += Advance(text, i, encoding, symbols, out w);
			x += w;
		}
		return new Vector2(Mathf.Max(maxX, x), lines);
	}

	public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding)
	{
		return WrapText(text, maxWidth, maxLineCount, encoding, SymbolStyle.None);
	}

	/// <summary>
	/// Breaks the text into lines no wider than maxWidth and keeps at most maxLineCount lines: the
	/// rest is dropped, so with one line the result is the part that fits (empty when nothing does).
	/// </summary>
	public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding, SymbolStyle symbolStyle)
	{
		return Wrap(text, maxWidth, maxLineCount, encoding, symbolStyle == SymbolStyle.None ? null : mSymbols);
	}

	internal static string Wrap(string text, float maxWidth, int maxLineCount, bool encoding, List<BMSymbol> symbols)
	{
		if (string.IsNullOrEmpty(text) || maxLineCount <= 0) return string.Empty;
		StringBuilder sb = new StringBuilder();
		float x = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; )
		{
			if (text[i] == '\n')
			{
				if (++lines > maxLineCount) break;
				sb.Append('\n');
				x = 0f;
				++i;
				continue;
			}
			float w;
			int len = Advance(text, i, encoding, symbols, out w);
			if (w > 0f && x + w > maxWidth)
			{
				// Nothing fits on an empty line: stop rather than loop.
				if (x == 0f || ++lines > maxLineCount) break;
				sb.Append('\n');
				x = 0f;
				continue;
			}
			sb.Append(text, i, len);
			x += w;
			i += len;
		}
		return sb.ToString();
	}

	/// <summary>
	/// Length of the piece starting at i (a character, a colour code or a symbol) and its width.
	/// </summary>
	static int Advance(string text, int i, bool encoding, List<BMSymbol> symbols, out float width)
	{
		if (encoding && text[i] == '[')
		{
			if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') { width = 0f; return 3; }
			if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text, i + 1, 6)) { width = 0f; return 8; }
		}
		if (symbols != null)
		{
			for (int s = 0; s < symbols.Count; ++s)
			{
				string seq = symbols[s].sequence;
				if (!string.IsNullOrEmpty(seq) && string.CompareOrdinal(text, i, seq, 0, seq.Length) == 0)
				{
					width = 1f;
					return seq.Length;
				}
			}
		}
		width = text[i] >= 0x1100 ? 1f : 0.5f;
		return 1;
	}

	static bool IsHex(string text, int start, int count)
	{
		for (int i = start; i < start + count; ++i)
		{
			if (!System.Uri.IsHexDigit(text[i])) return false;
		}
		return true;
	}
}
