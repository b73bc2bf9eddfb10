/*
 * Shows one party member's level, name, health bar and icon, looking the player up by a fixed
 * index every frame. When no player sits at that index, or the local hero is in a city, every
 * cached child widget and 2D collider is switched off, so the entry is both hidden and
 * unclickable. Clicking a shown entry asks the network layer for that player's details.
 */
using UnityEngine;

public class MemberInforScripte : MonoBehaviour {
    public UILabel levelLabel, nameLabel;
    public UISlider2 hpSlider;
    public UISprite icon;
    public int index;
    private UIWidget[] ws;
    private BoxCollider2D[] boxs;
    private bool m_enbaleShow = true;
    /// <summary>
    /// Setter only. It toggles the widgets and colliders only when the value actually changes, so
    /// the per-frame calls from Update do no extra work. It relies on Start having already filled
    /// ws and boxs.
    /// </summary>
    private bool EnbaleShow
    {
        set
        {
            if (value != m_enbaleShow)
            {
                m_enbaleShow = value;
                foreach (UIWidget w in ws)
                {
                    w.enabled = m_enbaleShow;
                }

                foreach (BoxCollider2D bc in boxs)
                {
                    bc.enabled = m_enbaleShow;
                }
            }
        }
    }

    void OnClick()
    {
        Player p = MultiplayManager.Instance.GetPlayerByIndex(index);
        NetLogic.Instance.AskOtherPeopleInfo(p.PlayerName);
    }

    // Use this for initialization
    void Start () {
        ws = gameObject.GetComponentsInChildren<UIWidget>();
        boxs = gameObject.GetComponentsInChildren<BoxCollider2D>();

    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }
    
    // Update is called once per frame
    void Update () {
        var pl = MultiplayManager.Instance.GetPlayerByIndex(index);
        if (null == pl || Hero.MyHero.InCity)
        {
            EnbaleShow = false;
            return;

        }
        EnbaleShow = true;
        levelLabel.text = "LV." + pl.myRoleData.Level.ToString();
        nameLabel.text = pl.PlayerName;
        hpSlider.Set(pl.myRoleData.HP, pl.MaxHP);
        // The sprite name is assigned at once, so the next frame finds a match and does not
        // request the atlas again. OnIconLoaded later supplies the atlas.
        if (icon.spriteName != pl.myRoleData.IconName)
        {
             icon.spriteName = pl.myRoleData.IconName;
             GameConfig.Instance.IconSet.FindAtlasBySpriteName(pl.myRoleData.IconName, OnIconLoaded);
        }
    }
}
