/*
 * Drives the tutorial missions for new players. The table value nParam0 picks both the check
 * Active runs and the event that AfterMissionAdded hooks to ResolveMission or
 * ResolveMissionWithParam. Those handlers pass the current mission to MissionLogic_Agent with the
 * new-player source. Each time Active's check passes, the progress counter nParam[0] goes up by
 * one. When the counter reaches nParam1, the mission is marked finished and AfterMissionFinished
 * removes the handler. Adding and removing both look up the current mission, so that mission must
 * still be current when it finishes.
 */
using UnityEngine;

/********************************************************************
    created:    2012/03/28
    filename:   NewPlayerMission.cs
	
    purpose:    Handle New player mission
*********************************************************************/

public class NewPlayerMission : MissionLogic
{
    public static readonly NewPlayerMission instance = new NewPlayerMission();
    /// <summary>
    /// These values match the table's nParam0 and choose the branch in Active and the event
    /// subscription.
    /// </summary>
    private const int NewPlayer_Equip = 1;
    private const int NewPlayer_Gem = 2;
    private const int NewPlayer_Soul = 3;
    private const int NewPlayer_Train = 4;
    private const int NewPlayer_PK = 5;
    private const int NewPlayer_SoulStone = 6;
    private const int NewPlayer_Fuwen = 7;
    private const int NewPlayer_SellItem = 8;
    private const int NewPlayer_OpenUI = 9;
    private const int NewPlayer_SkillChange = 10;

    /// <summary>
    /// Returns true only when the progress counter advanced; an empty param means the call came
    /// from a plain event with no data.
    /// </summary>
    protected override bool Active(int missionId, params int[] param)
    {
        MissionData data;
        bool bRve = Hero.MyHero.myRoleData.FindMissionByID(missionId, out data);

        if (bRve)
        {
            if (data.nStatus == EMissionStatus.finished)
            {
                // 任务经完成, 不再处理
                return false;
            }

            MissionInfo miss = MissionInfoTable.GetMissionInfo(missionId);

            // nParam0 is the mission type, nParam2 is the slot index or UI identifier to match,
            // and nParam1 is how many qualifying calls finish the mission.
            int nParam0 = miss.nParam0;
            int nParam2 = miss.nParam2;
            int nParam1 = miss.nParam1;

            bool bUpdate = false;

            switch (nParam0)
            {
                case NewPlayer_Equip: // 新手装备任务
                    {
                        // Only the array reference is read while the mutex is held; the slot check
                        // below runs after it is released.
                        Game.EnterMutex();
                        InvGameItem[] equips = Hero.MyHero.myRoleData.Equipments;
                        Game.RealseMutex();
                        // Here nParam2 counts from 1, so with nParam2 = 3 the array needs at least
                        // 3 entries and equips[2] is checked.
                        if (nParam2 >= 0 && equips.Length >= nParam2)
                        {
                            if (equips[nParam2-1] != null)
                            {
                                bUpdate = true;
                            }
                        }
                    }
                    break;
                case NewPlayer_Fuwen: // 装备符文1次任务
                    {
                        // This check runs only for calls without parameters. Unlike the equipment
                        // case, nParam2 counts from 0, so nParam2 = 0 checks equippedsolid[0].
                        if (param.Length <= 0)
                        {
                            InvGameItem[] equippedsolid = RefreshManager.MyRefreshManager.equippedSeals;
                            if (nParam2 >= 0 && equippedsolid.Length > nParam2)
                            {
                                if (equippedsolid[nParam2] != null)
                                {
                                    bUpdate = true;
                                }
                            }
                        }
                    }
                    break;
                case NewPlayer_OpenUI: // 打开界面
                    // Only a call carrying a UI identifier can advance this type. For example,
                    // with nParam2 = 5, opening UI 5 counts and opening UI 4 does not.
                    if (param.Length > 0) // 表名打开了界面
                    {
                        int nOpen = param[0];
                        if (nOpen == nParam2)
                        { // 打开正确的界面
                            bUpdate = true;
                        }
                    }
                    break;
                // Every other type, including values not listed, advances only on a call with no
                // parameters.
                default: // 任务通过触发条件发送
                    if (param.Length <= 0)
                    {
                        bUpdate = true;
                    }
                    break;
            }

            if (bUpdate)
            {
                // With nParam1 = 3 the third qualifying call finishes the mission; if nParam1 is 1
                // or less, the first one does.
                data.nParam[0] = data.nParam[0] + 1;
                if (data.nParam[0] >= nParam1)
                {
                    data.nStatus = EMissionStatus.finished;
                    // Handlers are removed as soon as the mission finishes, so later events stop
                    // reaching this mission.
                    AfterMissionFinished();
                }
            }

            return bUpdate;
        }

        return false;
    }

