/*
 * A panel that sells several groups of items in one action. Awake publishes the panel in a static
 * field, and Start wires OK to OnSell and both cancel and exit to Hide, then hides the panel until
 * Show is called. OnSell reads four checkboxes. When the network check passes, it sends them as
 * one bit mask. Otherwise it makes one local sell call per checked box. Either way, it then hides
 * the panel.
 */
using UnityEngine;

public class UIOneKeySell : MonoBehaviour
{

    public UIEventListener btn_ok;
    public UIEventListener btn_cancel;
    public UIEventListener btn_exit;
    public UICheckbox eq1;
    public UICheckbox eq2;
    public UICheckbox eq3;
    public UICheckbox eq4;
    public static UIOneKeySell instance = null;
	// Use this for initialization
    void Awake()
    {
        instance = this;
    }
	void Start () 
    {
        if (btn_ok != null)
        {
            btn_ok.onClick += OnSell;
        }
        if (btn_cancel != null)
        {
            btn_cancel.onClick += Hide;
        }
        if (btn_exit != null)
        {
            btn_exit.onClick += Hide;
        }
        // The panel is deactivated only after the button handlers are attached, so it starts
        // hidden but already wired.
        this.gameObject.SetActive(false);    
	}

    void OnSell(GameObject go)
    {
        if (Game.Instance.NetWorkOk())
        {
            // Each checkbox sets its own bit: with eq1 and eq3 checked, type is 0x0001 | 0x0004 =
            // 5, and with none checked, 0 is still sent.
            int type = 0;
            if (eq1.isChecked)
            {
                type |= 0x0001;
            }
            if (eq2.isChecked)
            {
                type |= 0x0002;
            }
            if (eq3.isChecked)
            {
                type |= 0x0004;
            }
            if (eq4.isChecked)
            {
                type |= 0x0008;
            }

            Hero.MyHero.NetOnceSell(type);
            this.gameObject.SetActive(false);
        }
        else
        {
            // With no network, eq1 to eq3 pass the numbers 1 to 3 to OneKeySell, while eq4 uses a
            // separate method.
            if (eq1.isChecked)
            {
                Hero.MyHero.OneKeySell(1);
            }
            if (eq2.isChecked)
            {
                Hero.MyHero.OneKeySell(2);
            }
            if (eq3.isChecked)
            {
                Hero.MyHero.OneKeySell(3);
            }
            if (eq4.isChecked)
            {
                Hero.MyHero.OneKeySellOther();
            }
            this.gameObject.SetActive(false);
        }
    }
    void Hide(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
