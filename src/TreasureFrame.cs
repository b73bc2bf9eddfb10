/*
 * Drives a chest-opening screen where a highlight cycles over eight item slots and stops on the
 * slot the ChestManager reports as won. Clicking open runs three coroutines in sequence, each
 * taking over from the last: Roll does one warm-up lap, StartRoll asks the manager for the result
 * and spins until it arrives, and RollResult slows down to the won slot. The manager's events open
 * the frame, start the roll, deliver the result and refill slot contents. The coroutines share
 * m_curIndex and m_Status, and the button handlers check m_Status and m_IsGotResult so a click
 * cannot start a second roll while one is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TreasureFrame : IFrame
{
    public UIEventListener btn_open;
    public UIEventListener btn_close;
    public UITreasureSlot[] m_slots;
    public UILocalize loc_Tile;

    /// <summary>
    /// Slot under the moving highlight, always 0–7 and wrapping from 7 to 0; it is shared by Roll,
    /// StartRoll and RollResult, so each one continues from where the previous one stopped.
    /// </summary>
    int m_curIndex = 0;
    /// <summary>
    /// Set on every activation; while it is set, a click asks the manager to begin the roll instead
    /// of starting the animation here.
    /// </summary>
    bool m_fisrt = false;
    public UILocalize loc_Open;

	//全局记录开启宝箱类型
	public static ChestType type = ChestType.Tyep_Target;
    public override void OnLoad() 
    {
        base.OnLoad();	
        // Target chests roll at once. Other types ask for confirmation first, with onClickBtn as
        // the OK callback, but only when a roll is possible; otherwise onClickBtn runs and hides
        // the frame.
        btn_open.onClick += (go) =>
        {
            if (type == ChestType.Tyep_Target)
            {
                onClickBtn(null);
                return;
            }

            if (ChestManager.MyChestManager.m_bIsCanRoll)
            {
                MessageBox.Show("tip", "SkillSwitchTip", null, null, onClickBtn, null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6);
                return;
            }

            onClickBtn(null);
            
        };

        btn_close.onClick += (go) =>
        {
            // Closing is ignored while any animation state is active, so the frame is not hidden
            // in the middle of a roll.
            if (m_Status != STATUS.NONE)
                return;
            CommonUIManager.Instance.HideTop();
        };        

        // Subscribed here and removed in OnDestroy, so the manager holds no handler for a
        // destroyed frame.
        // A chest opened (used from the bag, or its pick answered) opens this frame.
        ChestManager.MyChestManager.onOpenChest += OnOpenChest;
        ChestManager.MyChestManager.onChestBeginRoll += onChestBeginRoll;
        ChestManager.MyChestManager.onGotChestItem += onGotChestItem;
        ChestManager.MyChestManager.onGotItemInChest += UpdateItemIcon;
    }

    private void onClickBtn(object[] args)
    {
        if (m_Status != STATUS.NONE)
            return;

        // With no roll left the frame hides and the rest of this method is skipped.
        if (!ChestManager.MyChestManager.m_bIsCanRoll)
        {
            CommonUIManager.Instance.HideTop();
            return;
        }
        
        // Blocks a second click from starting another roll before UpdateItem clears this flag.
        if (m_IsGotResult)
            return;
        m_IsGotResult = true;


        //第一次开始翻牌，这里Roll结束位置回调beginRoll
        if (m_fisrt)
        {
            // Here the animation starts only when the manager raises onChestBeginRoll, which calls
            // Roll.
            ChestManager.MyChestManager.ChestBeginRoll(type);
        }
        else
        {
            StartCoroutine(Roll());
        }
        
    }
    void OnOpenChest()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TREASURE_FRAME);
    }

    void onChestBeginRoll()
    {
        StartCoroutine(Roll());        
    }

    void OnDestroy()
    {
        ChestManager.MyChestManager.onOpenChest -= OnOpenChest;
        ChestManager.MyChestManager.onChestBeginRoll -= onChestBeginRoll;
        ChestManager.MyChestManager.onGotChestItem -= onGotChestItem;
        ChestManager.MyChestManager.onGotItemInChest -= UpdateItemIcon;
    }
    void onGotChestItem()
    {
        // Results are ignored while the frame is inactive. RollResult switches the status to
        // RESULT, and that ends StartRoll's loop at its next check.
        if (!bActive)
            return;
        StopCoroutine("StartRoll");
        StartCoroutine(RollResult());
    }
    IEnumerator Roll()
    {
        m_Status = STATUS.ROLL;
        // Slots already won lose their highlight before the lap starts.
        for (int i = 0; i < 8; ++i)
        {
            if (ChestManager.MyChestManager.GotItem.Contains(i))
                m_slots[i].icon_h.enabled = false;

        }
        // One lap of eight steps from m_curIndex. Choosable slots flash and wait 0.1 s, while won
        // slots are passed without waiting, so the lap is shorter when fewer slots are left.
        for (int i = 0; i < 8; ++i)
        {
            if (m_slots[m_curIndex].CanChoose)
            {
                m_slots[m_curIndex].icon_h.enabled = true;
                Color c = m_slots[m_curIndex].icon_h.color;
                c.a = 1f;
                m_slots[m_curIndex].icon_h.color = c;
                c.a = 0.3f;
                // Alpha is set to full and then faded to 0.3 over 0.4 s, which leaves a fading
                // trail behind the cursor.
                TweenColor.Begin(m_slots[m_curIndex].icon_h.gameObject, 0.4f, c);
                Hero.PlaySound(219);

                yield return new WaitForSeconds(0.1f);
            
            }
            m_curIndex++;
            if (m_curIndex>7)
            {
                m_curIndex = 0;
            }
        }
        StartCoroutine(StartRoll());

    }
    IEnumerator StartRoll()
    {
        m_Status = STATUS.START;
        // The result is requested once, and the cursor keeps spinning until onGotChestItem moves
        // the status on.
        ChestManager.MyChestManager.ApplyGetChestItemIndex();
        while (m_Status==STATUS.START)
        {
            if (m_slots[m_curIndex].CanChoose)
            {
                Color c = m_slots[m_curIndex].icon_h.color;
                m_slots[m_curIndex].icon_h.enabled = true;
                c.a = 1f;
                
                m_slots[m_curIndex].icon_h.color = c;
                c.a = 0.3f;
                TweenColor.Begin(m_slots[m_curIndex].icon_h.gameObject, 0.4f, c);
                Hero.PlaySound(219);
            }
            m_curIndex++;
            if (m_curIndex > 7)
            {
                m_curIndex = 0;
            }

            yield return new WaitForSeconds(0.1f);
            
        }
    }
    IEnumerator RollResult()
    {
        m_Status = STATUS.RESULT;

        int gotCount = ChestManager.MyChestManager.GotItem.Count;
        // The target is the last entry of GotItem, so that list must not be empty. For example,
        // with the cursor at 6 and a target of 1, slots 6, 7 and 0 flash (0.25 s each if
        // choosable) and the cursor stops on 1.
        int gotIndex = ChestManager.MyChestManager.GotItem[gotCount - 1];
        while (m_Status == STATUS.RESULT)
        {
            if (gotIndex == m_curIndex)
            {
                m_slots[m_curIndex].icon_h.enabled = true;
                Color c = m_slots[m_curIndex].icon_h.color;
                c.a = 1f;
                m_slots[m_curIndex].icon_h.color = c;


                // For skill book chests the title shows the name of the won item.
                if (type == ChestType.Type_SkillBook)
                {
                    loc_Tile.Key = m_slots[m_curIndex].ObservedItem.name;
                }
                break;
            }
            else
            {

                if (m_slots[m_curIndex].CanChoose)
                {
                    m_slots[m_curIndex].icon_h.enabled = true;
                    Color c = m_slots[m_curIndex].icon_h.color;
                    c.a = 1f;
                    m_slots[m_curIndex].icon_h.color = c;
                    c.a = 0.3f;
                    TweenColor.Begin(m_slots[m_curIndex].icon_h.gameObject, 0.4f, c);
                    Hero.PlaySound(219);

                    yield return new WaitForSeconds(0.25f);
                }
            }            
            m_curIndex++;
            if (m_curIndex > 7)
            {
                m_curIndex = 0;
            }
        }
        // UpdateItem also resets the status and the click guard, which lets the next click go
        // through.
        UpdateItem();
        m_Status = STATUS.NONE;
    }

    /// <summary>
    /// Copies contents by slot position, so ItemInChest must hold at least as many entries as
    /// m_slots.
    /// </summary>
    void UpdateItemIcon()
    {
        int i = 0;
        foreach (var item in m_slots)
        {
            item.m_invItem = ChestManager.MyChestManager.ItemInChest[i];
            item.LV = ChestManager.MyChestManager.GetChestDetail(i);
            i++;
        }
    }
    
	void UpdateItem()
    {		
        // Stops any animation still running before the manager is told to apply the item.
        StopCoroutine("StartRoll");
        StopCoroutine("RollResult");
        StopCoroutine("Roll");
        m_Status = STATUS.NONE;
        m_IsGotResult = false;

        ChestManager.MyChestManager.ApplyGetChestItem(type);
		
        // A positive cost means another open is possible, so the label shows the cost; otherwise
        // the button becomes a close button.
        if (ChestManager.MyChestManager.GetOpenChestCost() > 0)
        {
            loc_Open.RepacleText = new string[] { ChestManager.MyChestManager.GetOpenChestCost().ToString() };

            if (type == ChestType.Tyep_Target)
            {
                loc_Open.Key = "OpenTreasure";
            }
            else if (type == ChestType.Type_SkillBook)
            {
                loc_Open.Key = "SwitchTreasure";
            }
        }
        else
        {
            loc_Open.Key = "CloseTreasure";
        }
        int i = 0;

        if (ChestManager.MyChestManager.GotItem.Count > 0)
        {
            // The cursor rests on the slot just won, so the next Roll starts its lap from there.
            m_curIndex = ChestManager.MyChestManager.GotItem[ChestManager.MyChestManager.GotItem.Count - 1];
        }
        
        foreach (var item in m_slots)
        {

            // Won slots become unchoosable, so later rolls pass them without flashing; only the
            // cursor slot keeps its highlight.
            if (ChestManager.MyChestManager.GotItem.Contains(i))
                item.CanChoose = false;
            else
                item.CanChoose = true;

            if (m_curIndex == i)
            {
                Color c = item.icon_h.color;
                c.a = 1f;
                item.icon_h.color = c;
                item.icon_h.enabled = true;
            }
            else
            {
                item.icon_h.enabled = false;
            }
            i++;
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // Every activation clears all slots and animation state. Skill book chests show their
        // contents at once, while other types leave the slots empty until onGotItemInChest fills
        // them.
        if(active)
        {
            m_fisrt = true;
            loc_Tile.Key = ChestManager.MyChestManager.chestName;

            StopCoroutine("StartRoll");
            StopCoroutine("RollResult");
            m_Status = STATUS.NONE;
            int i = 0;
            foreach (var item in m_slots)
            {
                item.m_invItem = null;
                i++;
                item.CanChoose = true;
                item.icon_h.enabled = false;
                item.LV = string.Empty;
            }

            loc_Open.RepacleText = new string[] { ChestManager.MyChestManager.GetOpenChestCost().ToString() };

            if (type == ChestType.Tyep_Target)
            {
                loc_Open.Key = "OpenTreasure";
            }
            else if (type == ChestType.Type_SkillBook)
            {
                loc_Open.Key = "SwitchTreasure";
            }

            m_IsGotResult = false;

            if (type == ChestType.Type_SkillBook)
            {
                UpdateItemIcon();
            }
        }
        
        
    }
    /// <summary>
    /// Set when a click is accepted and cleared by UpdateItem or by reactivation.
    /// </summary>
    bool m_IsGotResult = false;
    /// <summary>
    /// NONE is idle, ROLL is the warm-up lap, START spins while waiting for the result, and RESULT
    /// slows down to the won slot. Any state other than NONE blocks clicks and closing.
    /// </summary>
    enum STATUS
    {
        NONE,
        ROLL,
        START,
        RESULT,
    }
    STATUS m_Status = STATUS.NONE;
}