    // 通知任务管理系统处理新手任务
    public void ResolveMission()
    {
        // Does nothing until the hero and its role data exist.
        if(Hero.MyHero != null && Hero.MyHero.myRoleData != null)
            MissionLogic_Agent.instance.MissionActive(Hero.MyHero.myRoleData.getCurrMission(),ActiveSource.Source_NewPlayer);
    }

    /// <summary>
    /// Serves as the OnUIActive handler, so the event's int argument is sent along with the
    /// activation.
    /// </summary>
    public void ResolveMissionWithParam(int nparam)
    {
        if (Hero.MyHero != null && Hero.MyHero.myRoleData != null)
            MissionLogic_Agent.instance.MissionActive(Hero.MyHero.myRoleData.getCurrMission(), ActiveSource.Source_NewPlayer,nparam);
    }
    /// <summary>
    /// 任务添加后，注册事件监听
    /// </summary>
    protected override void AfterMissionAdded()
    {
        // Subscribes one handler chosen by the current mission's type. NewPlayer_Equip and
        // unlisted types subscribe nothing.
        MissionInfo miss = MissionInfoTable.GetMissionInfo(Hero.MyHero.myRoleData.getCurrMission());

        int nParam0 = miss.nParam0;
        switch (nParam0)
        {
            case NewPlayer_Gem:
                SocketGemManager.MySocketGemManager.onChangeEqGems += ResolveMission;
                break;
            case NewPlayer_Soul:
                if (Hero.MyHero.myRoleData != null)
                    Hero.MyHero.myRoleData.onSoulUpdate += ResolveMission;
                break;
            case NewPlayer_Train:
                SkillManager.MySkill.onTrainUpdate += ResolveMission;
                break;
            case NewPlayer_PK:
                ArenaManager.MyArenaManager.onEnterArena += ResolveMission;
                break;
            case NewPlayer_SoulStone:
                SoulManager.MySoulManager.OnSoulReplace += ResolveMission;
                break;
            case NewPlayer_Fuwen:
                RefreshManager.MyRefreshManager.OnFuwenReplace += ResolveMission;
                break;
            case NewPlayer_SellItem:
                Hero.OnSellItem += ResolveMission;
                break;
            case NewPlayer_OpenUI:
                GlobalTools.Instance.OnUIActive += ResolveMissionWithParam;
                break;
            case NewPlayer_SkillChange:
                SkillManager.MySkill.OnSkillChanged += ResolveMission;
                break;
        }
    }
    /// <summary>
    /// 任务结束后，取消事件监听
    /// </summary>
    public override void AfterMissionFinished()
    {
        // Mirrors AfterMissionAdded case by case. The -= only removes a handler if the same method
        // on this shared instance was added for the same type earlier.
        MissionInfo miss = MissionInfoTable.GetMissionInfo(Hero.MyHero.myRoleData.getCurrMission());

        int nParam0 = miss.nParam0;
        switch (nParam0)
        {
            case NewPlayer_Gem:
                SocketGemManager.MySocketGemManager.onChangeEqGems -= ResolveMission;
                break;
            case NewPlayer_Soul:
                if (Hero.MyHero.myRoleData != null)
                    Hero.MyHero.myRoleData.onSoulUpdate -= ResolveMission;
                break;
            case NewPlayer_Train:
                SkillManager.MySkill.onTrainUpdate -= ResolveMission;
                break;
            case NewPlayer_PK:
                ArenaManager.MyArenaManager.onEnterArena -= ResolveMission;
                break;
            case NewPlayer_SoulStone:
                SoulManager.MySoulManager.OnSoulReplace -= ResolveMission;
                break;
            case NewPlayer_Fuwen:
                RefreshManager.MyRefreshManager.OnFuwenReplace -= ResolveMission;
                break;
            case NewPlayer_SellItem:
                Hero.OnSellItem -= ResolveMission;
                break;
            case NewPlayer_OpenUI:
                GlobalTools.Instance.OnUIActive -= ResolveMissionWithParam;
                break;
            case NewPlayer_SkillChange:
                SkillManager.MySkill.OnSkillChanged -= ResolveMission;
                break;
        }
    }
}
