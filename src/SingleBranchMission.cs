using System.Collections.Generic;

/// <summary>
/// One side mission the hero has open (a BranchMission row): the count reached, the reward state,
/// and the texts, icon, reward items and goto action of its row. The goto action is the row's
/// ActionType as guild missions use it: 0 and 3 enter the copy ActionNum, 1 opens the assist UI
/// ActionNum, 2 walks to the NPC ActionNum.
/// </summary>
public class SingleBranchMission
{
    public int m_MissionID;
    public int m_nNum;
    public GiftStatus m_RewardStatus;

    private BranchMission Config
    {
        get
        {
            BranchMission config;
            BranchMission.dic.TryGetValue(m_MissionID, out config);
            return config;
        }
    }

    public string Name
    {
        get { return Config == null ? string.Empty : Localization.instance.Get(Config.MissionName); }
    }

    public string Desc
    {
        get { return Config == null ? string.Empty : Localization.instance.Get(Config.MissionDes); }
    }

    /// <summary>
    /// The target, the count reached and the count asked for.
    /// </summary>
    public string[] TargetDesc
    {
        get
        {
            if (Config == null)
            {
                return null;
            }
            return new string[] { Localization.instance.Get(Config.TargetName), m_nNum.ToString(), Config.TargetCount.ToString() };
        }
    }

    public string Icon
    {
        get { return Config == null ? string.Empty : Config.GiftIcon; }
    }

    public List<InvGameItem> GiftItem()
    {
        List<InvGameItem> items = new List<InvGameItem>();
        if (Config != null && Config.Reward != null)
        {
            foreach (int id in Config.Reward)
            {
                InvGameItem item = InvGameItem.createNewItem(id);
                if (item != null)
                {
                    items.Add(item);
                }
            }
        }
        return items;
    }

    public bool ActionButtonExist
    {
        get { return Config != null && Config.ActionType >= 0 && Config.ActionType <= 3; }
    }

    public void ClickButtonAction()
    {
        BranchMission config = Config;
        if (config == null)
        {
            return;
        }
        switch (config.ActionType)
        {
            case 0:
            case 3:
                CopyManager.MyCopyManager.EnterCopy(config.ActionNum, true);
                break;
            case 1:
                AssistantManager.MyAssistantManager.AssistGoTo((AssistUIType)config.ActionNum, ID_FRAME.ID_ACTION_FRAME);
                break;
            case 2:
                if (config.ActionNum != -1)
                {
                    NpcManager.Instance().AutoRunToNpc(config.ActionNum, true);
                }
                break;
        }
    }

    /// <summary>
    /// Asks the server for the reward of a completed mission; its answer brings the branch
    /// experience (ItemOPType.TYPE_BRANCH_TASK) and the mission's new state.
    /// </summary>
    public void ApplyGetGift()
    {
        if (m_RewardStatus != GiftStatus.GiftStatus_Completed)
        {
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther((byte)ItemOPType.TYPE_BRANCH_TASK, m_MissionID);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }
}
