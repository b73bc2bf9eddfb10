/*
 * Row for one player in a social list. SetPlayer stores the role ID, name and channel, fills the
 * labels and icon, and fades offline players. A click then opens UISocialTop with a set of
 * operation flags chosen by channel.
 */
using UnityEngine;

public class UIPlayerInfor : MonoBehaviour 
{
    public UISprite icon;
    public UILabel up;
    public UILabel down;

    private string m_Name;
    private ChatChannel m_channel;
    private long m_RoleID;
   
    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    public void SetPlayer(long roleID, string iconName, string name, int lv, ChatChannel c, int roleType = 1, bool bOnLine = true)
    {
        m_RoleID = roleID;
        m_channel = c;
        m_Name = name;
        up.text = name;
        // roleType is 1-based: roleType 1 reads proessions[0].
        down.text = Localization.instance.Get(ProfessionDefine.proessions[roleType - 1]) + "  lv." + lv.ToString();

        if (icon.spriteName != iconName)
        {
            // The atlas loads asynchronously, and OnIconLoaded sets both atlas and sprite name; if
            // the name already matches, nothing is loaded.
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
        }

        UIWidget[] widget = base.gameObject.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget tmp in widget)
        {
            Color temp = tmp.color;
            // Applies to every child widget, including the icon and labels: alpha 1 when online,
            // 0.15 when offline.
            temp.a = bOnLine ? 1.0f : 0.15f;
            tmp.color = temp;
        }
    }

    void OnClick()
    {       
        bool[] operate = null;
        switch (m_channel)
        {
            case ChatChannel.FRIENDS:
                operate = new bool[] { false, true, true, true, true };
                UISocialTop.Show(m_RoleID, m_channel, m_Name, operate);
                break;
            case ChatChannel.BLACKLIST:
                operate = new bool[] { true, false, false, true, true };
                UISocialTop.Show(m_RoleID, m_channel, m_Name, operate);
                break;
            case ChatChannel.STRANGER:
                operate = new bool[] { true, false, true, true, true };
                UISocialTop.Show(m_RoleID, m_channel, m_Name, operate);   
                break;
            // Player list entries and any other channel open no menu.
            case ChatChannel.PLAYERLIST:
                break;
            default:
                break;
        }
    }


}
