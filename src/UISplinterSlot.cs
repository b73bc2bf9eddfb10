/*
 * Represents one chest-piece entry in the rob-treasure-box frame, identified by the pair m_Id and
 * index. UpdateShow pulls the icon, name key and owned count from ChestManager. A click records
 * this slot as the static selection and writes the pair back to ChestManager as the menu and chest
 * indices.
 */
using UnityEngine;

public class UISplinterSlot : MonoBehaviour
{
	public UISprite icon;
	public UISprite icon_h;
	public UILocalize loc_Name;
	public UILabel lb_Num;
	public bool clean = false;

	private int mid = 0;
	public int m_Id { get { return mid; } set { mid = value; } }
	public int index = 0;
	/// <summary>
	/// Shared across all instances; it holds the slot clicked last.
	/// </summary>
	public static UISplinterSlot s_Select = null;

	void OnIconLoaded(UIAtlas atlas, string szName)
	{
		icon.atlas = atlas;
		icon.spriteName = szName;
	}

	public void UpdateShow()
	{
		string iconName = ChestManager.MyChestManager.GetChestPiecesIcon(m_Id,index);
		if (icon.spriteName != iconName)
		{
			GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName,OnIconLoaded);
		}
		loc_Name.Key = ChestManager.MyChestManager.GetChestPiecesNameKey(m_Id,index);
		lb_Num.text = ChestManager.MyChestManager.GetChestPiecesHaveNum(m_Id,index).ToString();
	}

	public void OnClick()
	{
		s_Select = this;
		RobTreasurceBoxFrame tFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ROB_TREASURE_BOX_FRAME) as RobTreasurceBoxFrame;
		// The first click of this slot passes false to ClearPlayerInfo, and every later click
		// passes true.
		tFrame.ClearPlayerInfo(clean);
		clean = true;
		tFrame.Slect = this;
		ChestManager.MyChestManager.nMenuIndex = m_Id;
		ChestManager.MyChestManager.nChestIndex = index;
	}
}
