/*
 * Shows one skill or potion slot and keeps it in step with the hero on each physics tick.
 * FixedUpdate reads the skill at this index from the hero's controller, stores it in m_skill and
 * passes it to Repalce, which switches between the empty and filled look and loads icons. The
 * cooldown display comes from ActionManager events plus a once-a-second poll. The low-HP effect
 * and the potion count are refreshed in FixedUpdate. A static DragSkill records a skill being
 * dragged, so a release can put it back on its origin slot.
 */
using UnityEngine;


/// <summary>
/// Shared drag state: the slot a skill came from and the skill itself, both null when nothing is
/// being dragged.
/// </summary>
public class DragSkill
{
    public UISkillSlot oldPos;
    public PSkill dragSkill;
}


public class UISkillSlot : MonoBehaviour
{
    public bool isSkill;

    public UISprite icon;
    public UISprite bkGroud;
    
    public BoxCollider2D m_Box;
    public UILabel lb_Num;

    public UILocalize nameLabel;

    public UILocalize fuwen;
    public UISprite fuwenIcon;

    public UILabel cdText;

    public UIFilledSprite cdSprite;
    
    public UISprite mpSprite;

    public int index;

    public bool ForceUpdate = false;

    public GameObject go_Exist;
    public GameObject go_NoExist;

    
    public UILabel lb_Plocy;
    // 低血提示
    public GameObject go_LackHPEffect;

    // 情报技能 符文图标
    public UISprite icon_Fuwen;

    //临时存一份
    private PSkill m_skill = null;

    [HideInInspector]
    public bool IsUpdate = true;
	public bool IsDragAble = true;
    static public DragSkill dragSkill = new DragSkill();

    /// <summary>
    /// Acts only when both fields are set: the skill is put back into its origin slot, the cursor
    /// image is cleared and the drag state is reset.
    /// </summary>
    static public void ReturnToBackPos()
    {
        if (null != dragSkill.dragSkill && null != dragSkill.oldPos)
        {
            dragSkill.oldPos.Repalce(dragSkill.dragSkill);
            UICursor.Clear();
            dragSkill.oldPos = null;
            dragSkill.dragSkill = null;
        }
    }

    PlayerController m_Pcl;

    void Start()
    {

        if (null != icon)
        {
            icon.spriteName = null;
        }

        if (null != icon_Fuwen)
        {
            icon_Fuwen.spriteName = null;
        }

        // Every slot starts in its empty look until the first FixedUpdate fills it.
        Repalce(null);
        
        // Polls the cooldown once a second on top of the onActionUpdate events; OnDestroy removes
        // the event handler so the ActionManager instance keeps no reference to a destroyed slot.
        InvokeRepeating("UpdateSkillAction", 0.0f, 1.0f);
        ActionManager.Instance.onActionUpdate += OnActionUpdate;
    }

    void OnDestroy()
    {
        ActionManager.Instance.onActionUpdate -= OnActionUpdate;
    }

