/*
 * List entry for one guild-war castle. ResetItem draws the assigned GuildCastle as open, with its
 * owner guild and localized name, or as closed, and then loads its icon asynchronously. Clicking
 * the entry records the castle ID in GuildPKManager and passes the castle to whatever handler the
 * parent frame stored in OnResetGuildWarFrameBottom.
 */
using UnityEngine;

public class GuildCastleItem : MonoBehaviour
{

    public delegate void ResetGuildWarFrameBottomHandle(GuildCastle guildCastle);


    public UILabel lb_minename;
    public UILabel lb_guildname;
    public UILabel lb_award;
    public UIEventListener btn;

    public UISprite sp_award;
    public UISprite sp_castleicon;

    public GuildCastle GuildCastle;
    public GameObject lb_closed;
    public GameObject opengroup;

    public ResetGuildWarFrameBottomHandle OnResetGuildWarFrameBottom;

    void Start()
    {
        // Assignment replaces any listener already on the button rather than adding one.
        btn.onClick = OnOpenMine;
    }

    public void ResetItem()
    {
        // A null castle leaves the entry exactly as it was.
        if (GuildCastle != null)
        {
            if (GuildCastle.m_bIsOpen)
            {
                opengroup.SetActive(true);
                lb_closed.SetActive(false);
                NGUITools.GrayGameObject(gameObject, false);

                // A guild ID of -1 marks an unowned castle, shown with the 'NoOwnerCastle' text.
                lb_guildname.text = GuildCastle.m_nGuildID != -1 ? GuildCastle.m_GuildName : Localization.Localize("NoOwnerCastle");
                lb_minename.text = Localization.Localize(GuildCastle.m_CastleName);                
            }
            else 
            {
                opengroup.SetActive(false);
                lb_closed.SetActive(true);
            }


            string spName = GuildCastle.m_CastleIcon;
            // The atlas lookup runs only when the shown sprite differs; OnCastleIconLoased then
            // sets both atlas and sprite.
            if (sp_castleicon.spriteName != spName)
            {
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(spName, OnCastleIconLoased);
            }
        }
    }

    private void OnOpenMine(GameObject go)
    {
        // Without a handler the click does nothing, and GuildPKManager's CastleID stays unchanged.
        if (OnResetGuildWarFrameBottom != null)
        {
            GuildPKManager.MyManager.CastleID = GuildCastle.m_nID;
            OnResetGuildWarFrameBottom.Invoke(GuildCastle);
        }
    }

    private void OnRewardIconLoased(UIAtlas atlas, string spName)
    {
        this.sp_award.atlas = atlas;
        this.sp_award.spriteName = spName;
    }

    private void OnCastleIconLoased(UIAtlas atlas, string spName)
    {
        this.sp_castleicon.atlas = atlas;
        this.sp_castleicon.spriteName = spName;
    }
}
