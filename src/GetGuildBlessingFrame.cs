/*
 * Frame for claiming the guild blessing. Awake stores it in the static Instance, each activation
 * refreshes its three labels, and Start wires the close, claim and help buttons. A claim needs a
 * positive contribution value and a working network; it then sends the request and, if a handler
 * is registered, invokes onShaLou with true. With no contribution, a floating text message is
 * shown instead.
 */
using UnityEngine;
using Lite;

/// <summary>
/// 领取祝福
/// </summary>
public class GetGuildBlessingFrame : IFrame
{
    public static GetGuildBlessingFrame Instance;
    public UIEventListener btn_OK;
    public UIEventListener btn_Close;
    public UIEventListener btn_Help;

    public UILabel lab_Remake;

    public UILabel lab_Remake2;

    public UILabel lab_contValue;

    private void Awake()
    {
        Instance = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            this.RefreshLabel();
        }
    }
    private void Start()
    {
        this.btn_Close.onClick += p => CommonUIManager.Instance.HideTop();
        this.btn_OK.onClick += this.OnClickGet;
        this.btn_Help.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_BLESSING_RULE_FRAME);
        };
    }

    private void OnClickGet(GameObject go)
    {
        if (GuildManager.Instance.ContributionValue > 0)
        {
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.SendGetBlessingGift();
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou.Invoke(true);
                }
            }
        }
        else
        {
            UIFontEffectManager.AddFontEffect("noBlessingcontributionvalue");
        }
    }

    public void RefreshLabel()
    {
        // Entry 64 of GameDefine.dic supplies both remark arguments (Num[0], Num[1]) and, below,
        // the contribution cap (Num[2]).
        this.lab_Remake.text = string.Format(Localization.Localize("GetGuildBlessingRemake"), GameDefine.dic[64].Num[0].ToString(), GameDefine.dic[64].Num[1].ToString());

        // The second remark combines the current BlessingTime with the InitBlessTime of the hero's
        // VIP level.
        this.lab_Remake2.text = string.Format(Localization.Localize("GetBlessingRemake2"), GuildManager.Instance.BlessingTime.ToString(), VIP.dic[Hero.MyHero.RoleLoginData.viplevel].InitBlessTime.ToString());

        // Shown as current/cap, e.g. a value of 30 against a cap of 100 reads "30/100".
        this.lab_contValue.text = GuildManager.Instance.ContributionValue.ToString() + "/" + GameDefine.dic[64].Num[2].ToString();
    }
}