    void OnActionUpdate(int cdId)
    {
        if (m_skill != null && m_skill.m_nSkillID != 0)
        {
            int skillNumber = m_skill.m_nSkillID;
            // The dictionary indexer requires m_nSkillID to be a key, whereas UpdateSkillAction
            // keys by m_nSkillID plus m_nCurrentSeal and checks ContainsKey first.
            skillsconfig sconfig = skillsconfig.dic[skillNumber];

            // Only the event for this skill's own action updates the countdown; events for other
            // actions fall through to the cleanup branch.
            if (cdId == sconfig.actionId)
            {
                int baseCDLeft = ActionManager.Instance.GetCDLeftMSByActID(sconfig.actionId);
                if (null != cdText)
                {
                    if (baseCDLeft > 0)
                    {
                        if (!cdSprite.enabled)
                        {
                            cdSprite.enabled = true;
                        }

                        // Integer seconds plus one, so 2500 ms left shows 3 and 999 ms shows 1;
                        // zero or less clears the text and hides the fill.
                        string NewText = ((baseCDLeft / 1000) + 1).ToString();
                        // Text and sprite values are written only when they change, since this
                        // runs on every event and every poll.
                        if (NewText != cdText.text)
                        {
                            cdText.text = NewText;
                        }
                    }
                    else
                    {
                        if (cdSprite.enabled)
                        {
                            cdSprite.enabled = false;
                        }

                        if (!string.IsNullOrEmpty(cdText.text))
                        {
                            cdText.text = string.Empty;
                        }
                    }
                }

                if (null != cdSprite)
                {
                    float rate = ActionManager.Instance.GetCDRateByID(sconfig.actionId);
                    if (cdSprite.fillAmount != rate)
                    {
                        cdSprite.fillAmount = rate;
                    }
                }
            }
            // 防止CD改变时 UI 残留没消失
            else
            {
                // On events for other actions, a fill at zero or below hides the sprite and clears
                // the text so that nothing is left showing.
                if (null != cdSprite && cdSprite.fillAmount <= 0f)
                {
                    cdSprite.enabled = false;

                    if (null != cdText)
                    {
                        if (!string.IsNullOrEmpty(cdText.text))
                        {
                            cdText.text = string.Empty;
                        }
                    }

                    if (cdSprite.fillAmount > 0.0001)
                    {
                        cdSprite.fillAmount = 0f;
                    }
                }
            }
        }
    }

    bool IsMPEnough()
    {
        // Reads m_skill, which FixedUpdate sets just before it calls Repalce, rather than the
        // skill passed to Repalce.
        return Hero.MyHero.MP >= m_skill.Cost;
    }

