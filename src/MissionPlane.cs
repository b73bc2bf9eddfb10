using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the screens show of the current story mission: its trace text, the copy it asks for, where
/// to walk for it, and the mission buttons (UIMissionBtn) that are lit while their mission is the
/// current one.
/// </summary>
public class MissionPlane
{
    private static MissionPlane mInstance;

    public static MissionPlane Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MissionPlane();
            }
            return mInstance;
        }
    }

    private List<UIMissionBtn> m_Buttons = new List<UIMissionBtn>();

    private bool GetCurrent(out MissionInfo info, out MissionData data)
    {
        data = null;
        info = null;
        if (Hero.MyHero == null || Hero.MyHero.myRoleData == null)
        {
            return false;
        }
        int missionId = Hero.MyHero.myRoleData.getCurrMission();
        info = MissionInfoTable.GetMissionInfo(missionId);
        return info != null && Hero.MyHero.myRoleData.FindMissionByID(missionId, out data);
    }

    public void AddMissionBtn(UIMissionBtn btn)
    {
        if (!m_Buttons.Contains(btn))
        {
            m_Buttons.Add(btn);
        }
        UpdateMisstionBtn();
    }

    public void RmMissionBtn(UIMissionBtn btn)
    {
        m_Buttons.Remove(btn);
    }

    public void UpdateMisstionBtn()
    {
        int missionId = -1;
        if (Hero.MyHero != null && Hero.MyHero.myRoleData != null)
        {
            missionId = Hero.MyHero.myRoleData.getCurrMission();
        }
        foreach (UIMissionBtn btn in m_Buttons)
        {
            if (btn != null)
            {
                btn.gameObject.SetActive(btn.m_nMission == missionId);
            }
        }
    }

    /// <summary>
    /// The copy an unfinished copy mission (or a mission offering a dynamic copy) asks for.
    /// </summary>
    public bool MissionCopyInfo(ref int copyId)
    {
        MissionInfo info;
        MissionData data;
        if (!GetCurrent(out info, out data) || data.nStatus == EMissionStatus.finished)
        {
            return false;
        }
        if (info.nSmallType != MissionLogic_Agent.SMALLTYPE_COPY && !info.HasDynamicContent(-1))
        {
            return false;
        }
        copyId = info.nParam0;
        return true;
    }

    /// <summary>
    /// Where the hero walks for the mission: to the NPC offering its dynamic copy while it runs,
    /// else to the NPC it is handed in to. False when that NPC is not in the scene.
    /// </summary>
    public bool MissionAutoPath(ref Vector3 target, ref GameObject goTarget)
    {
        MissionInfo info;
        MissionData data;
        if (!GetCurrent(out info, out data))
        {
            return false;
        }
        int npcId = info.nNpcId;
        if (data.nStatus != EMissionStatus.finished && info.HasDynamicContent(-1))
        {
            npcId = info.nDestDynamicNpcId;
        }
        Npc npc = NpcManager.Instance().getNpc(npcId);
        if (npc == null)
        {
            return false;
        }
        target = npc.transform.position;
        goTarget = npc.gameObject;
        return true;
    }

    /// <summary>
    /// The screen a running new-player mission sends the hero to (its step, nParam0: 2 gems,
    /// 3 soul, 4 training).
    /// </summary>
    public bool MissionAutoOpenUI(ref AssistUIType type)
    {
        MissionInfo info;
        MissionData data;
        if (!GetCurrent(out info, out data) || data.nStatus == EMissionStatus.finished
            || info.nSmallType != MissionLogic_Agent.SMALLTYPE_NEWPLAYER)
        {
            return false;
        }
        switch (info.nParam0)
        {
            case 2:
                type = AssistUIType.AssistUI_SocketGemInsert;
                return true;
            case 3:
                type = AssistUIType.AssistUI_SoulUpdate;
                return true;
            case 4:
                type = AssistUIType.AssistUI_Trainning;
                return true;
        }
        return false;
    }

    /// <summary>
    /// The trace line: the mission name key, with the count reached and the count asked for.
    /// </summary>
    public void getTraceContent(ref string key, ref string[] str)
    {
        MissionInfo info;
        MissionData data;
        if (!GetCurrent(out info, out data))
        {
            key = string.Empty;
            str = null;
            return;
        }
        key = info.sName;
        str = new string[] { data.nParam[0].ToString(), info.nParam1.ToString() };
    }
}
