/*
 * Runs the bag page of the FuWen frame: slots found among the child objects, two pages picked by
 * checkboxes and switched by a horizontal drag, and a first-use hint on one item. On activation,
 * OnActive requests seal items and sets two flags. Update consumes the first flag to reset to page
 * 0, and LateUpdate consumes the second to rebuild the hint. Bag changes rebuild the hint directly
 * through Hero.onBagChanged.
 */
using UnityEngine;

public class FuWenBagFrame : IFrame   
{

    /// <summary>
    /// Filled once by Init; each slot is told its index, this frame and a panel.
    /// </summary>
    UIFuwenBagSlot[] m_slots;
    public UIDragableAnchorPanel dyPannel;
    public UICheckbox[] checks;
	
	/// <summary>
	/// Set by OnActive and consumed by the next Update.
	/// </summary>
	bool m_bReBag = false;


    /// <summary>
    /// Set by Press and cleared by Drag, so one press turns at most one page.
    /// </summary>
    bool m_bPress;
    int index = 0;
	
	bool mbRefreshHint;
	
	protected void Start ()
    {
		// Slots are linked before base.Start runs.
		Init();
        base.Start();
	}

    protected override void Update()
    {
        base.Update();
		
		if( m_bReBag )
		{
			m_bReBag = false;

            index = 0;
            checks[index].isChecked = true;
            for (int i = 1; i < checks.Length; i++)
			{
				checks[i].isChecked = false;
			}
		}
    }
	
	void Init()
	{
        
		if( m_slots == null )
		{
            m_slots = gameObject.GetComponentsInChildren<UIFuwenBagSlot>();

            // This local shadows the public field, so slots get the panel found among the
            // children, which can differ from the dyPannel that Press uses.
            UIDragableAnchorPanel dyPannel = gameObject.GetComponentInChildren<UIDragableAnchorPanel>();
            for (int i = 0; i < m_slots.Length; i++)
            {
                m_slots[i].bagFrame = this;
                m_slots[i].slot = i;
                m_slots[i].pannel = dyPannel;
            }
		}
	}

    public void Press(bool bPress)
    {
        m_bPress = bPress;
        dyPannel.Press(bPress);
    }

    public void Drag(Vector2 delta)
    {
        if (!m_bPress)
        {
            return;
        }
        //如果拖动物品，禁止换页
        if (UIItemSlot.mDraggedItem != null )
        {
            return;
        }
        m_bPress = false;
        // A leftward drag (negative x) moves from page 0 to 1 and a rightward drag moves back;
        // index stays within 0..1.
        if (delta.x < 0)
        {
            if (index < 1)
            {
                index++;
                checks[index].isChecked = true;
            }
        }
        else if (delta.x > 0)
        {
            if (index > 0)
            {
                index--;
                checks[index].isChecked = true;
            }
        }
    }
	
	protected override void OnActive(bool active)
	{
        base.OnActive(active);
        if (active)
        {
            Game.Instance.GetBagSealItems();
            m_bReBag = true;
			mbRefreshHint = true;
        }
	}
	
	void LateUpdate()
	{
		// Runs the hint rebuild once after activation, after the Update reset.
		if( mbRefreshHint )
		{
			RefreshHint();
		}
	}

    public override void OnLoad()
    {
        base.OnLoad();
        Hero.onBagChanged += RefreshHint;
    }

    void OnDestroy()
    {
        Hero.onBagChanged -= RefreshHint;
    }

    void RefreshHint()
    {
        mbRefreshHint = false;
        // The old hint is cleared first, so it is dropped when the item has moved or the fuwen
        // frame is closed.
        UIHintManager.RemoveHintBtn("FirstFuwen");
        if (null != m_slots)
        {
            int length = m_slots.Length;
            for (int i = 0; i < length; i++)
            {
                UIFuwenBagSlot slot = m_slots[i];
                if (null != slot.ObservedItem)
                {
                    int uid = (int)slot.ObservedItem.baseItem.uid;
                    // A hint is added only for the CUJIAO_1 item and only while the
                    // ID_ITEM_FUWEN_FRAME frame is active.
                    if (uid == (int)(GameDefine.ItemID.CUJIAO_1))
                    {
                        IFrame fuwenFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ITEM_FUWEN_FRAME);
                        if (null != fuwenFrame && fuwenFrame.bActive)
                        {
                            UIEventListener listener = slot.gameObject.GetComponent<UIEventListener>();
                            if (null == listener)
                            {
                                // AddHintBtn needs a listener, so one is added to slots that lack
                                // it.
                                listener = slot.gameObject.AddComponent<UIEventListener>();
                            }
                            UIHintManager.AddHintBtn("FirstFuwen", listener);
                        }
                    }
                }
            }
        }
    }

   
}
