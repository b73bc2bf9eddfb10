/*
 * One equipped wing feather position, indexed by m_Index into the hero's equipped feathers. Update
 * polls every frame and switches among three looks: locked (d_sp background), open but empty (n_Sp
 * background and tip label), and filled (item icon, effect and e_hl highlight). It writes each
 * property only when the value differs. A click shows an unequip menu, or the open description for
 * a locked slot; a double click unequips directly.
 */
using UnityEngine;

public class UIWingFeatherSlot : MonoBehaviour   {

    public UISprite sp;
    public GameObject go_Effect;
    public string n_Sp;
    public string d_sp;
    public UISprite sp_HL;
    public string e_hl;
    public string n_hl;
    public int m_Index;
    public UISprite icon;
    public UILabel lb_Tip;

	// Use this for initialization
	void Start () {
        // Starts on the locked sprite until the first Update picks the real state.
        sp.spriteName = d_sp;
        sp.MakePixelPerfect();
	}

    void OnDoubleClick()
    {
        InvGameItem item = Hero.MyHero.myRoleData.EquippedFeathers[m_Index];
        if (item != null)
        {
            // Same call as the UnEquip menu action.
            WingManager.MyWingManager.Replace(item,true);
        }
    }

    void OnClick()
    {
        InvGameItem item = Hero.MyHero.myRoleData.EquippedFeathers[m_Index];
        if (item != null)
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, true, true, item, new Callback[] { OnUnEquip }, new string[] { "UnEquip" });
        }
        else if(!WingManager.MyWingManager.IsSlotOpen(m_Index))
        {
            // An empty slot that is already open matches neither branch, so a click there does
            // nothing.
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, WingManager.MyWingManager.SlotOpenDesc(m_Index),false);
        }
    }

    private void OnUnEquip()
    {
        InvGameItem item = Hero.MyHero.myRoleData.EquippedFeathers[m_Index];
        if (item != null)
        {
            WingManager.MyWingManager.Replace(item, true);
        }
    }

    private void OnAtlasLoaded(UIAtlas at, string spName)
    {
        // Only the atlas is set here; the sprite name is assigned before the lookup, so the icon
        // shows once its atlas arrives.
        icon.atlas = at;
    }

	// Update is called once per frame
	public void Update () {
        if (WingManager.MyWingManager.IsSlotOpen(m_Index))
        {
            InvGameItem item = Hero.MyHero.myRoleData.EquippedFeathers[m_Index];
            if (item == null)
            {
                if (!lb_Tip.enabled) { lb_Tip.enabled = true; }
                if (icon.enabled) { icon.enabled = false; }
                if (!sp.enabled) { sp.enabled = true; }
                if (sp.spriteName != n_Sp)
                {
                    sp.spriteName = n_Sp;
                    // MakePixelPerfect resizes the sprite to its native size whenever the
                    // background sprite changes.
                    sp.MakePixelPerfect();
                }
                if (go_Effect.activeSelf)
                {
                    go_Effect.SetActive(false);
                }
                if (sp_HL.spriteName != n_hl)
                {
                    sp_HL.spriteName = n_hl;
                }
            }
            else
            {
                if (lb_Tip.enabled) { lb_Tip.enabled = false; }
                if (!go_Effect.activeSelf)
                {
                    go_Effect.SetActive(true);
                }
                if (sp_HL.spriteName != e_hl)
                {
                    sp_HL.spriteName = e_hl;
                }
                if (sp.enabled) { sp.enabled = false; }
                string spName = item.baseItem.iconName;
                if (!icon.enabled) { icon.enabled = true; }
                // The atlas lookup runs only when the icon name changes, so it is not repeated
                // every frame.
                if (spName != icon.spriteName)
                {
                    icon.spriteName = spName;
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(spName, OnAtlasLoaded);
                }
            }
        }
        else
        {
            if (go_Effect.activeSelf)
            {
                go_Effect.SetActive(false);
            }
            if (sp_HL.spriteName != n_hl)
            {
                sp_HL.spriteName = n_hl;
            }
            if (!sp.enabled) { sp.enabled = true; }
            if (icon.enabled) { icon.enabled = false; }
            if (sp.spriteName != d_sp)
            {
                sp.spriteName = d_sp;
                sp.MakePixelPerfect();
            }
        }
	}
}
