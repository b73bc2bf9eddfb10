// Replaces NGUI: BMSymbol, a character sequence that a font draws as one sprite (emoticons).
/// <summary>
/// A symbol of a font, known by the text sequence that stands for it.
/// </summary>
[System.Serializable]
public class BMSymbol
{
	public string sequence;
}
