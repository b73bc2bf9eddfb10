// Replaces NGUI: UISprite, a widget showing one sprite of an atlas.
using UnityEngine;

/// <summary>
/// Keeps the atlas, the sprite name, the sprite type and the fill amount.
/// </summary>
public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	[SerializeField] protected UIAtlas mAtlas;
	[SerializeField] protected string mSpriteName;
	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	/// <summary>
	/// Visible part of a filled sprite, 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
