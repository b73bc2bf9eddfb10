/*
 * One entry of a SaoDang result list. It shows either an in-progress state through IsFighting or a
 * finished result through SetContent. Both set the title from a count, and each hides the other's
 * objects, so whichever runs last decides what is visible.
 */
using UnityEngine;

public class UIFubenSaodangDetial : MonoBehaviour {
    public UILocalize title;
    public UILocalize loc_Exp;
    public UILocalize loc_Gold;

    public UILabel lb_Dised;
    public UILabel lb_Saled;
    public UILabel lb_Obtain;

    public UITableCol t;
    public GameObject disRoot;
    public GameObject saleRoot;
    public GameObject obtianRoot;

    public UILocalize loc_sprite;
    public UILocalize loc_Gem;
    public GameObject go_Fighting;
    public GameObject go_Base;
    public int IsFighting
    {
        // The value given here is only the count shown in the title; every result section is
        // hidden while this state is shown.
        set
        {
            go_Fighting.SetActive(true);
            disRoot.SetActive(false);
            saleRoot.SetActive(false);
            obtianRoot.SetActive(false);
            go_Base.SetActive(false);
            title.RepacleText = new string[1];
            title.RepacleText[0] = value.ToString();
            title.Key = "SaoDangCountTitle";
        }
    }
    public void SetContent(int num, int exp, int gold, string dis, string saled, string obtain,int sp=0,int gem=0)
    {
        go_Fighting.SetActive(false);
        disRoot.SetActive(true);
        saleRoot.SetActive(true);
        obtianRoot.SetActive(true);
        go_Base.SetActive(true);
        // Every localized value here gets its replacement array before its key is assigned.
        title.RepacleText = new string[1];
        title.RepacleText[0] = num.ToString();
        title.Key = "SaoDangCountTitle";
        loc_Exp.RepacleText = new string[] { exp.ToString() };
        loc_Exp.Key = "ExpAdd";
        loc_Gold.RepacleText = new string[] { gold.ToString() };
        loc_Gold.Key = "GoldAdd";
        loc_Gem.RepacleText = new string[] { gem.ToString() };
        loc_sprite.RepacleText = new string[] { sp.ToString()};
        loc_Gem.Key = "GemNum";
        loc_sprite.Key = "SpriteNum";

        UTools.__LogInfo(num.ToString());
        UTools.__LogInfo(obtain);
        // The dis, saled and obtain sections are each hidden when their text is null or empty,
        // which overrides the activation above.
        if (string.IsNullOrEmpty(dis))
        {
            disRoot.SetActive(false);
        }
        else
        {
            disRoot.SetActive(true);
            lb_Dised.text = dis;
        }
        if (string.IsNullOrEmpty(saled))
        {
            saleRoot.SetActive(false);
        }
        else
        {
            saleRoot.SetActive(true);
            lb_Saled.text = saled;
        }
        if (string.IsNullOrEmpty(obtain))
        {
            obtianRoot.SetActive(false);
        }
        else
        {
            obtianRoot.SetActive(true);
            lb_Obtain.text = obtain;
        }
        UTools.__LogInfo("===");
        UTools.__LogInfo(lb_Obtain.text);
        // Reposition runs last so that the table lays out again after the sections have been shown
        // or hidden.
        t.Reposition();
    }
}
