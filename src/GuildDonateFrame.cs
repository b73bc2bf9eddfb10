/*
 * Guild donation window. RefreshLabelValue shows how many donations the player's VIP level allows
 * and how many are used. It also previews the cost of the next donation and the guild money and
 * contribution it would give, all taken from SceneDefine coefficients. The donate button shows a
 * busy indicator and sends a donation request while donations remain. The window refreshes once in
 * Start and on every activation.
 */
using UnityEngine;

public class GuildDonateFrame : IFrame
{

    /// <summary>
    /// Set in Awake; holds the most recently awakened window.
    /// </summary>
    public static GuildDonateFrame Instance;

    public UIEventListener btn_Close;
    public UIEventListener btn_Donate;
    public UILabel lab_Contribution;
    public UILabel lab_MyContribution;
    public UILabel lab_GuildMoney;
    public UILabel lab_TxtNum;
    public UILabel lab_GemNum;

    public UISprite spr_btn_BK;
    public UISprite spr_Icon;

    void Awake()
    {
        Instance = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            RefreshLabelValue();
        }
    }

    // Use this for initialization
    void Start()
    {
        btn_Close.onClick += (GameObject go) =>
        {
            CommonUIManager.Instance.HideTop();
        };

        btn_Donate.onClick+=OnClickBtnDonate;

        RefreshLabelValue();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void RefreshLabelValue()
    {
        // At the VIP donation cap, the button background alpha is set to about 0.149.
        if (VIP.dic[Hero.MyHero.RoleLoginData.viplevel].DonationCount == Hero.MyHero.RoleLoginData.guildDonateTime)
        {
            Color color = this.spr_btn_BK.color;
            color.a = 0.14901961f;
            this.spr_btn_BK.color = color;
        }
        lab_TxtNum.text = string.Format(Localization.Localize("GuildDonateCount"), Hero.MyHero.RoleLoginData.guildDonateTime.ToString(), VIP.dic[Hero.MyHero.RoleLoginData.viplevel].DonationCount.ToString());
        int donateCount = Hero.MyHero.RoleLoginData.guildDonateTime;
        // The first donation is shown as gold and later ones as diamonds.
        if (Hero.MyHero.RoleLoginData.guildDonateTime == 0)
        {
            spr_Icon.spriteName = "Gold";
        }
        else
        {
            spr_Icon.spriteName = "Diamond";
        }

        // donateCount now numbers the next donation; coefficientID is that number divided by 10
        // rounded up and capped at 5, so donation 11 gives 2 and donation 21 gives 3.
        donateCount++;
        int coefficientID = (donateCount + 9) / 10;
        if (coefficientID > 5)
        {
            coefficientID = 5;
        }
        int gem = 0;
        // Within the first ten, the first costs coefficient 0 and later ones cost coefficient 1
        // plus twice the donations done, so the 4th costs coefficient 1 + 6; from the 11th on,
        // indices 3 to 6 are used.
        if (donateCount <= 10)
        {
            if (Hero.MyHero.RoleLoginData.guildDonateTime == 0)
            {
                gem = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildDonationGem, 0);
            }
            else
            { 
                gem=(int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildDonationGem, 1)+Hero.MyHero.RoleLoginData.guildDonateTime*2;
            }
        }
        else
        {
            gem = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildDonationGem, coefficientID + 1);
        }
        lab_GemNum.text = gem.ToString();

        int guildMoney = 0;
        int Contribution = 0;
        // The first donation uses coefficients 0 and 1 directly; later ones scale coefficients 3
        // and 4 by (next + 9), so the 2nd donation multiplies by 11.
        if (Hero.MyHero.RoleLoginData.guildDonateTime == 0)
        {
            guildMoney = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildDonationShareRatio, 0);
            Contribution = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildDonationShareRatio, 1);
        }
        else
        {
            guildMoney = (int)(SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildDonationShareRatio, 3) * (donateCount+9));
            Contribution = (int)(SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_GuildDonationShareRatio, 4) * (donateCount+9));
        }
        lab_GuildMoney.text = guildMoney.ToString();
        lab_Contribution.text = Contribution.ToString();


        // The player's own total comes from GuildManager, looked up by role ID.
        lab_MyContribution.text = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId).ToString();
    }

    void OnClickBtnDonate(GameObject go)
    {
        // Requests go out only below the VIP cap and when NetWorkOk passes; a failed network check
        // does nothing here.
        if (VIP.dic[Hero.MyHero.RoleLoginData.viplevel].DonationCount > Hero.MyHero.RoleLoginData.guildDonateTime)
        {
            if (Game.Instance.NetWorkOk())
            {
                // The optional onShaLou callback receives true before the request is sent.
                if(GlobalTools.Instance.onShaLou!=null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }
                NetLogic.Instance.SendGuildDonate(0);
            }
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NotDonateCount", null, true, 3.0f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);  
        }

    }

}
