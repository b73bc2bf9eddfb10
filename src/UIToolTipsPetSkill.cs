/*
 * Fills a pet-skill tooltip from an InvGameItem and, while the pet avatar or pet attribute frame
 * is active, offers one or two action buttons whose clicks run the callbacks passed in.
 * ShowToolTip stores the item and calls ShowBaseInfor, which writes the icon, quality frame, name,
 * skill type, description, next-level text, level and experience. It then picks the button bar by
 * the number of label keys and repositions the table. Start wires the button listeners once, and
 * they read m_CallBack, which each ShowToolTip call that gets past the null item check replaces.
 */
using UnityEngine;

public class UIToolTipsPetSkill : MonoBehaviour
{
    public UISprite icon;
    public UISprite equipTag;
    public UISprite qualityIcon;
    public UILabel lb_Name;
    public UITableCol t_PetSkill;
    public UILabel lb_SkillType;
    public UILocalize loc_SkillDesc;
    public UILocalize loc_NextLevelDamage;
    public UILabel lb_NextLevelDamage;
    public UILabel lb_Level;
    public UILabel lb_Exp;

    public GameObject go_Two;
    public GameObject go_One;
    public UIEventListener btn_One;
    public UIEventListener[] btn_twos;
    public UILocalize[] btn_loc_two;
    public UILocalize btn_locOne;

    /// <summary>
    /// Callbacks by button: index 0 serves the single button and the first of the pair, index 1 the
    /// second of the pair. ShowToolTip sets this to null when neither pet frame is active.
    /// </summary>
    private Callback[] m_CallBack;
    private InvGameItem m_Item;
    void Start()
    {
        if (null != btn_One)
        {
            btn_One.onClick += OnClickOne;
        }
        if (btn_twos != null)
        {
            // Indices 0 and 1 are both read, so a non-null btn_twos with fewer than two entries
            // throws IndexOutOfRangeException here.
            if (null != btn_twos[0])
            {
                btn_twos[0].onClick += OnClickTwo1;
            }
            if (null != btn_twos[1])
            {
                btn_twos[1].onClick += OnClickTwo2;
            }
        }
    }

    private void OnClickOne(GameObject go)
    {
        // Unlike the two-button handlers there is no null check, so m_CallBack must hold a
        // callback at index 0 whenever the single button can be clicked.
        m_CallBack[0]();
    }

    private void OnClickTwo1(GameObject go)
    {
        if (m_CallBack[0] != null)
        {
            m_CallBack[0]();
        }
    }
    private void OnClickTwo2(GameObject go)
    {
        if (m_CallBack[1] != null)
        {
            m_CallBack[1]();
        }
    }

    /// <summary>
    /// The equipped marker is set before the null check, so it changes even for a null item; a null
    /// item returns at once and keeps the previous text, bars and callbacks.
    /// </summary>
    public void ShowToolTip(bool compare, InvGameItem item = null, Callback[] cb = null, string[] locs = null, bool bStrength = false, bool tag = false)
    {
        equipTag.enabled = tag;
        m_Item = item;
        if (m_Item == null)
        {
            return;

        }
        this.ShowBaseInfor();

        IFrame petavatar = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_AVATAR_FRAME);
        IFrame petattr = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_ATTRIBUTE_FRAME);

        // Buttons are offered only when one of the two pet frames exists and is active; otherwise
        // both bars are hidden and the callbacks dropped.
        if (
  (petavatar != null && petavatar.bActive) ||
  (petattr != null && petattr.bActive)
   )
        {
            if (locs != null)
            {
                // One key shows the single button and two keys show the pair; any other length
                // leaves both bars as the previous call left them.
                switch (locs.Length)
                {
                    case 1:
                        go_One.SetActive(true);
                        go_Two.SetActive(false);

                        IFrame petavatar2 = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_PET_AVATAR_FRAME);

                        // Only the avatar frame decides the hint: when just the attribute frame is
                        // active, the "UsePetSkill" hint is removed.
                        if (null != petavatar2 && petavatar2.bActive)
                        {
                            UIHintManager.AddHintBtn("UsePetSkill", btn_One);
                        }
                        else
                        {
                            UIHintManager.RemoveHintBtn("UsePetSkill");
                        }
                        btn_locOne.Key = locs[0];
                        break;
                    case 2:
                        go_One.SetActive(false);
                        go_Two.SetActive(true);
                        for (int i = 0; i < 2; i++)
                        {
                            btn_loc_two[i].Key = locs[i];
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                go_One.SetActive(false);
                go_Two.SetActive(false);
            }
            m_CallBack = cb;
        }
        else
        {
            go_One.SetActive(false);
            go_Two.SetActive(false);
            locs = null;
            m_CallBack = null;
        }

        // Runs last so the table lays out after the bars are toggled and the texts changed.
        t_PetSkill.Reposition();
    }
    private void ShowBaseInfor()
    {
        // The atlas lookup runs only when the sprite differs; OnIconLoaded then sets both atlas
        // and sprite name.
        if (icon.spriteName != m_Item.baseItem.iconName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_Item.baseItem.iconName, OnIconLoaded);
        }
        string maskName = UIItemSlot.GetQualityMaskName(m_Item.ItemQuality);
        // An empty mask name means the quality has no frame sprite, so the frame is hidden.
        if (maskName != string.Empty)
        {
            qualityIcon.enabled = true;
            qualityIcon.spriteName = maskName;
        }
        else
        {
            qualityIcon.enabled = false;
        }

        lb_Name.text = Localization.instance.Get(m_Item.name);
        lb_Name.color = m_Item.ItemColor;
        // Types 0 and 3 both show "Passiveness" and 1 shows "Initiative"; any other value keeps
        // the previous item's label text.
        switch (m_Item.mPetSkill.m_SkillConfig.nType)
        {
            case 0:
                lb_SkillType.text = Localization.instance.Get("Passiveness");
                break;
            case 1:
                lb_SkillType.text = Localization.instance.Get("Initiative");
                break;
            case 3:
                lb_SkillType.text = Localization.instance.Get("Passiveness");
                break;
            default:
                break;
        }



        loc_SkillDesc.RepacleText = m_Item.ReplaceText;
        loc_SkillDesc.Key = m_Item.baseItem.description;


        // Below max the next-level line reuses the description key with the ReplaceTextNext
        // values; at max only the plain label gets "Max" and the localized line keeps its earlier
        // key and values.
        if (!m_Item.PetSkillMax)
        {
            loc_NextLevelDamage.RepacleText = m_Item.ReplaceTextNext;//初始化传导的参数
            loc_NextLevelDamage.Key = m_Item.baseItem.description;
        }
        else
        {
            lb_NextLevelDamage.text = "Max";
        }
        lb_Level.text = "LV" + m_Item.mPetSkill.m_nLevel;
        // A max of -1 marks the last level; otherwise, for example, 30 of 100 shows "30/100".
        if (m_Item.mPetSkill.m_nMaxExp == -1)
        {
            lb_Exp.text = "MAX";
        }
        else
        {
            lb_Exp.text = m_Item.mPetSkill.m_nExp + "/" + m_Item.mPetSkill.m_nMaxExp;
        }

    }
    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }
}
