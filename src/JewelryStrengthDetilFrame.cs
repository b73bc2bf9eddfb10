/*
 * Shows the jewelry suit bonuses from OrnamentsSuit. The entry with ID n fills row n-1 with up to
 * two localized attribute names and values, and an attribute whose type is -1 is hidden. The
 * hero's total jewelry level decides, through count, how many tiers are active. Rows are then
 * tinted and titled as activated or not activated, together with their required level. The code
 * expects five tiers keyed 1 to 5 with ascending StrengthenLV, and every row array must have at
 * least five entries.
 */
using System.Collections.Generic;
using UnityEngine;


public class JewelryStrengthDetilFrame : IFrame
{

    public UnityEngine.GameObject[] gos;

    public UILocalize[] attrTitles;
    public UILabel[] attr1;
    public UILabel[] attr1Num;
    public UILabel[] attr2;
    public UILabel[] attr2Num;

    public UIEventListener btn_close;
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            UpdateInfo();
        }
    }
    void Start()
    {
        btn_close.onClick += OnClickBtnClose;
    }
    void OnClickBtnClose(GameObject go)
    {
        CommonUIManager.Instance.HideTop();
    }

    void UpdateInfo()
    {
        int totalLevel = Hero.MyHero.myRoleData.jewelrysTotalLV();
        int num = count(totalLevel);
        foreach (KeyValuePair<int, OrnamentsSuit> OSitems in OrnamentsSuit.dic)
        {
            if (OSitems.Value.AttributeType1 != -1)
            {
                attr1[OSitems.Value.ID - 1].gameObject.SetActive(true);
                attr1Num[OSitems.Value.ID - 1].gameObject.SetActive(true);
                attr1[OSitems.Value.ID - 1].text = Localization.Localize(EquipPropertyDefine.Instance.getEquipPropertyName(OSitems.Value.AttributeType1));
                attr1Num[OSitems.Value.ID - 1].text = OSitems.Value.Numerical1.ToString();
            }
            else
            {
                attr1[OSitems.Value.ID - 1].gameObject.SetActive(false);
                attr1Num[OSitems.Value.ID - 1].gameObject.SetActive(false);
            }
            if (OSitems.Value.AttributeType2 != -1)
            {
                attr2[OSitems.Value.ID - 1].gameObject.SetActive(true);
                attr2Num[OSitems.Value.ID - 1].gameObject.SetActive(true);
                attr2[OSitems.Value.ID - 1].text = Localization.Localize(EquipPropertyDefine.Instance.getEquipPropertyName(OSitems.Value.AttributeType2));
                attr2Num[OSitems.Value.ID - 1].text = OSitems.Value.Numerical2.ToString();
            }
            else
            {
                attr2[OSitems.Value.ID - 1].gameObject.SetActive(false);
                attr2Num[OSitems.Value.ID - 1].gameObject.SetActive(false);
            }
        }
        // Rows below num get the first colour and the activated title, whose replacement text is
        // that tier's StrengthenLV.
        for (int i = 0; i < num; i++)
        {
            int level = OrnamentsSuit.dic[i + 1].StrengthenLV;
            attr1[i].color = NGUIMath.HexToColor(0xffffccff);
            attr2[i].color = NGUIMath.HexToColor(0xffffccff);
            attr1Num[i].color = NGUIMath.HexToColor(0xffffccff);
            attr2Num[i].color = NGUIMath.HexToColor(0xffffccff);
            attrTitles[i].RepacleText = new string[] { level.ToString() };
            attrTitles[i].Key = "AttributeActivation";

        }
        // The remaining rows, up to the fifth, get the second colour and the not-activated title.
        for (int i = num; i < 5; i++)
        {
            int level = OrnamentsSuit.dic[i + 1].StrengthenLV;
            attr1[i].color = NGUIMath.HexToColor(0x808080ff);
            attr2[i].color = NGUIMath.HexToColor(0x808080ff);
            attr1Num[i].color = NGUIMath.HexToColor(0x808080ff);
            attr2Num[i].color = NGUIMath.HexToColor(0x808080ff);
            attrTitles[i].RepacleText = new string[] { level.ToString() };
            attrTitles[i].Key = "AttributeNotActivated";

        }

        
    }

    /// <summary>
    /// Returns how many tier thresholds the level has reached, assuming ascending thresholds. For
    /// example, with thresholds 10, 20, 30, 40 and 50, level 25 gives 2, level 5 gives 0 and level
    /// 60 gives 5.
    /// </summary>
    int count(int level)
    {
        if (level < OrnamentsSuit.dic[1].StrengthenLV)
        {
            return 0;
        }
        else if (level >= OrnamentsSuit.dic[1].StrengthenLV && level < OrnamentsSuit.dic[2].StrengthenLV)
        {
            return 1;
        }
        else if (level >= OrnamentsSuit.dic[2].StrengthenLV && level < OrnamentsSuit.dic[3].StrengthenLV)
        {
            return 2;
        }
        else if (level >= OrnamentsSuit.dic[3].StrengthenLV && level < OrnamentsSuit.dic[4].StrengthenLV)
        {
            return 3;
        }
        else if (level >= OrnamentsSuit.dic[4].StrengthenLV && level < OrnamentsSuit.dic[5].StrengthenLV)
        {
            return 4;
        }
        // Reached when no earlier range matched, which for ascending thresholds means the level is
        // at least the fifth one.
        return 5;
    }
}
