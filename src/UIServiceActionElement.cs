using UnityEngine;

/// <summary>
/// A gift line of the service action frame: the gift's icon and description for the activity
/// and gift index it is given; its button asks for the gift.
/// </summary>
public class UIServiceActionElement : MonoBehaviour
{
    public UISprite spr_Icon;
    public UILabel lb_Des;
    public UIEventListener btn_Get;
    public UILocalize loc_btn;

    [System.NonSerialized]
    public SingleActivity m_Activty;

    int m_nIndex;

    void Awake()
    {
        btn_Get.onClick += delegate(GameObject go)
        {
            if (null != m_Activty)
            {
                m_Activty.ApplyGetGift(m_nIndex);
            }
        };
    }

    public void Set(SingleActivity activity, int index)
    {
        m_Activty = activity;
        m_nIndex = index;
        lb_Des.text = Localization.Localize(activity.GetGiftDesc(index));
        loc_btn.Key = activity.m_GetGift[index] == GiftStatus.Gift_Got ? "Obtained" : "Obtain";
        string sprName = activity.GetGiftIcon(index);
        if (spr_Icon.spriteName != sprName)
        {
            spr_Icon.spriteName = sprName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(sprName, OnIconLoaded);
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        spr_Icon.atlas = atlas;
        spr_Icon.spriteName = spriteName;
    }
}
