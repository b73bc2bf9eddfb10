/*
 * Base class for UI windows. Show and Hide switch the GameObject and bActive, return early when
 * the frame is already in the requested state, and then call OnActive. Activating reports the
 * frame's m_id through GlobalTools' OnUIActive hook and checks the sluice objects, which
 * FixedUpdate also checks on every fixed step. Subclasses override the empty virtual hooks.
 */
using UnityEngine;


public class IFrame : MonoBehaviour
{
    [HideInInspector]
    public bool bActive;

    //界面按钮
    public int frameMenuType;

    //是否为窗口界面
    public bool bkRequire;

    [System.NonSerialized]
    [HideInInspector]
    public ID_FRAME m_id;

    //绑定界面功能按钮的hotkey
    public UIBtnID[] m_BtnIds;

    public bool InforRequire = true;

    //是否为功能界面，系统界面只能开启一个
    public bool bNeedReturn = true;

    public GameObject[] sluice_objects;

    // Use this for initialization
    protected virtual void Start()
    {
        gameObject.SetActive(bActive);
    }

    public virtual void ShowEffect(Vector3 pos) { }

    public virtual void SetParam(int param) { }

    //回到基地时调用
    public virtual void OnEnterScene() { }
    
    //在预加载时调用
    public virtual void OnLoad() { }  

    // Update is called once per frame
    protected virtual void Update() { }

	//这块UI比较特殊，需要制定重绘
    public void Redraw()
    {
        // Makes each active UIPanel under the frame, nested ones included, rebuild its draw calls.
        UIPanel[] aPanel = this.GetComponentsInChildren<UIPanel>();
        foreach (UIPanel panel in aPanel)
        {
            panel.UpdateDrawcalls();
        }
    }

    protected virtual void OnActive(bool active)
    {
        if (active)
        {

            if (GlobalTools.Instance.OnUIActive != null)
            {
                GlobalTools.Instance.OnUIActive((int)m_id);
            }
            CheckSluiceGo();
        }
    }

    protected virtual void FixedUpdate()
    {
        CheckSluiceGo();
    }

    protected virtual void CheckSluiceGo()
    {
        if (sluice_objects == null)
            return;

        // Only a closed sluice changes anything: every listed object that is still active is
        // turned off. When the sluice is open, the objects are left as they are.
        bool preActive = LoginInfo.Instance.sluiceOpen;
        if (!preActive)
        {
            foreach (GameObject obj in sluice_objects)
            {
                if (null != obj && obj.activeSelf != preActive)
                {
                    obj.SetActive(LoginInfo.Instance.sluiceOpen);
                }
            }
        }
    }

    public virtual void Show()
    {
        if (bActive)
        {
            return;
        }
        gameObject.SetActive(true);
        bActive = true;

        OnActive(true);
    }

    public virtual void Hide()
    {
        if (!bActive)
        {
            return;
        }
        if (null != gameObject)
        {
            gameObject.SetActive(false);
        }
        bActive = false;

        // The base class does nothing on deactivation; subclasses may react to it.
        OnActive(false);
    }
}
