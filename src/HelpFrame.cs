/*
 * Shows the assistant's activity list, an activity point total and five reward buttons, all read
 * from AssistantManager. OnLoad subscribes Refresh to onRefreshAssistant, and OnDestroy removes
 * that subscription. When the frame is activated with the network up, it shows the hourglass,
 * hides its own GameObject and asks the manager to update. Refresh, which runs from the
 * subscription, then hides the hourglass and shows the frame again. Without a network, it
 * refreshes at once from the data the manager already holds. UpdateAward maps each reward's status
 * onto its button, gray state and tag.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class HelpFrame : IFrame
{
    public UIDynamicListDragPannel HelpElmentPannel;
    public UIEventListener[] btn_Obtain;
    public GameObject[] fs_tags;
    public UILabel lb_Num;
    public UIEventListener btn_Action;
    public UIHelpSlot[] slots;
    public UIWegitSave[] grays;
    protected override void Start()
    {
        base.Start();
    }

    void OnDestroy()
    {
        // Pairs with the += in OnLoad, so the manager stops calling Refresh on a destroyed frame.
        AssistantManager.MyAssistantManager.onRefreshAssistant -= Refresh;
    }

    public override void OnLoad()
    {
        AssistantManager.MyAssistantManager.onRefreshAssistant += Refresh;
        // Each button passes its own index, 0 to 4, which is also the index UpdateAward reads from
        // m_nGetGift. btn_Obtain therefore needs at least five entries.
        btn_Obtain[0].onClick += delegate
        {
            AssistantManager.MyAssistantManager.GetAssistantAward(0);
        };

        btn_Obtain[1].onClick += delegate
        {
            AssistantManager.MyAssistantManager.GetAssistantAward(1);
        };
        btn_Obtain[2].onClick += delegate
        {
            AssistantManager.MyAssistantManager.GetAssistantAward(2);
        };
        btn_Obtain[3].onClick += delegate
        {
            AssistantManager.MyAssistantManager.GetAssistantAward(3);
        };

        btn_Obtain[4].onClick += delegate
        {
            AssistantManager.MyAssistantManager.GetAssistantAward(4);
        };
        btn_Action.onClick += OnShowAction;
    }

    private void OnShowAction(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTION_FRAME);
    }

    /// <summary>
    /// 刷新指引内容
    /// </summary>
    private void Refresh()
    {
        // The manager's event can fire while this frame is hidden; in that case nothing is
        // redrawn.
        if (!bActive)
        {
            return;
        }
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
        // Undoes the SetActive(false) from the online branch of OnActive, so the frame reappears
        // only once data has arrived.
        gameObject.SetActive(true);
        UpdateAward();
        // Only actions with show set are listed. Create is given their count, so child i is paired
        // with actions[i]; Childs must not hold more entries than that count.
        List<AssistantAction> actions = new List<AssistantAction>();
        foreach (AssistantAction action in AssistantManager.MyAssistantManager.m_Action)
        {
            if (action.show)
            {
                actions.Add(action);
            }
        }
        HelpElmentPannel.Create(actions.Count);
        List<GameObject> list = HelpElmentPannel.Childs;
        for (int i = 0; i < list.Count; i++)
        {
            UIHelpElement he = list[i].GetComponent<UIHelpElement>();
            he.M_Action = actions[i];
            // Alternates the row background. With three actions, rows 0 and 2 have it off and row
            // 1 has it on.
            if (i%2==0)
            {
                he.bk.enabled = false;
            }
            else
            {
                he.bk.enabled = true;
            }

        }
        int actPoint = AssistantManager.MyAssistantManager.GetActivePoint();
        lb_Num.text = actPoint.ToString();
        HelpElmentPannel.ResetPosition();
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // While online, the frame stays hidden behind the hourglass until Refresh runs through
            // onRefreshAssistant.
            if (Game.Instance.NetWorkOk())
            {
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(true);
                }

                gameObject.SetActive(false);
                AssistantManager.MyAssistantManager.UpdateAssistant();
                Game.Instance.GetActiveCount();
            }
            else
            {
                // While offline, it redraws immediately from cached data.
                Refresh();
                AssistantManager.MyAssistantManager.UpdateAssistantGift();
            }
        }
    }


    private void UpdateAward()
    {
        // Index i of m_nGetGift drives btn_Obtain[i], grays[i] and fs_tags[i], so each of those
        // arrays needs at least that many entries. A status not listed below leaves the widgets
        // unchanged.
        for (int i = 0; i < AssistantManager.MyAssistantManager.m_nGetGift.Length; i++)
        {
            switch (AssistantManager.MyAssistantManager.m_nGetGift[i])
            {
                case GiftStatus.Gift_CanGet:
                    btn_Obtain[i].gameObject.SetActive(true);
                    grays[i].Gray = false;
                    fs_tags[i].SetActive(false);
                    break;
                case GiftStatus.Gift_Got:
                    fs_tags[i].SetActive(true);
                    btn_Obtain[i].gameObject.SetActive(false);
                    break;
                case GiftStatus.Gift_None:
                    btn_Obtain[i].gameObject.SetActive(true);
                    grays[i].Gray = true;
                    fs_tags[i].SetActive(false);
                    break;
            }
        }
        foreach (var slot in slots)
        {
            slot.UpdateShow();
        }
    }
}
