/*
 * Shows one chest offer. On Start it wires the buy button to request the purchase of m_index. When
 * mGift names an NpcStore row, it also fills the price, localized name, description, item slot,
 * quality frame and title color from that row's item config.
 */
using UnityEngine;

public class ChestConntroller : IFrame {
	public UIRechargerSlot Materials;
	public UISprite mask_Quality;
	public UISprite icon;
	public UILabel lab_title;
	public UILabel lab_num;
	public UILabel lab_bz;
	public UIEventListener m_buy;
	public int m_index;
	public int mGift = -1;

	void Start () {
		m_buy.onClick = (GameObject gb) =>
		{
			ExchangeActManager.MyManager.ApplyBuyChest(m_index);
		};

		// With mGift left at -1, or an unknown store row or item, the labels are left as they are.
		if(mGift != -1 && NpcStore.dic.ContainsKey(mGift)) {
			lab_num.text = NpcStore.dic[mGift].CostNum[0].ToString();
			int itemid = NpcStore.dic[mGift].ItemId;
			if(itemconfig.dic.ContainsKey(itemid)){
				lab_title.text = Localization.Localize(itemconfig.dic[itemid].name);
				lab_bz.text = Localization.Localize(itemconfig.dic[itemid].description);
				
				// Shows a single copy of the item in the slot.
				Materials.RItem = InvGameItem.createNewItem((int)itemconfig.dic[itemid].uid,1,0);
				
				// White is kept as the title color when the quality matches no case.
				Color color = Color.white;
				switch((int)itemconfig.dic[itemid].quality) {
					case (int)ITEM_QUALITY.WHITE:
						mask_Quality.spriteName = "White";
						color = NGUIMath.HexToColor(0xf2e7a4ff);
						break;
					case (int)ITEM_QUALITY.GREEN:
						mask_Quality.spriteName = "Green";
						color = NGUIMath.HexToColor(0x00ff00ff);
						break;
					case (int)ITEM_QUALITY.BLUE:
						mask_Quality.spriteName = "Blue";
						color = NGUIMath.HexToColor(0x027b99ff);
						break;
					case (int)ITEM_QUALITY.VIOLET:
						mask_Quality.spriteName = "Violet";
						color = NGUIMath.HexToColor(0x890b88ff);
						break;
					case (int)ITEM_QUALITY.ORANGE:
						mask_Quality.spriteName = "Orange";
						color = NGUIMath.HexToColor(0xfe9b00ff);
						break;
					case (int)ITEM_QUALITY.YELLOW:
						mask_Quality.spriteName = "Yellow";
						color = Color.yellow;
						break;
					case (int)ITEM_QUALITY.RED:
						mask_Quality.spriteName = "Red";
						color =  Color.red;
						break;
				}
				lab_title.color = color;
			}
		}
	}

	void Update () {
	
	}
}
