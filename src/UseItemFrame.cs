/*
 * Dialog for using a chosen quantity of the bag item held in the static m_UseItem, which is read
 * on each activation, so it has to be set before the frame is shown. The quantity exists only as
 * text in ip_Num. The minus and plus buttons and typed input pass through RefreshNum, which
 * rewrites it as a number from 1 to the stack count, and the max button writes the stack count
 * directly. On OK the text is parsed again and sent either as a pet item use or as a generic item
 * cost request, and then the dialog closes.
 */
using UnityEngine;

public class UseItemFrame : IFrame {
	public UIBagContentSlot slot;
	public UIInput ip_Num;
	public UIEventListener[] btn_Nums;
	public UIEventListener btn_OK;
	public UIEventListener btn_Cancel;
	public UIEventListener btn_Close;
	public UIEventListener btn_Max;
	public static InvGameItem m_UseItem;
	public UISprite sp_Cost;


	#region frame

	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if(bActive){
			ip_Num.text = "1";
			Refresh();
		}
	}

	//刷新界面
	void Refresh ()
	{
		slot.contentItem = m_UseItem;
	}
	#endregion

	void OnSubmit()
	{
		RefreshNum();
	}

	/// <summary>
	/// Normalises the typed quantity. Unparsable text becomes "1", zero or negative becomes 1, and
	/// anything above m_ItemNum is cut to it. Example with 5 in the stack: "abc" fails the first
	/// parse, is reset to "1" and reparsed as 1; "0" becomes 1; "99" becomes 5.
	/// </summary>
	void RefreshNum(){
		int num = 0;
		try {
			num = System.Convert.ToInt32(ip_Num.text);
		} catch (System.Exception) {
			ip_Num.text = "1";
		}
		if(ip_Num.text == string.Empty ||ip_Num.text == null)
		{
			ip_Num.text = "1";
		}
		else
		{
			num = System.Convert.ToInt32(ip_Num.text);
		}
		if(num <= 0)
		{
			num = 1;
			ip_Num.text = "1";
		}
		if(num > m_UseItem.m_ItemNum)
		{
			num = m_UseItem.m_ItemNum;
		}
		ip_Num.text = num.ToString();
	}

	void CheckBtn()
	{
		int num = System.Convert.ToInt32 (ip_Num.text);
		NGUITools.GrayGameObject ((btn_Nums [0].gameObject), (num <= 1));
		NGUITools.GrayGameObject ((btn_Nums [1].gameObject), (num >= NpcStore.dic[(int)m_UseItem.baseItem.uid].MaxBuyNum));
	}
	public override void OnLoad ()
	{
		btn_Close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideTop();
		};
		btn_Cancel.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideTop();
		};
		btn_OK.onClick += delegate(GameObject go) {
			//如果是宠物技能书判断宠物等级是否大于主角等级
			if (m_UseItem.baseItem.type == (int)ItemType.ITEMTYPE_PNPSKILL && Hero.MyHero.myRoleData.m_Pets[0] != null)
			{
                // A pet skill book goes to the first pet only while that pet's level is below the
                // hero's, so equal levels also block it. If the network check fails, the code
                // falls through to the generic use path below.
                if (Hero.MyHero.myRoleData.m_Pets[0].Level >= Hero.MyHero.Level)
                {
                    //宠物等级大于主角等级时飘字“宠物等级已满";
                    UIFontEffectManager.AddFontEffect("PetLevelMax", null, true);
                    return;
                }
                if (Game.Instance.NetWorkOk())
                {
                    NetLogic.Instance.PetOperate_useitemtopet(
                        m_UseItem.ItemUID, System.Convert.ToInt32(ip_Num.text),
                        Hero.MyHero.myRoleData.m_Pets[0].m_nPetUID);
                    CommonUIManager.Instance.HideTop();
                    return;
                }
			}

			ActionBase action = GameConfig.Instance.ActionDB.FindActionByID((int)m_UseItem.baseItem.actionID);
			if(action == null){
				return ;
			}
			// For action type 3, the three string params are parsed as integers and checked with
			// the quantity by the gift manager. A false result keeps the dialog open and sends
			// nothing.
			if(action.ActionType == 3)
			{
				int boxID = int.Parse(action.param1);
				int packID = int.Parse(action.param2);
				int needBag = int.Parse(action.param3);
				if(!GiftManager.MyGiftManager.IsCanGetGiftBox(boxID,packID,needBag,System.Convert.ToInt32(ip_Num.text)))
				{
					return ;
				}
			}
			NetLogic.Instance.CostMoneyAndOther((byte)ConditionType.CONDITIONTYPE_ITEM_NUMBER, m_UseItem.ItemUID, System.Convert.ToInt32(ip_Num.text));
			CommonUIManager.Instance.HideTop();
		};
		btn_Max.onClick += delegate(GameObject go) {
			ip_Num.text = m_UseItem.m_ItemNum.ToString();
		};

		btn_Nums[0].onClick += delegate(GameObject go) {
			int num = System.Convert.ToInt32 (ip_Num.text);
			if(num > 1)
				ip_Num.text = (--num).ToString();
			RefreshNum();
		};
		btn_Nums[1].onClick += delegate(GameObject go) {
			int num = System.Convert.ToInt32 (ip_Num.text);
			ip_Num.text = (++num).ToString();
			RefreshNum();
		};


		ip_Num.eventReceiver = gameObject;
		ip_Num.InputChangeFunctionName = "OnSubmit";
	}
}
