/*
 * Shows the hero's first skill and its current seal in a slot, refreshing every frame from the
 * hero's role data. Update copies the first entry of PlayerSkill into m_skill and passes it to
 * Repalce. Repalce toggles the exist and no-exist objects, sets localization keys, and requests
 * icon atlases. The atlas callbacks then assign the atlas and sprite. OnActivate hands the stored
 * skill to the fuwen frame.
 */
using UnityEngine;

public class UIAttackSlot : MonoBehaviour
{
	public UISprite icon;

	public UILocalize nameLabel;

	public UILocalize fuwenName;

	private PSkill m_skill;

	public bool ForceUpdate;

	public GameObject go_Exist;

	public GameObject go_NoExist;

	public UISprite icon_Fuwen;

	private bool isUpdate = true;

	private void Start()
	{
		// Clearing the sprite names makes Repalce's first name comparison differ from a named
		// skill icon, so the first valid skill requests its atlas.
		if (null != this.icon)
		{
			this.icon.spriteName = null;
		}
		if (null != this.icon_Fuwen)
		{
			this.icon_Fuwen.spriteName = null;
		}
	}

	private void Update()
	{
		if (Hero.MyHero == null || Hero.MyHero.myRoleData == null || !this.isUpdate)
		{
			return;
		}
		PSkill[] playerSkill = Hero.MyHero.myRoleData.PlayerSkill;
		if (playerSkill == null)
		{
			return;
		}
		// Only index 0 is shown, and it is re-read every frame, so the slot follows changes to the
		// role data.
		this.m_skill = playerSkill[0];
		this.Repalce(this.m_skill);
	}

	private void OnAtlasLoaded(UIAtlas atlas, string spriteName)
	{
		this.icon.atlas = atlas;
		this.icon.spriteName = spriteName;
	}

	private void Repalce(PSkill m_skill)
	{
		// An ID of 0 is treated as an empty slot, which clears both labels and shows the no-exist
		// object.
		if (m_skill.m_nSkillID != 0)
		{
			if (null != this.go_Exist && !this.go_Exist.activeSelf)
			{
				this.go_Exist.SetActive(true);
			}
			if (null != this.go_NoExist && this.go_NoExist.activeSelf)
			{
				this.go_NoExist.SetActive(false);
			}
			this.nameLabel.Key = m_skill.GetSkillName();
			this.fuwenName.Key = m_skill.GetSealName(m_skill.m_nCurrentSeal);
			this.icon.enabled = true;
			// The name comparison keeps a lookup from starting on frames where the displayed icon
			// already matches.
			if (this.icon.spriteName != m_skill.GetSkillIcon(false))
			{
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(m_skill.GetSkillIcon(false), new IconSet.AtlasLoaded(this.OnAtlasLoaded));
			}
			if (null != this.icon_Fuwen)
			{
				string sealIcon = m_skill.GetSealIcon(m_skill.m_nCurrentSeal);
				if (sealIcon != this.icon_Fuwen.spriteName)
				{
					GameConfig.Instance.IconSet.FindAtlasBySpriteName(sealIcon, new IconSet.AtlasLoaded(this.OnFubenLoaded));
				}
			}
		}
		else
		{
			this.nameLabel.Key = string.Empty;
			this.fuwenName.Key = string.Empty;
			this.icon.enabled = false;
			if (null != this.go_Exist && this.go_Exist.activeSelf)
			{
				this.go_Exist.SetActive(false);
			}
			if (null != this.go_NoExist && !this.go_NoExist.activeSelf)
			{
				this.go_NoExist.SetActive(true);
			}
		}
	}

	private void OnFubenLoaded(UIAtlas atlas, string spriteName)
	{
		this.icon_Fuwen.atlas = atlas;
		this.icon_Fuwen.spriteName = spriteName;
	}

	private void OnActivate(bool bCheck)
	{
		// m_skill stays null until Update has read skill data, and in that case activation does
		// nothing.
		if (this.m_skill != null)
		{
			FuWenFrame fuWenFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_FUWEN_FRAME) as FuWenFrame;
			fuWenFrame.ReplaceSkill(this.m_skill);
		}
	}
}
