/*
 * Singleton registry of Npc components and up to eight door slots, indexed by door type, that
 * keeps each NPC's mission marker in step with the hero's current mission. Instance() creates it
 * lazily and subscribes UpdateMissionNpc to Hero.onMissionChanged, while the constructor
 * subscribes to CSV loading so the NpcStore table can be turned into SellNpcList. UpdateMissionNpc
 * records which NPC the current mission names and, when a dynamic copy is open, which NPC offers
 * it and the copy id; Npc reads these when it starts. AutoRunToNpc resolves a door index or NPC id
 * to a transform and hands it to the hero's playerautopath.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcManager {
    public delegate void VoidDelagate();
    private static NpcManager mInstance;
    private Dictionary<int, Npc> npcList;
    /// <summary>
    /// NPC id named by the current mission; stays 0 until UpdateMissionNpc finds mission info, and
    /// is left unchanged when the lookup returns null.
    /// </summary>
    private int m_CurrMissionNpc;
    public static VoidDelagate onNpcLoaded;
    //副本门
    private FubenDoor[] doors;
    //所有出售回购类型的NPC ID 列表
    public List<int> SellNpcList;
    /// <summary>
    /// -1 means no NPC currently offers a dynamic copy; always written together with
    /// m_CurrDynamCopyId.
    /// </summary>
    private int m_CurrDynamCopyNpc = -1;
    private int m_CurrDynamCopyId = -1;
    private playerautopath autopath;

    private NpcManager() {
        npcList = new Dictionary<int, Npc>();
        doors = new FubenDoor[8];
        // The constructor runs only from Instance(), so this handler is attached a single time.
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoaded;
    }

    public int CurrDynamCopyNpc {
        get { return m_CurrDynamCopyNpc; }
    }
    public int CurrDynamCopyId {
        get { return m_CurrDynamCopyId; }
    }

    public static NpcManager Instance() {
        if (mInstance == null) {
            mInstance = new NpcManager();
            // Attached only when the singleton is first built, so mission changes reach
            // UpdateMissionNpc once each.
            Hero.onMissionChanged += mInstance.UpdateMissionNpc;
        }
        return mInstance;
    }

    private void OnCSVLoaded(string name) {
        // Any loaded CSV whose name contains "NpcStore" rebuilds the list from scratch, keeping
        // each NPC id once; rows for NPCs 7, 7 and 9 give [7, 9].
        if (name.Contains("NpcStore")) {
            SellNpcList = new List<int>();
            foreach (int index in NpcStore.dic.Keys) {
                if (!SellNpcList.Contains(NpcStore.dic[index].NPCID)) {
                    SellNpcList.Add(NpcStore.dic[index].NPCID);
                }
            }
        }
    }

    public void register(int npcId, Npc npc) {
        // Removing first lets a recreated NPC replace its older entry instead of Add throwing on a
        // duplicate key.
        if (npcList.ContainsKey(npcId)) {
            npcList.Remove(npcId);
        }
        npcList.Add(npcId, npc);

        // Only the current mission's NPC takes its marker from the mission and raises onNpcLoaded;
        // every other NPC is cleared.
        if (npcId == m_CurrMissionNpc) {
            updateNpcState(Hero.MyHero.myRoleData.getCurrMission(), npc);
            if (onNpcLoaded != null) {
                onNpcLoaded();
            }
        } else {
            setNpcStateNone(npc);
        }
    }

    public void registerFubenDoor(FubenDoor door) {
        int i = (int)door.m_type;
        // Door types with an integer value of 8 or more fall outside the slot array and are
        // dropped.
        if (i + 1 > doors.Length) { return; }
        doors[i] = door;
    }

    private void UpdateMissionNpc() {
        int id = Hero.MyHero.myRoleData.getCurrMission();
        MissionInfo missionInfo = MissionInfoTable.GetMissionInfo(id);
        if (missionInfo != null) {
            m_CurrMissionNpc = missionInfo.nNpcId;

            MissionData mission = null;
            // The copy is offered only when HasDynamicContent(-1) is true, the hero holds the
            // mission and its status is 0; in every other case both fields go back to -1.
            if (missionInfo.HasDynamicContent(-1) && Hero.MyHero.myRoleData.FindMissionByID(id, out mission) && mission.nStatus == 0) {
                m_CurrDynamCopyNpc = missionInfo.nDestDynamicNpcId;
                m_CurrDynamCopyId = missionInfo.nParam0;
            } else {
                m_CurrDynamCopyNpc = -1;
                m_CurrDynamCopyId = -1;
            }
        }
    }

    public Npc getNpc(int npcId) {
        if (npcList.ContainsKey(npcId)) {
            return npcList[npcId];
        }
        // Unregistered ids give null rather than throwing.
        return null;
    }

    public FubenDoor getFubenDoor(int index) {
        if (index >= doors.Length || index < 0) {
            return null;
        }
        return doors[index];
    }

    public void updateNpcState(int missionId, Npc npc) {
        MissionInfo missionInfo = MissionInfoTable.GetMissionInfo(missionId);
        MissionData mission;
        // When the hero does not hold the mission, the NPC's marker is left as it was.
        if (Hero.MyHero.myRoleData.FindMissionByID(missionId, out mission)) {
            updateNpcStateByMission(mission.nStatus, npc);
        }
    }

    public void updateAllNpcState(int missionId) {
        MissionInfo missionInfo = MissionInfoTable.GetMissionInfo(missionId);
        MissionData mission;
        // Nothing changes if the hero lacks the mission; otherwise every registered NPC is
        // touched, the mission's own NPC getting the status marker and all others cleared.
        if (Hero.MyHero.myRoleData.FindMissionByID(missionId, out mission)) {
            foreach (Npc npc in npcList.Values) {
                if (npc.npcId == missionInfo.nNpcId) {
                    updateNpcStateByMission(mission.nStatus, npc);
                } else {
                    setNpcStateNone(npc);
                }
            }
        }
    }

    public void updateNpcStateByMission(byte missionStatus, Npc npc) {
        // Status maps to marker state: 0 gives 2, 1 gives 1, and any other value gives 0.
        if (missionStatus == 0) {         // 当前 这个 主线任务，没接
            setNpcStateUnfinish(npc);
        } else if (missionStatus == 1) {  // 当前这个主线任务，已完成，没上交
            setNpcStateFinish(npc);
        } else {   //当前主线任务，已完成、已上交   // 后面有 新的任务
            setNpcStateNone(npc);
        }
    }

    public void setNpcStateNone(Npc npc) {
        npc.SetMissionState(0);
    }

    public void setNpcStateFinish(Npc npc) {
        npc.SetMissionState(1);
    }

    public void setNpcStateUnfinish(Npc npc) {
        npc.SetMissionState(2);
    }

    private playerautopath Autopath {
        get {
            // Cached after the first successful lookup; stays null while the hero object does not
            // exist.
            if (autopath == null && Hero.MyHero.heroObj != null) {
                autopath = Hero.MyHero.heroObj.GetComponent<playerautopath>();
            }
            return autopath;
        }
    }

    public void AutoRunToNpc(int NpcId, bool OpenFrame = false) {
        Transform mTarget = null;
        // Ids below the door count are treated as door indexes, not NPC ids; an unregistered door
        // slot is null and yields no target.
        if (NpcId < doors.Length) {
            if (doors[NpcId] != null) {
                mTarget = doors[NpcId].transform;
            }
        } else {
            Npc npc = NpcManager.Instance().getNpc(NpcId);
            if (npc != null) {
                mTarget = npc.transform;
            }
        }

        if (mTarget != null) {
            Vector3 _Target = mTarget.position;
            GameObject _GoToTrigger = null;
            // With OpenFrame the target's GameObject is handed to RunToTarget as the trigger
            // object; otherwise null is passed and only the position is used.
            if (OpenFrame) {
                _GoToTrigger = mTarget.gameObject;
            }
           
            Autopath.RunToTarget(_Target, _GoToTrigger);
        }
    }
}
