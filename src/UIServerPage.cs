using UnityEngine;

/// <summary>
/// Page tab of the login screen's server list; a click shows that page's servers.
/// </summary>
public class UIServerPage : MonoBehaviour
{
    public UILabel lb_Page;
    public GameObject go_Select;

    public LoginFrame lf;

    int m_Page;

    public int Page
    {
        get { return m_Page; }
        set
        {
            m_Page = value;
            lb_Page.text = value.ToString();
        }
    }

    public bool Select
    {
        set { go_Select.SetActive(value); }
    }

    void OnClick()
    {
        if (null != lf)
        {
            lf.ShowPage(m_Page);
        }
    }
}
