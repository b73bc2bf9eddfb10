/*
 * Drives the switch into a new scene. Start renames and sets up the camera, clears and hides the
 * UI, and keeps this object alive across scene loads. PrepareEnter starts a 3 second countdown
 * with touch blocked; at 1 second left Update forces the progress bar to full. At 0, Update calls
 * EnterScene once the main UI and hero are ready, or at once for scenes without UI. At -8, 11
 * seconds after PrepareEnter, Update gives up and returns to login.
 */
using UnityEngine;

/// <summary>
/// 场景SwitchScene转换控制器
/// </summary>
public class SwitchScenceController : MonoBehaviour
{
    public Camera mCamera;  //initialize by inspector
    public SceneLoadFrame m_Frame;
    /// <summary>
    /// Countdown in seconds. It is -1 until PrepareEnter sets it to 3.
    /// </summary>
    private float mBeginTime = -1;
    /// <summary>
    /// Set by PrepareEnter and cleared by EnterScene. It blocks repeated PrepareEnter calls and
    /// gates the countdown in Update.
    /// </summary>
    private bool mBeginMask;
    private float ts = 1;
    int fightpower = 0;
    private float time=0;

    public static SwitchScenceController instance;
	void Start () 
    {
        mCamera.gameObject.name = "Main Camera";
        mCamera.gameObject.AddComponent<SKCameraController>();
        if (null != CommonUIManager.Instance)
        {
            CommonUIManager.Instance.ClearFrame();
        }
        // Persists through the scene load until EnterScene or the timeout destroys it.
        DontDestroyOnLoad(gameObject);
        //清除当前信息框
        MessageBox.ClearAll();
        ReconnectWindow.Show(false);
        UIManager.Instance.Enable = false;
        if (null != CommonUIManager.Instance)
        {
            CommonUIManager.Instance.HideAll(true);
            CommonUIManager.Instance.HideTop();
            CommonUIManager.Instance.SwitchStatus = true;
        }
        UIStoryManager.HideAll();
        instance = this;
	}
    static bool m_FirstEnter = true;

    public void PrepareEnter()
    {
        if (!mBeginMask)
        {
            // The camera renders only layer 29 during the switch.
            mCamera.cullingMask = (1 << 29);
            // Clearing this re-allows the drop effects in DropFunction that are skipped while it
            // is set.
            GameSceneManager.s_LoadScene = false;
            UICamera mUICamera = gameObject.GetComponentInChildren<UICamera>();
            if (null != mUICamera)
            {
                // Removing the child UICamera and clearing CanTouch block input until EnterScene
                // or the timeout restores it.
                Destroy(mUICamera);
            }
            UICamera.CanTouch = false;
            mBeginMask = true;
            mBeginTime = 3f;

            if (IsUIEnable)
            {
                CommonUIManager.Instance.MainFrameEnable = true;
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (mBeginMask)
        {
            mBeginTime -= Time.deltaTime;
            // The slider is set to 1 on every frame from 1 second left onward.
            if (mBeginTime <= 1f)
            {
                HundredPerent();
            }
            // Polls every frame past 0 until the UI, hero data, hero object and dress are ready.
            if (mBeginTime <= 0f)
            {
                //等待场景预加载完成
                if (IsUIEnable)
                {
                    if (null != CommonUIManager.Instance && CommonUIManager.Instance.MainFrame != null &&
                        Hero.MyHero.myRoleData != null && Hero.MyHero.heroObj != null &&
                        Hero.MyHero.heroObj.GetComponent<PlayerDress>().IsReady)
                    {
                        EnterScene();
                    }
                }
                else
                {
                    EnterScene();
                }
            }
            // The timeout restores touch, removes this object and returns to login.
            if (mBeginTime < -8f) //超时处理
            {
                UICamera.CanTouch = true;
                Destroy(gameObject);
                Game.Instance.GoLogin();

                UIFontEffectManager.AddFontEffect("NetworkFialed", null, true);
                UTools.__LogInfo("SwitchScene Update: NetworkFialed=================");
            }
        }

    }

    void HundredPerent()
    {
        m_Frame.progress.sliderValue = 1f;
    }

    #region private method
    /// <summary>
    /// These next-scene names have no main UI, so entering them does not wait for the UI or the
    /// hero. Matching is exact and case-sensitive.
    /// </summary>
    private bool IsUIEnable
    {
        get
        {
            if ("AliScene" == GameSceneManager.sNextScene)
            {
                return false;
            }

            if ("dl_xr_b" == GameSceneManager.sNextScene)
            {
                return false;
            }
            if ("dl_dt_a" == GameSceneManager.sNextScene)
            {
                return false;
            }

            if ("LoginGUI" == GameSceneManager.sNextScene)
            {
                return false;
            }

            if ("Switch" == GameSceneManager.sNextScene)
            {
                return false;
            }
            if("Guder" == GameSceneManager.sNextScene)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Clearing mBeginMask stops the countdown, and the onEnterScene callback runs only when one is
    /// set.
    /// </summary>
    private void EnterScene()
    {
        UICamera.CanTouch = true;
        if (m_FirstEnter && "zhucheng" == GameSceneManager.sNextScene)
        {
        }
        mBeginMask = false;
        if (null != GameSceneManager.onEnterScene)
        {
            GameSceneManager.onEnterScene();
        }
        Destroy(gameObject);
    }
    #endregion
}
