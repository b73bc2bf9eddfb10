/*
 * Shows one tooltip panel at a time from a set of child panels, then fits a background sprite to
 * that panel and moves the whole tooltip near the pointer. Each public Show method stores the
 * pointer position, picks a width mode and sets the panels' active states. It then lets the chosen
 * panel fill itself, calls Caculate_Pos_Size to measure and place it, and finally sets Target to
 * 1. Setting Target below 0.5 hides the background and every panel through HideAll, which Start
 * does once when a background is assigned. Awake records the background's starting x scale, which
 * later serves as the fixed width for item, training and guild skill tooltips.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Tooltip")]
public class UITooltip : MonoBehaviour
{
    /// <summary>
    /// Sprite that Caculate_Pos_Size scales to the content size. Its active state is what the
    /// Target setter switches on, and HideAll switches it off, so it acts as the tooltip's visible
    /// flag.
    /// </summary>
    public UISprite background;

    /// <summary>
    /// Collider fetched from the background in Start. Its center is rewritten each time the
    /// background is resized.
    /// </summary>
    private BoxCollider2D m_Box;

    /// <summary>
    /// Background size from the last Caculate_Pos_Size: the content bounds, with x replaced by
    /// DefaultWidth or widened by xOffset, plus offset. It is also used to keep the tooltip on
    /// screen and to shift it when m_off is set.
    /// </summary>
    private Vector3 mSize;
    /// <summary>
    /// Working position in Caculate_Pos_Size. It starts as the pointer position in pixels, becomes
    /// a clamped viewport fraction, and ends as the local position written to the transform.
    /// </summary>
    private Vector3 mPos;
    /// <summary>
    /// Backing value for Target. The setter treats 0.5 as the line between hiding everything and
    /// showing the background.
    /// </summary>
    private float mTarget = 0.5f;
    private float mCurrent = 0.25f;
    /// <summary>
    /// Set in Caculate_Pos_Size to true when the pointer's x is at or past half the screen width.
    /// </summary>
    private bool left;

    /// <summary>
    /// Copied from the off argument of ShowToolTip and ShowToolTipSkillBook. The other Show methods
    /// do not touch it, so they keep whatever value the last of those calls left. When true,
    /// Caculate_Pos_Size moves the tooltip sideways by one background width after placing it.
    /// </summary>
    private bool m_off = false;

    /// <summary>
    /// Refilled by SetAlpha with every UIWidget under this object on each call.
    /// </summary>
    public UIWidget[] mWidgets;
    /// <summary>
    /// Pointer position in screen pixels from the most recent Show call, read by Caculate_Pos_Size
    /// as the anchor point.
    /// </summary>
    Vector3 mousePos;
    /// <summary>
    /// Tooltip's camera used to render the content.
    /// </summary>

    Camera uiCamera;
    Transform root;

    /// <summary>
    /// Content panels. Each Show method activates one of them, passes it the data and hands its
    /// transform to Caculate_Pos_Size for measuring.
    /// </summary>
    public UIToolTipEquip t_Equip;
    public UIToolTipSkill t_Skill;
	public UITooltipSkillAndFocus t_SkillAndFocus;
    public UIToolTipItem t_item;
    public UITooltipPetItem petItem;
    public UIToolTipTrainning t_Trainning;	//修炼Tooltips
    public UITooltipSoulStone t_SoulStone;	//装备属性
    public UITooltipDimand t_Dimand;
    public UIToolTipFuwen t_Fuwen;

	public UIToolTipText t_Text;		// 通用简单Tooltips	

	public UIToolTipsPetSkill t_PetSkill;	// 玩家或者宠物技能

    public UIToolTipFashion t_Fashion;

    public UIToolTipFashionItem t_FashionItem;

	public UIToolTipGuildSkill t_GuildSkill;	// 公会技能Tooltips

	public UIToolTipSkillBook t_skillbook;

	/// <summary>
	/// Target alpha value for the tooltip's background transition.
	/// </summary>
	public float Target
	{
		get { return mTarget; }
		set
		{
			mTarget = value;

			// Values below 0.5 hide the background and every panel. Values of 0.5 or more only
			// reactivate the background and leave panel states as the calling Show method set
			// them. Every Show method passes 1 after its panel is filled and placed.
			if (mTarget < 0.5f)
			{
				HideAll();
			}
			else
			{
				if (null != background)
				{
					background.gameObject.SetActive(true);
				}
			}
		}
	}

    void Start()
    {
		// HideAll uses background without a null check, so the initial hide runs only when a
		// background is assigned. m_Box is read here because Caculate_Pos_Size writes its center
		// when resizing.
		if (null != background)
        {
            m_Box = background.GetComponent<BoxCollider2D>();
            
            HideAll();
        }
    }

    /// <summary>
    /// Collects the child widgets again on each call, so widgets created since the last call are
    /// included. Only the alpha channel is replaced and RGB is kept.
    /// </summary>
    private void SetAlpha(float a)
    {
        mWidgets = gameObject.GetComponentsInChildren<UIWidget>();

        foreach (UIWidget wig in mWidgets)
        {
            Color c = wig.color;
            c.a = a;
            wig.color = c;
        }
    }

    public void ShowText(Vector3 pos, string text, bool isPetGift = false)
    {
        // Clearing IsDefaulWidth makes the background width follow the measured text width plus
        // xOffset, instead of the width recorded in Awake.
        IsDefaulWidth = false;
        mousePos = pos;

        if (null != petItem && petItem.gameObject.activeSelf)
        {
            petItem.gameObject.SetActive(false);
        }
        if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
        {
            t_Trainning.gameObject.SetActive(false);
        }
        if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
        {
            t_GuildSkill.gameObject.SetActive(false);
        }
        if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
        {
            t_Fuwen.gameObject.SetActive(false);
        }
        // t_Text is turned on here while the panels around it are turned off, so afterwards only
        // the text panel among those checked is active.
        if (null != t_Text && !t_Text.gameObject.activeSelf)
        {
            t_Text.gameObject.SetActive(true);
        }
        if (null != t_Skill && t_Skill.gameObject.activeSelf)
        {
            t_Skill.gameObject.SetActive(false);
        }
		if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
		{
			t_SkillAndFocus.gameObject.SetActive(false);
		}
        if (null != t_item && t_item.gameObject.activeSelf)
        {
            t_item.gameObject.SetActive(false);
        }
        if (null != t_Equip && t_Equip.gameObject.activeSelf)
        {
            t_Equip.gameObject.SetActive(false);
        }
        if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
        {
            t_SoulStone.gameObject.SetActive(false);
        }
        if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
        {
            t_Dimand.gameObject.SetActive(false);
        }
        if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
        {
            t_PetSkill.gameObject.SetActive(false);
        }
        if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
        {
            t_Fashion.gameObject.SetActive(false);
        }
        if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
        {
            t_FashionItem.gameObject.SetActive(false);
        }
        if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
        {
            t_skillbook.gameObject.SetActive(false);
        }
		// Content must be filled before measuring, because Caculate_Pos_Size reads the panel's
		// current widget bounds. Swapping these two calls would size the background to the
		// previous text.
		t_Text.Show(text, isPetGift);
		Caculate_Pos_Size(t_Text.transform);

        // The setter reactivates the background. The text panel was already activated above.
        Target = 1f;
    }

    /// <summary>
    /// Picks a panel from the item, in this order: equipment or ITEM_TYPE_STIGMATA, then a non-null
    /// mSoulStone, mPetSkill or mGemAttr, then base types ITEM_TYPE_SKILLSCROLL, ITEM_TYPE_PET,
    /// ITEM_TYPE_FASHION and ITEM_TYPE_SKILLBOOK, with t_item for anything else. The first match
    /// wins, so an equipment item that also carries mSoulStone goes to t_Equip.
    /// </summary>
    public void ShowToolTip(Vector3 pos, bool compare, InvGameItem item = null, Callback[] cb = null, string[] locs = null, bool bStrength = false, bool off = false, bool tag = false, bool onlyShow = false)
    {
        // A null item returns before any field changes, so the previous tooltip, its position and
        // its visibility stay as they were.
        if (item == null)
        {
            return;
        }
        // Item tooltips use the fixed width captured in Awake, whatever their measured width.
        IsDefaulWidth = true;
        mousePos = pos;
        // Stored for Caculate_Pos_Size below and kept for later Show calls until this method or
        // ShowToolTipSkillBook sets it again.
        m_off = off;
        if (item.IsEquipment() || item.baseItem.type == ITEM_TYPE.ITEM_TYPE_STIGMATA)
        {
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
        	if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
			{
				t_GuildSkill.gameObject.SetActive(false);
			}
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && !t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(true);
            }
            if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(false);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(false);
            }

            // bStrength reaches only this panel. The other branches do not pass it on.
            t_Equip.ShowToolTip(compare, item, cb, locs, bStrength,tag);
            Caculate_Pos_Size(t_Equip.transform);
        }
        else if (item.mSoulStone != null)
        {
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_SoulStone && !t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(true);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(false);
            }

            // The soul stone panel receives compare, cb and locs, but not tag.
            t_SoulStone.Show(item, compare, cb, locs);
            Caculate_Pos_Size(t_SoulStone.transform);
        }
        else if (item.mPetSkill != null)
        {
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
			
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(false);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && !t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(true);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(false);
            }
            // The pet skill panel takes the same compare, cb, locs and tag arguments as the
            // equipment panel, without bStrength.
            t_PetSkill.ShowToolTip(compare, item, cb, locs,tag);
            Caculate_Pos_Size(t_PetSkill.transform);
        }
        else if (item.mGemAttr != null)
        {
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(false);
            }
            if (null != t_Dimand && !t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(true);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(false);
            }
            // The gem panel receives tag, cb and locs, but not compare.
            t_Dimand.Show(item,tag,cb,locs);
            Caculate_Pos_Size(t_Dimand.transform);
        }
        else if (item.baseItem.type == ITEM_TYPE.ITEM_TYPE_SKILLSCROLL)
        {
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            // Items of type ITEM_TYPE_SKILLSCROLL are shown with t_Fuwen.
            if (null != t_Fuwen && !t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(true);
               
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(false);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(false);
            }
			// onlyShow reaches only this panel. Every other branch ignores it.
			t_Fuwen.ShowToolTip(item, cb, locs, tag,onlyShow);
            Caculate_Pos_Size(t_Fuwen.transform);
			
        }
        else if (item.baseItem.type == ITEM_TYPE.ITEM_TYPE_PET)
        {
            if (null != petItem && !petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(true);
            }
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);
               
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(false);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(false);
            }
            // The pet panel receives only the item, cb and locs.
            petItem.ShowItem(item, cb, locs);
            Caculate_Pos_Size(petItem.transform);
        }
        else if (item.baseItem.type == ITEM_TYPE.ITEM_TYPE_FASHION)
        {
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);

            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(false);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(false);
            }


            // The fashion panel depends on which frames are open. If the frame fetched with
            // ID_MALL_FRAME (cast to MailFrame) is active, or failing that the guild store frame
            // is, t_FashionItem is used; otherwise t_Fashion is. A missing frame or a failed cast
            // yields null and falls through to the next check. Each sub-branch switches both
            // fashion panels itself, which is why they are not handled above.
            MailFrame mailframe = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MALL_FRAME) as MailFrame;
            GuildStoreFrame guild = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_GUILD_STORE_FRAME) as GuildStoreFrame;
            if (mailframe != null && mailframe.bActive)
            {
                if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
                {
                    t_Fashion.gameObject.SetActive(false);
                }
                if (null != t_FashionItem && !t_FashionItem.gameObject.activeSelf)
                {
                    t_FashionItem.gameObject.SetActive(true);
                }
                t_FashionItem.ShowToolTip(compare, item, cb, locs,tag);
                Caculate_Pos_Size(t_FashionItem.transform);
            }
            else if (guild != null && guild.bActive)
            {
                if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
                {
                    t_Fashion.gameObject.SetActive(false);
                }
                if (null != t_FashionItem && !t_FashionItem.gameObject.activeSelf)
                {
                    t_FashionItem.gameObject.SetActive(true);
                }
                t_FashionItem.ShowToolTip(compare, item, cb, locs, tag);
                Caculate_Pos_Size(t_FashionItem.transform);
            }
            else
            {
                if (null != t_Fashion && !t_Fashion.gameObject.activeSelf)
                {
                    t_Fashion.gameObject.SetActive(true);
                }
                if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
                {
                    t_FashionItem.gameObject.SetActive(false);
                }
                t_Fashion.ShowToolTip(compare, item, cb, locs, tag);

                Caculate_Pos_Size(t_Fashion.transform);
            }
        }
        else if (item.baseItem.type == ITEM_TYPE.ITEM_TYPE_SKILLBOOK)
        {
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
            if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
            {
                t_SkillAndFocus.gameObject.SetActive(false);
            }
            if (null != t_item && t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(false);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
            {
                t_SoulStone.gameObject.SetActive(false);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            if (t_skillbook != null && !t_skillbook.gameObject.activeSelf)
            {
                t_skillbook.gameObject.SetActive(true);
            }
            t_skillbook.ShowItem(item, cb, locs);
            Caculate_Pos_Size(t_skillbook.transform);
        }
        else
        {
            // Fallback for any item that none of the checks above matched.
            if (null != petItem && petItem.gameObject.activeSelf)
            {
                petItem.gameObject.SetActive(false);
            }
            if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
            {
                t_Trainning.gameObject.SetActive(false);
            }
            if (t_GuildSkill != null && t_GuildSkill.gameObject.activeSelf)
            {
                t_GuildSkill.gameObject.SetActive(false);
            }
            if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
            {
                t_Fuwen.gameObject.SetActive(false);
            }
            if (null != t_Text && t_Text.gameObject.activeSelf)
            {
                t_Text.gameObject.SetActive(false);
            }
            if (null != t_Skill && t_Skill.gameObject.activeSelf)
            {
                t_Skill.gameObject.SetActive(false);
            }
			if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
			{
				t_SkillAndFocus.gameObject.SetActive(false);
			}
            if (null != t_item && !t_item.gameObject.activeSelf)
            {
                t_item.gameObject.SetActive(true);
            }
            if (null != t_Equip && t_Equip.gameObject.activeSelf)
            {
                t_Equip.gameObject.SetActive(false);
            }
            if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
            {
                t_Dimand.gameObject.SetActive(false);
            }
            if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
            {
                t_PetSkill.gameObject.SetActive(false);
            }
            if (null != t_Fashion && t_Fashion.gameObject.activeSelf)
            {
                t_Fashion.gameObject.SetActive(false);
            }
            if (null != t_FashionItem && t_FashionItem.gameObject.activeSelf)
            {
                t_FashionItem.gameObject.SetActive(false);
            }
            // The generic item panel receives the item, cb and locs.
            t_item.ShowItem(item, cb, locs);
            Caculate_Pos_Size(t_item.transform);
        }
        // Every branch reaches this line, so the background shows only after the chosen panel has
        // been filled and measured.
        Target = 1f;
    }

    /// <summary>
    /// Goes straight to t_skillbook without checking the item's type and without switching off
    /// other panels, so any panel already active stays active beside it. The fixed default width is
    /// used, as in ShowToolTip.
    /// </summary>
    public void ShowToolTipSkillBook(Vector3 pos, bool compare, InvGameItem item = null, Callback[] cb = null, string[] locs = null, bool bStrength = false, bool off = false, bool tag = false, bool onlyShow = false)
    {
        if (item == null)
        {
            return;
        }
        IsDefaulWidth = true;
        mousePos = pos;
        m_off = off;

        t_skillbook.gameObject.SetActive(true);
        t_skillbook.ShowItem(item, cb, locs);
        Caculate_Pos_Size(t_skillbook.transform);
        Target = 1f;
    }
    /// <summary>
    /// Unlike ShowText and ShowToolTip, this method uses every panel except t_skillbook without a
    /// null check, so all of them must be assigned before it is called.
    /// </summary>
    public void ShowSkill(Vector3 pos, PSkill skill,int slot)
    {
        // Skill tooltips size the background to the skill panel's measured width plus xOffset.
        IsDefaulWidth = false;
        mousePos = pos;

        if (t_Equip.gameObject.activeSelf)
        {
            t_Equip.gameObject.SetActive(false);
        }
        if (t_item.gameObject.activeSelf)
        {
            t_item.gameObject.SetActive(false);
        }
        if (t_Trainning.gameObject.activeSelf)
        {
            t_Trainning.gameObject.SetActive(false);
        }
        if (t_Fuwen.gameObject.activeSelf)
        {
            t_Fuwen.gameObject.SetActive(false);
        }
        if (t_Text.gameObject.activeSelf)
        {
            t_Text.gameObject.SetActive(false);
        }
        if (!t_Skill.gameObject.activeSelf)
        {
            t_Skill.gameObject.SetActive(true);
        }
		if (t_SkillAndFocus.gameObject.activeSelf)
		{
			t_SkillAndFocus.gameObject.SetActive(false);
		}
        if (t_SoulStone.gameObject.activeSelf)
        {
            t_SoulStone.gameObject.SetActive(false);
        }
        if (t_Dimand.gameObject.activeSelf)
        {
            t_Dimand.gameObject.SetActive(false);
        }
        if (t_PetSkill.gameObject.activeSelf)
        {
            t_PetSkill.gameObject.SetActive(false);
        }
        if (petItem.gameObject.activeSelf)
        {
            petItem.gameObject.SetActive(false);
        }
        if (t_Fashion.gameObject.activeSelf)
        {
            t_Fashion.gameObject.SetActive(false);
        }
        if (t_FashionItem.gameObject.activeSelf)
        {
            t_FashionItem.gameObject.SetActive(false);
        }
		if (t_GuildSkill.gameObject.activeSelf)
		{
			t_GuildSkill.gameObject.SetActive(false);
		}
        if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
        {
            t_skillbook.gameObject.SetActive(false);
        }
        // The panel is filled before measuring, so the background matches this skill's content
        // rather than the previous one.
        t_Skill.ShowSkill(skill,slot);
        Caculate_Pos_Size(t_Skill.transform);

        Target = 1f;
    }

	/// <summary>
	/// Follows the same steps as ShowSkill, but turns t_SkillAndFocus on only after hiding the
	/// rest. slot defaults to 0. Every panel except t_skillbook must be assigned.
	/// </summary>
	public void ShowSkillAndFocus(Vector3 pos, PSkill skill, int slot = 0)
	{
		IsDefaulWidth = false;
		mousePos = pos;
		
		if (t_Equip.gameObject.activeSelf)
		{
			t_Equip.gameObject.SetActive(false);
		}
		if (t_item.gameObject.activeSelf)
		{
			t_item.gameObject.SetActive(false);
		}
		if (t_Trainning.gameObject.activeSelf)
		{
			t_Trainning.gameObject.SetActive(false);
		}
		if (t_Fuwen.gameObject.activeSelf)
		{
			t_Fuwen.gameObject.SetActive(false);
		}
		if (t_Text.gameObject.activeSelf)
		{
			t_Text.gameObject.SetActive(false);
		}
		if (t_Skill.gameObject.activeSelf)
		{
			t_Skill.gameObject.SetActive(false);
		}
		if (t_SoulStone.gameObject.activeSelf)
		{
			t_SoulStone.gameObject.SetActive(false);
		}
		if (t_Dimand.gameObject.activeSelf)
		{
			t_Dimand.gameObject.SetActive(false);
		}
		if (t_PetSkill.gameObject.activeSelf)
		{
			t_PetSkill.gameObject.SetActive(false);
		}
		if (petItem.gameObject.activeSelf)
		{
			petItem.gameObject.SetActive(false);
		}
		if (t_Fashion.gameObject.activeSelf)
		{
			t_Fashion.gameObject.SetActive(false);
		}
		if (t_FashionItem.gameObject.activeSelf)
		{
			t_FashionItem.gameObject.SetActive(false);
		}
		if (t_GuildSkill.gameObject.activeSelf)
		{
			t_GuildSkill.gameObject.SetActive(false);
		}
        if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
        {
            t_skillbook.gameObject.SetActive(false);
        }

		if (!t_SkillAndFocus.gameObject.activeSelf)
		{
			t_SkillAndFocus.gameObject.SetActive(true);
		}
		
		// The panel is filled and then measured, for the same reason as in the other Show methods.
		t_SkillAndFocus.ShowSkillAndFocus(skill, slot);
		Caculate_Pos_Size(t_SkillAndFocus.transform);
		
		Target = 1f;
	}

    /// <summary>
    /// Turns off the background and every panel. It is reached from Start and whenever Target is
    /// set below 0.5. background, petItem, t_Fashion, t_FashionItem and t_GuildSkill are used
    /// without null checks, so they must be assigned by then.
    /// </summary>
    private void HideAll()
    {
        background.gameObject.SetActive(false);
        if (null != t_Equip && t_Equip.gameObject.activeSelf)
        {
            t_Equip.gameObject.SetActive(false);
        }
        if (null != t_item && t_item.gameObject.activeSelf)
        {
            t_item.gameObject.SetActive(false);
        }
        if (null != t_Trainning && t_Trainning.gameObject.activeSelf)
        {
            t_Trainning.gameObject.SetActive(false);
        }
        if (null != t_Fuwen && t_Fuwen.gameObject.activeSelf)
        {
            t_Fuwen.gameObject.SetActive(false);
        }
        if (null != t_Text && t_Text.gameObject.activeSelf)
        {
            t_Text.gameObject.SetActive(false);
        }
        if (null != t_Skill && t_Skill.gameObject.activeSelf)
        {
            t_Skill.gameObject.SetActive(false);
        }
		if (null != t_SkillAndFocus && t_SkillAndFocus.gameObject.activeSelf)
		{
			t_SkillAndFocus.gameObject.SetActive(false);
		}
        if (null != t_SoulStone && t_SoulStone.gameObject.activeSelf)
        {
            t_SoulStone.gameObject.SetActive(false);
        }
        if (null != t_Dimand && t_Dimand.gameObject.activeSelf)
        {
            t_Dimand.gameObject.SetActive(false);
        }
        if (null != t_PetSkill && t_PetSkill.gameObject.activeSelf)
        {
            t_PetSkill.gameObject.SetActive(false);
        }
        if (petItem.gameObject.activeSelf)
        {
            petItem.gameObject.SetActive(false);
        }
        if (t_Fashion.gameObject.activeSelf)
        {
            t_Fashion.gameObject.SetActive(false);
        }
        if (t_FashionItem.gameObject.activeSelf)
        {
            t_FashionItem.gameObject.SetActive(false);
        }
		if (t_GuildSkill.gameObject.activeSelf)
		{
			t_GuildSkill.gameObject.SetActive(false);
		}
        if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
        {
            t_skillbook.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Training tooltips use the fixed default width like item tooltips. i is passed to t_Trainning
	/// unchanged. Every panel except t_skillbook must be assigned.
	/// </summary>
	public void ShowTrainning(Vector3 pos,int i)
	{
        IsDefaulWidth = true;
        mousePos = pos;
		
		if (t_Equip.gameObject.activeSelf)
		{
			t_Equip.gameObject.SetActive(false);
		}
		if (t_item.gameObject.activeSelf)
		{
			t_item.gameObject.SetActive(false);
		}
		if (!t_Trainning.gameObject.activeSelf)
		{
			t_Trainning.gameObject.SetActive(true);
		}
		if (t_Fuwen.gameObject.activeSelf)
		{
			t_Fuwen.gameObject.SetActive(false);
		}
		if (t_Text.gameObject.activeSelf)
		{
			t_Text.gameObject.SetActive(false);
		}
		if (t_Skill.gameObject.activeSelf)
		{
			t_Skill.gameObject.SetActive(false);
		}
		if (t_SkillAndFocus.gameObject.activeSelf)
		{
			t_SkillAndFocus.gameObject.SetActive(false);
		}
		if (t_SoulStone.gameObject.activeSelf)
		{
			t_SoulStone.gameObject.SetActive(false);
		}
		if (t_Dimand.gameObject.activeSelf)
		{
			t_Dimand.gameObject.SetActive(false);
		}
		if (t_PetSkill.gameObject.activeSelf)
		{
			t_PetSkill.gameObject.SetActive(false);
		}
		if (petItem.gameObject.activeSelf)
		{
			petItem.gameObject.SetActive(false);
		}
		if (t_Fashion.gameObject.activeSelf)
		{
			t_Fashion.gameObject.SetActive(false);
		}
		if (t_FashionItem.gameObject.activeSelf)
		{
			t_FashionItem.gameObject.SetActive(false);
		}
		if (t_GuildSkill.gameObject.activeSelf)
		{
			t_GuildSkill.gameObject.SetActive(false);
		}
        if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
        {
            t_skillbook.gameObject.SetActive(false);
        }
        t_Trainning.ShowTrainning(i);
        Caculate_Pos_Size(t_Trainning.transform);
        Target = 1f;
	}

	/// <summary>
	/// Guild skill tooltips also use the fixed default width. SkillID and m_GuildSkillType go to
	/// t_GuildSkill unchanged, and every panel except t_skillbook must be assigned.
	/// </summary>
	public void ShowGuildSkill(Vector3 pos, int SkillID, GuildSkillType m_GuildSkillType)
	{
		IsDefaulWidth = true;
		mousePos = pos;
		
		if (t_Equip.gameObject.activeSelf)
		{
			t_Equip.gameObject.SetActive(false);
		}
		if (t_item.gameObject.activeSelf)
		{
			t_item.gameObject.SetActive(false);
		}
		if (t_Trainning.gameObject.activeSelf)
		{
			t_Trainning.gameObject.SetActive(false);
		}
		if (t_Fuwen.gameObject.activeSelf)
		{
			t_Fuwen.gameObject.SetActive(false);
		}
		if (t_Text.gameObject.activeSelf)
		{
			t_Text.gameObject.SetActive(false);
		}
		if (t_Skill.gameObject.activeSelf)
		{
			t_Skill.gameObject.SetActive(false);
		}
		if (t_SkillAndFocus.gameObject.activeSelf)
		{
			t_SkillAndFocus.gameObject.SetActive(false);
		}
		if (t_SoulStone.gameObject.activeSelf)
		{
			t_SoulStone.gameObject.SetActive(false);
		}
		if (t_Dimand.gameObject.activeSelf)
		{
			t_Dimand.gameObject.SetActive(false);
		}
		if (t_PetSkill.gameObject.activeSelf)
		{
			t_PetSkill.gameObject.SetActive(false);
		}
		if (petItem.gameObject.activeSelf)
		{
			petItem.gameObject.SetActive(false);
		}
		if (t_Fashion.gameObject.activeSelf)
		{
			t_Fashion.gameObject.SetActive(false);
		}
		if (t_FashionItem.gameObject.activeSelf)
		{
			t_FashionItem.gameObject.SetActive(false);
		}
		if (!t_GuildSkill.gameObject.activeSelf)
		{
			t_GuildSkill.gameObject.SetActive(true);
		}
        if (t_skillbook != null && t_skillbook.gameObject.activeSelf)
        {
            t_skillbook.gameObject.SetActive(false);
        }
		t_GuildSkill.ShowGuildSkill(SkillID, m_GuildSkillType);
		Caculate_Pos_Size(t_GuildSkill.transform);
		Target = 1f;
	}

    /// <summary>
    /// The background's x scale as found in Awake, used as the background width whenever
    /// IsDefaulWidth is set. It stays 0 if no background was assigned at Awake.
    /// </summary>
    private float DefaultWidth;
    /// <summary>
    /// Set by each Show method before sizing: true for item, skill book, training and guild skill
    /// tooltips, false for text and skill tooltips.
    /// </summary>
    private bool IsDefaulWidth = false;
    /// <summary>
    /// Unity runs Awake before Start and before any Show call can resize the background, so the
    /// width is captured from the background's scale as set up in the scene.
    /// </summary>
    void Awake()
    {
        if (null != background)
        {
            DefaultWidth = background.transform.localScale.x;
        }
    }
    // 调整大小和位置
    public bool mResizeBk = true;
    /// <summary>
    /// Added to the whole size after the width is chosen. Its x is 0, so it only makes the
    /// background 20 units taller than the content.
    /// </summary>
    private  Vector3 offset = new Vector3(0, 20, 0);
    /// <summary>
    /// Extra width added only to measured widths, never to DefaultWidth.
    /// </summary>
    private  float xOffset = 20;
    /// <summary>
    /// Sizes the background to panel t and places the tooltip near mousePos, keeping it inside the
    /// screen. When mResizeBk is false it returns at once and leaves the old size and position.
    /// Example: content bounds of 200×100 with IsDefaulWidth false give mSize = (220, 120); with
    /// IsDefaulWidth true and DefaultWidth 300, they give (300, 120).
    /// </summary>
    void Caculate_Pos_Size(Transform t)
    {
        if (!mResizeBk)
        {
            return;
        }
        mPos = mousePos;
        // The camera is looked up once and cached in uiCamera for later calls.
        if (null == uiCamera)
        {
            uiCamera = UICamera.FindCameraForLayer(10).camera;
        }
        if (null != background)
        {
            //caculate size
            Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(t);
            mSize = bound.size;
            if (IsDefaulWidth)
            {
                mSize.x = DefaultWidth;
            }
            else
            {
                mSize.x = mSize.x + xOffset;
            }
            mSize += offset;
            // The whole mSize, including its z from the bounds, becomes the background's scale.
            background.transform.localScale = mSize;
            // The collider lives in the background's local space, so this center scales with it.
            // At a scale of 220×120 it sits 110 units right of and 60 units below the background's
            // origin.
            Vector3 vec = (Vector3)m_Box.center;
            vec.x = 0.5f;
            vec.y = -0.5f;
            m_Box.center = vec;
        }
        //refactor Pos
        if (null != uiCamera)
        {
            //caculate
            mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
            mPos.y = Mathf.Clamp01(mPos.y / Screen.height);

            // An orthographic camera's size is half the view height, so widgetScale is that
            // half-height in parent units, and pixelSize is how many screen pixels one parent unit
            // covers. With size 1, a parent scale of 1/360 and a 720 pixel tall screen,
            // widgetScale is 360 and pixelSize is 1.
            float widgetScale = uiCamera.orthographicSize / transform.parent.lossyScale.y;
            float pixelSize = Screen.height * 0.5f / widgetScale;

            // Decided from the raw pointer position, with x at or past the middle counting as
            // true.
            left = mousePos.x / Screen.width >= 0.5f ? true : false;

            // The background's extent as a viewport fraction. With pixelSize 1 and mSize 220×120
            // on a 1920×1080 screen, it is about (0.115, 0.111).
            Vector2 size = new Vector2(pixelSize * mSize.x / Screen.width, pixelSize * mSize.y / Screen.height);
            if (true == left)
            {
                // Capping x at 1 minus size.x keeps the right edge on screen, and raising y to at
                // least size.y keeps the bottom edge on screen, since the background extends down
                // from the anchor. Example: x = 0.95 with size.x = 0.115 becomes 0.885.
                mPos.x = Mathf.Min(mPos.x, 1f - size.x);
                mPos.y = Mathf.Max(mPos.y, size.y);
            }
            else
            {
                mPos.x = Mathf.Min(mPos.x, 1f - size.x);
                mPos.y = Mathf.Max(mPos.y, size.y);
            }

            // The viewport point is turned into a world position, then read back through the
            // transform as a local position so that z can be zeroed relative to the parent.
            Vector3 pos = uiCamera.ViewportToWorldPoint(mPos);
            
                transform.position = pos;
                mPos = transform.localPosition;
                mPos.z = 0f;
            
            transform.localPosition = mPos;
        }
        else
        {
            // Without a camera, the same clamp is done in pixels, then shifted so the screen
            // center becomes the origin. Example: x = 1900 with width 220 on a 1920 pixel screen
            // is clamped to 1700, then becomes 740.
            if (mPos.x + mSize.x > Screen.width)
                mPos.x = Screen.width - mSize.x;
            if (mPos.y - mSize.y < 0)
                mPos.y = mSize.y;
            mPos.x -= Screen.width * 0.5f;
            mPos.y -= Screen.height * 0.5f;
        }
        //apply HalfPixelOffet
       
        transform.localPosition = NGUIMath.ApplyHalfPixelOffset(mPos);
        
        // When m_off is set, the placed tooltip is moved by one background width: to the left if
        // its screen x is past the middle, to the right otherwise. The half-pixel offset is then
        // reapplied to the moved position.
        Vector3 near = transform.position;
        if (m_off)
        {
            Vector3 screPos = uiCamera.WorldToScreenPoint(near);
            if (screPos.x > Screen.width / 2)
            {
                mPos.x -= mSize.x;
            }
            else
            {
                mPos.x += mSize.x;
            }
            transform.localPosition = NGUIMath.ApplyHalfPixelOffset(mPos);
        }
    }

}
