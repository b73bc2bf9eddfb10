/*
 * Drives one row of a guild castle list in one of two modes chosen by isdefendtype. In defend mode
 * it shows a guild member with a check mark for castle duty, and greys members who guard a castle
 * other than GuildPKManager's current CastleID. Tapping the check sends a defend-state request,
 * and the local mark flips only when the manager calls SetCheckedState back. In challenge mode it
 * shows an opposing guardian with a status icon. Tapping the row either shows a message or
 * requests the castle opening, then challenges the guardian once war time is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Lite.Guild;
using Lite;
public class DefendChallengeItem : MonoBehaviour {
    public UILabel lb_membername;
    public UILabel lb_des;
    public UISprite sp_icon;
    /// <summary>
    /// Chooses whether ResetItem reads memberinfo (true) or PkPlayerInfo (false). ResetItem changes
    /// nothing when the chosen one is null.
    /// </summary>
    public bool isdefendtype=true;
    public GameObject checkcontainer;
    public GameObject lifestatecontainer;
    public UIEventListener btn_check;
    public GuildMemberInfo memberinfo;
    public PKPlayerInfo PkPlayerInfo;
    /// <summary>
    /// Mirrors whether memberinfo.MineID is set. SetCheckedState toggles it instead of reading a
    /// server value, so it must agree with MineID before each toggle.
    /// </summary>
    bool ischecked;
    public UISprite sp_checked;
    public UIEventListener btn_item;
    public UISprite sp_state;

    /// <summary>
    /// Call after assigning memberinfo or PkPlayerInfo. It refreshes icon, name, level line and the
    /// check or life-state container for the current mode.
    /// </summary>
    public void ResetItem()
    {
        if (isdefendtype)
        {
            if (memberinfo != null)
            {
                SetIcon(memberinfo.RoleType,memberinfo.Sex);
                lb_membername.text = memberinfo.m_roleName;
                lb_des.text = string.Format("Lv.{0}  {1}{2}", memberinfo.m_roleLevel, Localization.Localize("FightPower"), memberinfo.BattlePower);
                checkcontainer.SetActive(true);
                lifestatecontainer.SetActive(false);
                NGUITools.GrayGameObject(gameObject, false);
                // MineID -1 means no castle. A member on castle 3 while CastleID is 5 gets the
                // check mark and a grey row. ischecked is true in both assigned cases.
                if (memberinfo.MineID != -1)
                {
                    sp_checked.gameObject.SetActive(true);
                    if (memberinfo.MineID == GuildPKManager.MyManager.CastleID)
                    {
                        NGUITools.GrayGameObject(gameObject, false);
                        ischecked = true;
                    }
                    else
                    {
                        NGUITools.GrayGameObject(gameObject, true);
                        ischecked = true;
                    }
                }
                else
                {
                    sp_checked.gameObject.SetActive(false);
                    ischecked = false;
                }
            }
        }
        else
        {
            if (PkPlayerInfo!= null)
            {
                NGUITools.GrayGameObject(gameObject, false);
                SetIcon(PkPlayerInfo.m_nPlayerType, PkPlayerInfo.m_nSex);
                lb_membername.text = PkPlayerInfo.m_PlayerName;
                // The description reads Lv.level, then the localized FPCol label, then fight
                // power.
                lb_des.text = string.Format("Lv.{0}  {1}{2}", PkPlayerInfo.m_nPlayerLevel, Localization.Localize("FPCol"), PkPlayerInfo.m_nFightPower);
                checkcontainer.SetActive(false);
                lifestatecontainer.SetActive(true);
                SetStateIcon();
            }
            
        }
    }

    /// <summary>
    /// Handlers are assigned with =, so they replace any listener set earlier on these buttons.
    /// </summary>
    void Start () {
        btn_check.onClick = OnStateChanged;
        btn_item.onClick = OnFightPlayer;
	}

    void OnFightPlayer(GameObject go)
    {
        // Row taps do nothing in defend mode.
        if (!isdefendtype)
        {
            SetPKplayerIcon();
        }
    }
    void SetPKplayerIcon()
    {
        switch (PkPlayerInfo.status)
        {
            case GuardType.Defeated:
                UIFontEffectManager.AddFontEffect("InCastleDie", null, true, 3, 0.2f, proportionY: 0.3f);
                break;

            case GuardType.InBattle:
                 UIFontEffectManager.AddFontEffect("InCastleBattle", null, true, 3, 0.2f, proportionY: 0.3f);
                break;

            // Only a Normal guardian can be attacked. The castle-open request is sent and
            // FightOpponent is stored as the manager's callback. Defeated and InBattle only show a
            // message.
            case GuardType.Normal:
                GuildPKManager.MyManager.ApplyOpenGuildCastle();
                 GuildPKManager.MyManager.OnFightOpponentHandler = FightOpponent;
                break;
        }
    }
    void FightOpponent()
    {
        if (GuildPKManager.MyManager.ReachWarTime == true)
        {
            // Records the guardian's position in the manager's m_GuardianInfo before the challenge
            // request. IndexOf gives -1 if this PkPlayerInfo instance is not in that list.
            GuildPKManager.MyManager.pkplayerinfex = GuildPKManager.MyManager.m_GuardianInfo.IndexOf(PkPlayerInfo);
            ArenaManager.MyArenaManager.ApplyChallengeGuardian(GuildPKManager.MyManager.CastleID, PkPlayerInfo.m_nPlayerID);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("CantFightCastle", null, true, 3, 0.2f, proportionY: 0.3f);
        }
    }
    void OnEnterBoss(params object[] args)
    {
        WorldBossManager.MyWorldBossManager.ApplyEnterGuildGuardRoom();
    }
	void OnStateChanged(GameObject go)
    {
        // 如果是队员
        if (memberinfo.MineID !=-1  )
        {
            // A member already on the current castle is sent with flag 1. A member of a different
            // castle cannot be changed from this row.
            if(memberinfo.MineID == GuildPKManager.MyManager.CastleID)
            {
                GuildPKManager.MyManager.DefenderStateChangedHandler = SetCheckedState;
                GuildPKManager.MyManager.ApplySetDefendState(memberinfo.m_roleID,1);
            }
            else
            {
                UIFontEffectManager.AddFontEffect("CantOperateCastle", null, true, 3, 0.2f, proportionY: 0.3f);
            }
        }
        else
        {
            // An unassigned member can be added only while fewer than 10 entries of
            // m_Guildmemberinfors have MineID equal to CastleID. At 10 the limit message shows and
            // no request is sent.
            List<GuildMemberInfo> listdefender = GuildPKManager.MyManager.m_Guildmemberinfors.Where(info => info.MineID == GuildPKManager.MyManager.CastleID).ToList();
            if (listdefender.Count >= 10)
            {
                UIFontEffectManager.AddFontEffect("OutofDefendLimit", null, true, 3, 0.2f, proportionY: 0.3f);
            }
            else
            {
                GuildPKManager.MyManager.DefenderStateChangedHandler = SetCheckedState;
                GuildPKManager.MyManager.ApplySetDefendState(memberinfo.m_roleID, 0);
            }

        }
        
    }
    /// <summary>
    /// Runs as DefenderStateChangedHandler after a defend-state request. Flipping to true sets
    /// MineID to CastleID, flipping to false resets it to -1, and the check sprite follows.
    /// </summary>
    void SetCheckedState()
    {
        ischecked = !ischecked;
        if (ischecked)
        {
            memberinfo.MineID = GuildPKManager.MyManager.CastleID;
        }
        else
        {
            memberinfo.MineID = -1;
        }
        sp_checked.gameObject.SetActive(ischecked);
    }
    /// <summary>
    /// Type 2 with sex 1 gives ranger_girl. An unknown type such as 7 falls back to warrior, and
    /// any non-zero sex counts as girl. The atlas lookup is skipped when sp_icon already shows that
    /// sprite.
    /// </summary>
    void SetIcon(int Type, int Sex)
    {
        string spindex = string.Empty;
        switch (Type)
        {
            case 1:
                spindex = "warrior";
                break;
            case 2:
                spindex = "ranger";
                break;
            case 3:
                spindex = "mage";
                break;
            default:
                spindex = "warrior";
                break;
        }
        if (Sex == 0)
        {
            spindex += "_boy";
        }
        else
        {
            spindex += "_girl";
        }
        if (sp_icon.spriteName != spindex)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(spindex, OnRoleIconLoased);
        }
    }
    /// <summary>
    /// Callback of FindAtlasBySpriteName: it sets the atlas first, then the sprite name inside it.
    /// </summary>
    void OnRoleIconLoased(UIAtlas atlas, string spName)
    {
        sp_icon.atlas = atlas;
        sp_icon.spriteName = spName;
    }
    
    /// <summary>
    /// Defeated and InBattle set sp_state by name in its current atlas and show the container.
    /// Normal hides it. Any other status leaves the container as ResetItem set it, which is active.
    /// </summary>
    void SetStateIcon()
    {
        string spName = string.Empty;
        switch (PkPlayerInfo.status)
        {
            case GuardType.Defeated:
                spName = "yisiwang" ;
                lifestatecontainer.SetActive(true);
                sp_state.spriteName = spName;
                break;

            case GuardType.InBattle:
                spName = "zhandouzhong";
                lifestatecontainer.SetActive(true);
                sp_state.spriteName = spName;
                break;
            case GuardType.Normal:
                lifestatecontainer.SetActive(false);
                break;
        }
    }


    void OnStateIconLoased(UIAtlas atlas, string spName)
    {
        sp_state.atlas = atlas;
        sp_state.spriteName = spName;
    }
}
