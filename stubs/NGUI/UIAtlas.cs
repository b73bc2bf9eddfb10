// Replaces NGUI: UIAtlas, the sprite sheet that sprites name their sprites from.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite sheet, known by the names of its sprites (used by sprite animations to find their
/// frames).
/// </summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<string> mSprites = new List<string>();

	/// <summary>
	/// Names of the sprites on the sheet.
	/// </summary>
	internal List<string> spriteNames { get { return mSprites; } }
}
