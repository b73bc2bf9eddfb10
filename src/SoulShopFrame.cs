/*
 * Lists the soul stones that splinters can be converted into and keeps a splinter counter current.
 * On activation, each entry of SoulManager's m_StoneCanConvert fills one row of the dynamic panel.
 * A row gets a name, icon, quality color, attribute, level and splinter cost, and stores the ID
 * and requirements. The soul stone button opens the soul stone frame and the bag frame together,
 * then hides the bag's catch button once the bag is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulShopFrame : IFrame
{
    public UIEventListener btn_soulStone;
    public UILabel soulStoneNum;
    public UIDynamicListDragPannel m_dynamicPannel;
    private UIScrollBar m_bar;
    private bool changeScroll = false;

    protected override void Start()
    {
        if (null != btn_soulStone)
        {
            btn_soulStone.onClick += OnActiveSoulStone;
        }

        base.Start();
    }

    private void OnActiveSoulStoneCallBack()
    {
        // Runs as the ShowUI callback for the bag frame. It hides the bag's catch button after the
        // bag opens from here; the bag frame's own Update shows it again whenever the catch soul
        // frame is active.
        SoulStoneBagFrame soulFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOUL_STONE_BAG_FRAME) as SoulStoneBagFrame;
        if (null != soulFrame)
        {
            soulFrame.btn_KeyCatchSoul.gameObject.SetActive(false);
        }
    }

    void OnActiveSoulStone(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOUL_STONE_FRAME);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOUL_STONE_BAG_FRAME,OnActiveSoulStoneCallBack);
    }

    protected override void OnActive(bool active)
    {
        if (active)
        {
            int count = SoulManager.MySoulManager.m_StoneCanConvert.Count;
            // Create makes one child per convertible stone, so childs[index] follows the foreach
            // order.
            m_dynamicPannel.Create(count);
            List<GameObject> childs = m_dynamicPannel.Childs;
            int index = 0;
            foreach (SoulStoneAttr cell in SoulManager.MySoulManager.m_StoneCanConvert)
            {
                UISoulShopElement taskItemElement = childs[index].GetComponent<UISoulShopElement>();
                taskItemElement.gameObject.SetActive(true);

                int m_itemID = (int)cell.SoulID;
                itemconfig m_ItemConfig = itemconfig.dic[m_itemID];

                //装备名称
                taskItemElement.name.Key = m_ItemConfig.name;
                taskItemElement.SpName = m_ItemConfig.iconName;
                taskItemElement.name.GetComponent<UILabel>().color = InvGameItem.GetItemColor(itemconfig.dic[m_itemID]);

                //属性条目
                string higherOrLess = EquipPropertyDefine.Instance.getEquipPropertyName((int)cell.AttrType);
                // The cast truncates toward zero, so a base value of 12.7 shows as 12.
                int num = (int)((float)cell.BaseNum);
                taskItemElement.attribute.text = Localization.instance.Get(higherOrLess) + ":" + num.ToString();

                // The required level is passed as replacement text for the localized SoulShopLv
                // string.
                taskItemElement.loc_lv.RepacleText = new string[] { cell.NeedLv.ToString() };
                taskItemElement.loc_lv.Key = "SoulShopLv";

                //碎片
                taskItemElement.require.text = cell.NeedNum.ToString();

                taskItemElement.ID = m_itemID;
                taskItemElement.SplinterNeed = (int)cell.NeedNum;
                taskItemElement.LvNeed = (int)cell.NeedLv;
                index++;
            }
            m_dynamicPannel.ResetPosition();
        }
    }

    protected override void Update()
    {
        base.Update();
        string curSoulNum = string.Format("{0}", SoulManager.MySoulManager.m_Splinter);
        // Comparing before assigning avoids rewriting the label on every frame.
        if (curSoulNum != soulStoneNum.text)
        {
            soulStoneNum.text = curSoulNum;
        }
    }
}
