using UnityEngine;

/// <summary>
/// One server in the login screen's server list; a click chooses it and returns to the login
/// panel with its name shown.
/// </summary>
public class UIServer : MonoBehaviour
{
    /// <summary>
    /// Key of the chosen server in ServerConfig.dic.
    /// </summary>
    public static string ChooseServer;

    public UILocalize loc_Name;

    string m_Server;

    public string server
    {
        get { return m_Server; }
        set
        {
            m_Server = value;
            loc_Name.Key = value;
        }
    }

    void OnClick()
    {
        if (string.IsNullOrEmpty(m_Server))
        {
            return;
        }
        ChooseServer = m_Server;
        LoginFrame lf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_LOGIN_FRAME) as LoginFrame;
        if (null != lf)
        {
            lf.SetUser(Game.Instance.Account, m_Server);
            lf.serverRoot.SetActive(false);
            lf.loginRoot.SetActive(true);
        }
    }
}
