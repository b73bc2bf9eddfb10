/*
 * Summons monsters around a caster that is a master monster. DoSummon picks a spawn point for each
 * monster and reserves an ID from the RegionManager. It then queues an asynchronous prefab load
 * whose callback, OnMonsterLoaed, spawns and initialises the monster. It also broadcasts the
 * creation to other players in multiplayer copies. The load request and the broadcast happen
 * together, so the event is sent before the local monster exists.
 */
using UnityEngine;
using System.Collections;

public class SkillLogic_Summon : SkillLogic
{
    public SkillLogic_Summon()
    {
        LogicID = Skill_LogicID.LogicID_SummonSkill;//9;
    }

    /// <summary>
    /// Load callback; the ArrayList must hold the position, card ID, master flag and monster ID in
    /// the order DoSummon adds them. The second entry, read here as prefabID, is the card ID and
    /// becomes m_MonsterType.
    /// </summary>
    void OnMonsterLoaed(Object go, object arg)
    {
        ArrayList args = (ArrayList)arg;
        Vector3 spawnPos = (Vector3)args[0];
        int prefabID = (int)args[1];
        bool bIsMasterMonster = (bool)args[2];
        int monsterId = (int)args[3];

        GameObject tmpMonster = ObjectPool.poolHandle.CreateObject((GameObject)go, spawnPos, Quaternion.identity);
        // Every summon faces a fixed 180-degree yaw, regardless of the caster's facing.
        Quaternion tmpRot = Quaternion.Euler(0, 180, 0);
        tmpMonster.transform.rotation = tmpRot;

        RebornPointData tmpData = new RebornPointData();
        tmpData.m_MonsterType = prefabID;
        tmpData.m_EndBoss = false;
        tmpData.m_PatrolRun = false;
        GlobalTools.Instance.MonsterManager.InitMonster(tmpMonster, tmpData, bIsMasterMonster, monsterId);
    }

    public override void DoSummon()
    {
        // Prefers m_myself and falls back to the attacker's transform.
        Transform theMonster = m_myself;
        if (theMonster == null) theMonster = m_Attacker.transform;
        if (theMonster == null)
        {
            return;
        }

        MonsterAI ai = theMonster.GetComponent<MonsterAI>();
        if (ai != null && ai.m_bIsMasterMonster)
        {
            // Parameter layout for this logic: nParam0 is the prefab table key, nParam1[0] the
            // count, nParam2 the scatter radius and nParam3 the card ID. An unknown prefab key
            // aborts the whole summon.
            int prefabID = (int)m_CurSkill.nParam0;
            if (!MonsterPrefabConfig.dic.ContainsKey(prefabID))
            {
                return;
            }
            int monsterNumber = (int)m_CurSkill.nParam1[0];
            int radius = (int)m_CurSkill.nParam2;
            int cardID = (int)m_CurSkill.nParam3;
            RegionManager RgMgr = GlobalTools.Instance.MonsterManager;

            for (int i = 0; i < monsterNumber; i++)
            {
                //召唤初始位置为技能释放者位置
                Vector3 spawnPos = theMonster.position;

                //1 召唤随机范围
                if (radius > 0)
                {
                    // Offsets x and z by a random point within the radius, keeping the caster's
                    // height. A radius of 0 or less stacks all summons on the caster.
                    Vector2 randomPoint = Random.insideUnitCircle * radius;
                    spawnPos.x = randomPoint.x + spawnPos.x;
                    spawnPos.z = randomPoint.y + spawnPos.z;
                }

                // The ID is reserved before loading so that the local spawn and the network event
                // use the same ID.
                int newMonsterId = RgMgr.SummonMonsterUID;
                ArrayList args = new ArrayList();
                args.Add(spawnPos);
                args.Add(cardID);
                args.Add(ai.m_bIsMasterMonster);
                args.Add(newMonsterId);
                string prefabName = MonsterPrefabConfig.dic[prefabID].m_Name;
                ResourceManager.MyResMgr.AddRequest(prefabName, "Monster", this.OnMonsterLoaed, args);

                //发送多人网络消息
                SendMonsterCreateEvent(newMonsterId, spawnPos, prefabID, cardID);
            }
        }
    }

    private void SendMonsterCreateEvent(int monsterId, Vector3 pos, int prefabId, int monstertype)
    {
        // Outside multiplayer copies, nothing is sent.
        if (!Game.Instance.IsMultiCopy())
            return;

        // Only the x and z coordinates are sent; receivers supply their own height.
        float[] spawnpos = new float[2];
        spawnpos[0] = pos.x;
        spawnpos[1] = pos.z;

        RaiseEventData data = new RaiseEventData(225);
        // The monster ID is narrowed to a short for the event payload.
        data.HashData.Add((byte)85, (short)monsterId);
        data.HashData.Add((byte)65, spawnpos);
        data.HashData.Add((byte)64, monstertype);
        data.HashData.Add((byte)128, prefabId);
        
        data.bReliable = true;
        EventDataQueue.Instance.EnRaiseData(data);
    }
}
