/*
 * One soul circle slot in the catch soul frame. Slots are numbered by idx from 1, so
 * SoulCircle.dic and SoulCircleActive are read at idx - 1. The slot shows its NeedMoney01 cost,
 * dims its widgets while the circle is inactive, and marks the highest active circle. It resyncs
 * whenever SoulManager raises onActiveCircle. Clicking an active slot asks SoulManager to activate
 * that circle. Slot 4 also has a button for VIP players that confirms a gem activation through a
 * message box.
 */
using UnityEngine;

public class UICatchSoulSlot : MonoBehaviour {
    public UILabel cost;
    public UIEventListener btn_Active;
    public int idx;
    private CatchSoulFrame frame = null;
    public UIWidget[] m_ws;
    private bool m_Active = true;
    public GameObject maxSoulGo;

	// Use this for initialization
	void Start ()
    {
        if(null != btn_Active)
        {
            btn_Active.gameObject.SetActive(false);
            btn_Active.onClick += OnActiveBtn;
        }
          string mony = SoulCircle.dic[idx - 1].NeedMoney01.ToString();
          cost.text = mony;
        // m_Active starts true, so this first sync dims an inactive slot, while an already active
        // slot plays no effect here.
        OnActiveSoul();
        SoulManager.MySoulManager.onActiveCircle += (OnActiveSoul);
    }

    void OnDestroy()
    {
       SoulManager.MySoulManager.onActiveCircle -= (OnActiveSoul);
    }

    bool Gray
    {
        set
        {
            if (m_ws == null)
                return;
            foreach (UIWidget w in m_ws)
            {
                // Alpha is 0.15 when dimmed and 1.0 otherwise; the other colour channels are kept.
                float va = value ? 0.15f : 1.0f;
                Color c = w.color;
                c.a = va;
                w.color = c;
            }
        }
    }

    void OnActiveSoul()
    {
        if(null == frame)
        {
            // The frame is looked up once and cached in the field.
            frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_CATCH_SOUL_FRAME) as CatchSoulFrame;
        }
        if (SoulManager.MySoulManager.SoulCircleActive == null)
            return;
        bool active = SoulManager.MySoulManager.SoulCircleActive[idx - 1];
        // The effect, the button and the dimming change only when the state flips; the max marker
        // below is checked on every call.
        if (active != m_Active)
        {
            m_Active =active;
            if (m_Active)
            {
                frame.ActiveEffect();
            }
            // The gem button is shown on slot 4 only while its circle is inactive and the VIP
            // level is at least 1.
            if (idx == 4 && Hero.MyHero.myRoleData.mVIPLevel >= 1) {
                btn_Active.gameObject.SetActive(!m_Active);
            }
            Gray = !m_Active;
        }

        int highest = SoulManager.MySoulManager.GetHighestActiveCircle();//返回最高的激活魂环序号
        // GetHighestActiveCircle returns a 0-based index; for example, 2 lights the marker on the
        // slot with idx 3.
        if (highest == (idx - 1)) {
            if (!maxSoulGo.activeSelf) {
                maxSoulGo.SetActive(true);
            }
        }else{
            if (maxSoulGo.activeSelf) {
                maxSoulGo.SetActive(false);
            }
        }
    }

    void OnActiveBtn(GameObject go)
    {
        if (idx != 4) return;//只有idx为4的时候才能钻石激活
        if (Hero.MyHero.myRoleData.mVIPLevel < 0) return;

        bool actFree = false;
        if (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Catch_Free, 0) > 0)
        {
            actFree = true;//捕魂免费次数
        }

        // Slot 4 maps to table index 3, so its NeedMoney02 price is read directly.
        string cost = SoulCircle.dic[3].NeedMoney02.ToString();
        int m_VIPActionTimes = Hero.MyHero.myRoleData.m_VIPActionTimes[0];
        int canActionTimes = VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].ActiveSoulCircleTime;
        // Compares the count in m_VIPActionTimes[0] with the VIP level's ActiveSoulCircleTime; at
        // or over the limit, only an OK message is shown.
        if (m_VIPActionTimes < canActionTimes)
        {
            if(actFree)
            {
                // The free wording is used only when the GameDefine_Catch_Free coefficient is
                // positive and GemLeftTime is 0; otherwise the prompt includes the cost.
                if(SoulManager.MySoulManager.GemLeftTime == 0)
                {
                    string[] format_args_f = { m_VIPActionTimes.ToString(), canActionTimes.ToString() };
                    MessageBox.Show("tip", "ActiveCatchSoulSlotRequre_free", format_args_f, null, OnActiveMagic, null,
                                    true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6);
                }
                else
                {
                    string[] format_args = { cost, m_VIPActionTimes.ToString(), canActionTimes.ToString() };
                    MessageBox.Show("tip", "ActiveCatchSoulSlotRequre", format_args, null, OnActiveMagic, null,
                                    true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6);  
                }
            }
            else
            {
				string[] format_args = { cost, m_VIPActionTimes.ToString(), canActionTimes.ToString() };
                MessageBox.Show("tip", "ActiveCatchSoulSlotRequre", format_args, null, OnActiveMagic, null,
							               true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6);				
            }
            
        }
        else
        {
            MessageBox.Show("tip", "ActiveCatchSoulSlotFull", null, null, null, null,
                  true, MessageBox.MESSAGE_BOX_TYPE.OK, MessageBox.MESSAGE_TYPE.TIP, 6);                    
        }
    }

    void OnActiveMagic(object[] args)
    {
        // Runs only when the prompt is confirmed.
        SoulManager.MySoulManager.ActiveSoulCircleByGem();
    }

    void OnClick()
    {
        if (!m_Active)
            return;
        // SoulManager indexes circles from 0.
        SoulManager.MySoulManager.ActiveSoulCircle(idx - 1);
    }
}
