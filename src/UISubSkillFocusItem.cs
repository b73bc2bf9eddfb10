/*
 * Displays one skill focus entry with an icon and a current/max level label, and wires two click
 * handlers. One shows a skill tooltip at the touch position. The other highlights this entry and
 * refreshes the description panel. FillIcon and FillFocusItem both pass their lookup results to
 * OnIconLoaded, which writes to the same sprite.
 */
using UnityEngine;

public class UISubSkillFocusItem : MonoBehaviour
{
  /// <summary>
  /// -1 means no slot is set, so the description click does nothing until index is assigned.
  /// </summary>
  public int index = -1;
  public PSkill PSkill;
  public UIEventListener btn_showskillDescription;
  public UISprite sp_icon;
  public UILabel lb_twolevel;
  public UIEventListener btn_showdescription;

  void Start()
  {
    if (btn_showskillDescription)
    {
      btn_showskillDescription.onClick += (GameObject go) =>
      {
        if (PSkill != null)
        {
          ToolTipManager.instance.ShowSkillAndFocus(UICamera.currentTouch.pos, PSkill,0);
        }
      };
    }
    if (btn_showdescription)
    {
      btn_showdescription.onClick += (GameObject go) =>
      {
        if (PSkill != null && index != -1)
        {
          SkillFocusManager.MyInstance.OnChangeFocusitemBg(index);
          SkillFocusFrame.instance.RefreshDescriptionUI(PSkill, index);
        }
      };
    }
  }

  void OnIconLoaded(UIAtlas atlas, string szName)
  {
    sp_icon.atlas = atlas;
    sp_icon.spriteName = szName;
  }

  public void FillIcon()
  {
    string strIcon = PSkill.GetSkillIcon(false);
    GameConfig.Instance.IconSet.FindAtlasBySpriteName(strIcon, OnIconLoaded);
  }

  public void FillFocusItem()
  {
    // For example, Num 2 with a maximum of 5 shows "2/5".
    lb_twolevel.text = string.Format("{0}/{1}", PSkill.FocusLevel[index].Num, PSkill.FocusMaxlv(index));
    string strFocus = PSkill.FocusIcon(index);
    GameConfig.Instance.IconSet.FindAtlasBySpriteName(strFocus, OnIconLoaded);
  }
}
