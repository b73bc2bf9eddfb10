/*
 * Lets the player enter a new role name using an item. The static m_item must be set before OK is
 * pressed, because its UID is sent with the name. On success the request goes out, the top UI
 * closes and onShaLou is called if it is set. An empty name only shows a tip.
 */
using UnityEngine;

public class UIUpRoleNickNameFrame : IFrame
{

    public UIEventListener btn_close;
    public UIEventListener btn_ok;
    public UIEventListener btn_cancel;
    public UIInput m_UIInput;
    public static InvGameItem m_item = null;

    #region 生命周期
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Each opening starts with an empty input.
            m_UIInput.text = string.Empty;
        }
    }

    // Use this for initialization
    void Start()
    {
        btn_close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };

        btn_cancel.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
        btn_ok.onClick += delegate(GameObject go)
        {
            string newRoleName = m_UIInput.text.ToString();
            // Only the exact empty string is rejected; whitespace-only names are sent.
            if (newRoleName != string.Empty)
            {
                // Without a network connection nothing happens and the frame stays open.
                if (Game.Instance.NetWorkOk())
                {
                    NetLogic.Instance.Change_Rolename(m_item.ItemUID, newRoleName);
                    CommonUIManager.Instance.HideTop();
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(true);
                    }
                }
            }
            else
            {
                UIFontEffectManager.AddFontEffect("RoleNickNameIsNull", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            }
            
        };
        
    }

    #endregion

}
