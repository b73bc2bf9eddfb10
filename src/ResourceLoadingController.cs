using UnityEngine;

/// <summary>
/// In the LoginGUI scene: starts ResourceLoadingManager's boot, runs it every frame and draws its
/// new-version window. The texts and the login page time-out (minutes) are set here.
/// </summary>
public class ResourceLoadingController : MonoBehaviour
{
    public string m_NetFailTip = "Network failed";
    public string m_NewVersionTip = "A new version is available";
    public string m_ButtonTip = "OK";
    public int m_TimeOut = 30;
    public Texture m_Texture;
    public Texture m_Texturefg;
    public Texture m_buttonbg;
    public Font m_customFont;

    void Start()
    {
        ResourceLoadingManager.s_NetFailTip = m_NetFailTip;
        ResourceLoadingManager.s_NewVersionTip = m_NewVersionTip;
        ResourceLoadingManager.s_buttonTip = m_ButtonTip;
        ResourceLoadingManager.nTimeOut = m_TimeOut;
        ResourceLoadingManager.m_Texture = m_Texture;
        ResourceLoadingManager.m_Texturefg = m_Texturefg;
        ResourceLoadingManager.m_buttonbg = m_buttonbg;
        ResourceLoadingManager.m_customFont = m_customFont;
        ResourceLoadingManager.Init();
    }

    void Update()
    {
        ResourceLoadingManager.Update();
    }

    void OnGUI()
    {
        ResourceLoadingManager.OnExceptionGUI();
    }
}
