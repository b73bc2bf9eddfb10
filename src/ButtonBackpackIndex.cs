using UnityEngine;

/// <summary>
/// Backpack有多个index，当点击某个index时使用该脚本
/// </summary>
public class ButtonBackpackIndex : MonoBehaviour {
	/// <summary>
	/// 当点击button时，该index传递给Hero
	/// </summary>
	public int indexOfBag;
	/// <summary>
	/// NGUI click: this button's bag index becomes the hero's current backpack index.
	/// </summary>
	void OnClick()
	{
		//将点击的button的index传给hero进行使用
		Hero.MyHero.CurIndexOfBagForBackpack = indexOfBag;
	}
}
