/*
 * One friend row in the instance-creation frame. SetFirend either fills the info view with name,
 * level and icon or switches to a clickable placeholder. Clicking the row while the placeholder
 * shows calls the frame's ShowNear. The invite button sends the stored name and level, at most
 * once per five seconds.
 */
using UnityEngine;

public class UICreateFubenFriens : MonoBehaviour
{
    public UILabel lb_Name;    
    public UILabel lv;
    public UIEventListener btn_invite;
    public GameObject infor_go;
    public GameObject click_go;
    public UISprite icon;

    private int m_level = 0;
    /// <summary>
    /// Time of the last sent invite, or -1 before any.
    /// </summary>
    private float time = -1.0f;

    void Start()
    {
        if (null != btn_invite)
        {
            btn_invite.onClick += OnInvite;
        }
    }

    void OnInvite(GameObject go)
    {
        // Passes when nothing was sent yet or over 5 s have passed; e.g. last invite at 10.0 and a
        // click at 14.0 gives 4, so the fail effect is raised instead.
        if ((time > 0.0f && Time.time - time > 5) || time < 0)
        {
            time = Time.time;
            CopyManager.MyCopyManager.InvitePlayer(lb_Name.text, m_level);
        }
        else
        {
            object[] args = new object[] { "InviteFailCosTime", null, true };
            Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, args);
        }
    }

    void OnClick()
    {
        if (click_go.activeSelf)
        {
            CreateFubenFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_CREATE_FUBEN_FRAME) as CreateFubenFrame;
            frame.ShowNear();
        }
    }

    private void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }

    public void SetFirend(string name, int level, bool bInfor, string szIcon)
    {
        if (bInfor)
        {
            if (!infor_go.activeSelf)
            {
                infor_go.SetActive(true);
            }
            if (click_go.activeSelf)
            {
                click_go.SetActive(false);
            }  

            lb_Name.text = name;
            lv.text = "lv" + level;
            m_level = level;

            // The atlas is looked up only when the sprite name changes; OnIconLoaded then applies
            // atlas and sprite.
            if (icon.spriteName != szIcon)
            {
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIcon, OnIconLoaded);
            }

        }

        else
        {
            if (infor_go.activeSelf)
            {
                infor_go.SetActive(false);
            }
            if (!click_go.activeSelf)
            {
                click_go.SetActive(true);
            }
        }        
    }
}
