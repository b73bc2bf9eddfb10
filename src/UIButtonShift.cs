/*
 * Drives a shift button: a click in the city raises Hero.onTab, and OnPress records whether it is
 * held and by which touch. The last enabled instance is reachable through a static property.
 * Outside the city, the button's visibility follows a system setting and updates when that setting
 * changes. Entering a scene clears the pressed state.
 */
using UnityEngine;

public class UIButtonShift : MonoBehaviour {

    private static UIButtonShift instance = null;
    public static UIButtonShift Instacne
    {
        get { return instance; }
    }

    private bool pressed = false;
    public bool Pressed
    {
        get { return pressed; }
        set { pressed = value; }
    }
    public int fingerId;
    // Use this for initialization
    void Start()
    {
        //注册 UI 信息提示
        UIEventListener listener = gameObject.GetComponent<UIEventListener>();
        // Adds a UIEventListener when none exists so the hint manager can register this button
        // under "ButtonShift".
        if (null == listener)
            listener = gameObject.AddComponent<UIEventListener>();
        UIHintManager.AddHintBtn("ButtonShift", listener);

        GameSceneManager.onEnterScene += OnEnterScene;
        // The visibility setting and its change handler apply only if the hero is outside the city
        // when Start runs.
        if (!Hero.MyHero.InCity)
        {
            gameObject.SetActive(SysSetFrame.IsShowAutoCopy);
            GlobalTools.Instance.OnSystemSetChange += OnSystemSetChange;
        }

    }
    private void OnSystemSetChange(SYS_SET set)
    {
        // Reacts only to the AUTO_LOOK_NPC setting; other settings leave the button as it is.
        if (set == SYS_SET.AUTO_LOOK_NPC)
        {
            gameObject.SetActive(SysSetFrame.IsShowAutoCopy);
        }
    }

    void OnDestroy()
    {
        GameSceneManager.onEnterScene -= OnEnterScene;
        GlobalTools.Instance.OnSystemSetChange -= OnSystemSetChange;
    }

    void OnEnable()
    {
        // Becomes the shared instance on each enable and starts unpressed.
        instance = this;
        pressed = false;
    }

    void OnClick()
    {
        
        // Outside the city a click does nothing, even with subscribers.
        if (Hero.onTab != null && Hero.MyHero.InCity)
            Hero.onTab();
    }

    void OnPress(bool p)
    {
        pressed = p;
        // Stores the touch that pressed or released the button, so other code can tell which
        // finger holds it.
        this.fingerId = UICamera.currentTouchID;
    }

    void OnEnterScene()
    {
        pressed = false;
    }
}
