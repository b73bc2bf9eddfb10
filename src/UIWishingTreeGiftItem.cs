/*
 * Displays one gift from a LuckyTree entry: its icon, a count shown as "x" plus the number, and a
 * tooltip on click. The data is read only in Start, so m_LuckTree must be assigned before Start
 * runs; later changes are not redrawn.
 */
using UnityEngine;

public class UIWishingTreeGiftItem : MonoBehaviour {
    public UIEventListener My;
    public LuckyTree m_LuckTree;
    public UISprite sp_Icon; 
    public UILabel lb_num;
    float nTime;
    bool isPress;

    protected Vector3 m_pos;
	// Use this for initialization
	void Start () {
        My.onClick += delegate(GameObject go)
        {
            if (m_LuckTree == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(m_LuckTree.ItemDesc))
            {
                // 装备TIP
                ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(m_LuckTree.ItemDesc));
            }
        };
        // The click handler is attached before this check, so an item with no data still responds
        // but shows nothing.
        if (m_LuckTree == null)
        {
            return;
        }

        string Icon = m_LuckTree.ItemIcon;

        lb_num.text = "x" + m_LuckTree.ItemNum.ToString();

        // The sprite name is set at once, and the atlas is attached when the icon set calls back.
        if (sp_Icon.spriteName != Icon)
        {
            sp_Icon.spriteName = Icon;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(Icon, new IconSet.AtlasLoaded(this.OnIconLoaded));
        }
	}
    private void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = spriteName;
    }
}