    /// <summary>
    /// Switches the slot between its empty look, for a null skill or skill ID 0, and its filled
    /// look. Every write is guarded by a comparison, so the call made on each FixedUpdate changes
    /// nothing when the state is unchanged.
    /// </summary>
    void Repalce(PSkill skll)
    {
        if (skll == null || skll.m_nSkillID == 0)
        {
            if (null != go_Exist)
            {
                if (go_Exist.activeSelf)
                {
                    go_Exist.SetActive(false);
                }
            }

            if (null != go_NoExist)
            {
                if (!go_NoExist.activeSelf)
                {
                    go_NoExist.SetActive(true);
                }
            }

            // m_Box is toggled together with bkGroud, so an empty slot's collider stops taking
            // input; m_Box must be assigned whenever bkGroud is.
            if (null != bkGroud)
            {
                if (bkGroud.enabled)
                {
                    bkGroud.enabled = false;
                }

                if (m_Box.enabled)
                {
                    m_Box.enabled = false;
                }
            }

            if (lb_Plocy != null && lb_Plocy.enabled)
            {
                lb_Plocy.enabled = false;
            }

            if (null != icon)
            {
                if (!string.IsNullOrEmpty(icon.spriteName))
                {
                    icon.spriteName = string.Empty;
                }

                if (icon.atlas != null)
                {
                    icon.atlas = null;
                }
            }

            if (null != nameLabel)
            {
                if (!string.IsNullOrEmpty(nameLabel.key))
                {
                    nameLabel.Key = string.Empty;
                }
            }

            if (null != fuwen)
            {
                if (!string.IsNullOrEmpty(fuwen.key))
                {
                    fuwen.Key = string.Empty;
                }
            }

            if (null != fuwenIcon)
            {
                if (fuwenIcon.enabled)
                {
                    fuwenIcon.enabled = false;
                }
            }

            if (null != cdText)
            {
                if (!string.IsNullOrEmpty(cdText.text))
                {
                    cdText.text = string.Empty;
                }
            }

            if (null != cdSprite)
            {
                if (cdSprite.enabled)
                {
                    cdSprite.enabled = false;
                }
            }

            if (null != mpSprite)
            {
                if (mpSprite.enabled)
                {
                    mpSprite.enabled = false;
                }
            }
            
        }
        else
        {
            if (null != mpSprite && null == lb_Num)
            {
                // The MP warning is hidden only when MP is enough. Potion slots are left alone
                // here, and FixedUpdate toggles it by potion
                // count.
                if (IsMPEnough() && null == lb_Num)
                {
                    if (mpSprite.enabled)
                    {
                        mpSprite.enabled = false;
                    }
                }
                else
                {
                    if (!mpSprite.enabled)
                    {
                        mpSprite.enabled = true;
                    }
                }
            }

            if (null != cdSprite)
            {
                if (!cdSprite.enabled)
                {
                    cdSprite.enabled = true;
                }
            }

            if (null != lb_Plocy)
            {
                if (!lb_Plocy.enabled)
                {
                    lb_Plocy.enabled = true;
                }

                // Strategy points are read for index minus 6, so the slot at index 7 shows the
                // cost for strategy 1.
                string sNewText = CopyManager.MyCopyManager.GetBattleStrategyNeedPoint(index - 6).ToString();
                if (sNewText != lb_Plocy.text)
                {
                    lb_Plocy.text = sNewText;
                }
            }


            if (null != go_Exist)
            {
                if (!go_Exist.activeSelf)
                {
                    go_Exist.SetActive(true);
                }
            }

            if (null != go_NoExist)
            {
                if (go_NoExist.activeSelf)
                {
                    go_NoExist.SetActive(false);
                }
            }

            if (null != bkGroud)
            {
                if (!bkGroud.enabled)
                {
                    bkGroud.enabled = true;
                }

                if (!m_Box.enabled)
                {
                    m_Box.enabled = true;
                }
            }


            if (null != nameLabel)
            {
                string sNewContent = skll.GetSkillName();

                if (nameLabel.key != sNewContent)
                {
                    nameLabel.Key = sNewContent;
                }
            }

            if (null != fuwen)
            {
                string sNewContent = skll.GetSealName(skll.m_nCurrentSeal);
                
                if (fuwen.key != sNewContent)
                {
                    fuwen.Key = sNewContent;
                }
            }

            if (null != icon_Fuwen)
            {
                string sNewIcon_FuwenIcon = skll.GetSealIcon(skll.m_nCurrentSeal);
                
                if (sNewIcon_FuwenIcon != icon_Fuwen.spriteName)
                {
                    // The sprite name is set before the atlas arrives, and OnFubenLoaded then sets
                    // the atlas and name together. Because the name is compared first, an
                    // unchanged seal icon is not requested again.
                    icon_Fuwen.spriteName = sNewIcon_FuwenIcon;
                    
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(sNewIcon_FuwenIcon, OnFubenLoaded);
                }
            }

            if (null != fuwenIcon)
            {
                if (!fuwenIcon.enabled)
                {
                    fuwenIcon.enabled = true;
                }
            }

            if (null != icon)
            {
                string sNewIcon = skll.GetSkillIcon(isSkill);
                if (null != icon && icon.spriteName != sNewIcon)
                {
                    icon.spriteName = sNewIcon;

                    // Same pattern as the seal icon: OnIconLoaded assigns the atlas once the
                    // lookup finds it.
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(sNewIcon, OnIconLoaded);
                }
            }
        }
    }

    void UpdateSkillAction()
    {
        if (m_skill != null && m_skill.m_nSkillID != 0)
        {
            // The config key is the skill ID plus the current seal, so skill 1000 with seal 2
            // reads entry 1002; a missing key just skips the update.
            int actionId = m_skill.m_nSkillID + m_skill.m_nCurrentSeal;
            if (skillsconfig.dic.ContainsKey(actionId))
            {
                skillsconfig sconfig = skillsconfig.dic[actionId];

                OnActionUpdate(sconfig.actionId);
            }
        }
    }

    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    void OnFubenLoaded(UIAtlas atlas, string spriteName)
    {
        icon_Fuwen.atlas = atlas;
        icon_Fuwen.spriteName = spriteName;
    }

    void OnEnable()
    {
    }
    void OnPress(bool bPress)
    {
        // Only a release over the same object that took the press ends a drag, by returning the
        // skill to its origin slot.
        if (bPress == false && UICamera.currentTouch.pressed == UICamera.currentTouch.current)
        {
            ReturnToBackPos();
        }
    }
    void OnDisable()
    {
    }

    void OnActivate(bool bCheck)
    {
        // Hands the slot's skill to the rune frame; nothing happens for an empty slot or skill ID
        // 0.
        if (m_skill != null && m_skill.m_nSkillID != 0)
        {
            FuWenFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUWEN_FRAME) as FuWenFrame;
            frame.ReplaceSkill(m_skill);
        }
    }

    /// <summary>
    /// Runs on every physics step and is what keeps m_skill and the slot's look current; nothing
    /// happens until the hero and its role data exist.
    /// </summary>
    void FixedUpdate()
    {
        if (Hero.MyHero == null || Hero.MyHero.myRoleData == null)
        {
            return;
        }

        if (null != go_LackHPEffect)
        {
            // The cast to float keeps the ratio fractional: 150 of 1000 HP gives 0.15, which is
            // below 0.2, so the low-HP effect is shown.
            float sHP = (float)Hero.MyHero.HP / Hero.MyHero.MaxHP;

            if (sHP < 0.2f)
            {
                if (null != go_LackHPEffect && !go_LackHPEffect.activeSelf)
                {
                    go_LackHPEffect.SetActive(true);
                }
            }
            else
            {
                if (null != go_LackHPEffect && go_LackHPEffect.activeSelf)
                {
                    go_LackHPEffect.SetActive(false);
                }
            }
        }



        // With IsUpdate false, the potion count and skill display stop updating while the low-HP
        // effect above keeps running.
        if (!IsUpdate)
        {
            return;
        }

        // Only potion slots have lb_Num. With no uses left, the MP overlay is shown and the
        // cooldown sprite and text are hidden; otherwise the reverse.
        if (null != lb_Num)
        {
            int nSkillPotionTime = CopyManager.MyCopyManager.m_nUsePotionTime;
            string sNewText = nSkillPotionTime.ToString();

            if (nSkillPotionTime <= 0)
            {
                if (null != mpSprite && !mpSprite.enabled)
                {
                    mpSprite.enabled = true;
                }

                if (null != cdSprite && cdSprite.enabled)
                {
                    cdSprite.enabled = false;
                }

                if (null != cdText && cdText.enabled)
                {
                    cdText.enabled = false;
                }
            }
            else
            {
                if (null != mpSprite && mpSprite.enabled)
                {
                    mpSprite.enabled = false;
                }

                if (null != cdSprite && !cdSprite.enabled)
                {
                    cdSprite.enabled = true;
                }

                if (null != cdText && !cdText.enabled)
                {
                    cdText.enabled = true;
                }
            }



            if (lb_Num.text != sNewText)
            {
                lb_Num.text = sNewText;
            }
        }

        PSkill[] skllList = Hero.MyHero.myRoleData.m_SelectedSkill;
        if (skllList == null)
        {
            return;
        }

        PSkill skill = null;

        // The skill ID comes from the controller's m_Skills at this slot's index, and the skill
        // data from myRoleData.
        int selSkillId = Hero.MyHero.m_Controller.m_Skills[index];
        skill = Hero.MyHero.myRoleData.GetSkill(selSkillId);

        // 如果没有技能 造出一个不合法数据技能
        if (skill == null)
        {
            // The placeholder keeps the ID, so ID 0 shows the empty look while a nonzero ID
            // without data still shows as filled.
            skill = new PSkill();
            skill.m_nSkillID = selSkillId;
        }

        m_skill = skill;
        Repalce(m_skill);
    }

    public void FlashCDEffect()
    {
    }

    void OnClick()
    {
		// IsDragAble defaults to true, so clicks cast only on slots where dragging has been turned
		// off.
		if( IsDragAble ) return;
    
        if (m_skill != null && m_skill.m_nSkillID != 0)
        {
            int number = m_skill.m_nSkillID;
            skillsconfig sconfig = skillsconfig.dic[number];
           
            if (ActionManager.Instance.IsCDFinishedByActID(sconfig.actionId))
            {
                if (RoleTransformDict.Instance.m_LocalPlayerTrans == null)
                {
                    return;
                }

                PlayerController player_controller = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();

                player_controller.CmdSkillsByIdx(index);
                // Refreshes the cooldown right after casting instead of waiting up to a second for
                // the next poll.
                UpdateSkillAction();
            }
        }
    }
}
