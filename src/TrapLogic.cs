/*
 * Runs a trap's area effect. InitTrapData picks a target-finding logic. Each Active call then
 * finds friends and/or enemies around the trap, strips buffs from recorded targets that have left
 * the area, damages enemies, restores friends and adds buffs once per target stay. Per-trap state
 * lives in the TrapData passed by ref, chiefly the m_Enemys and m_Friends lists that record who
 * currently holds the trap's buffs. This class only holds the shared find and skill logic objects.
 * InitTrapData must run before Active, which returns false while no find logic is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrapLogic
{
    public int nLogicID;

    /// <summary>
    /// Set by InitTrapData; while it is null, Active does nothing and returns false.
    /// </summary>
    protected TargetsFindLogic m_FindLogic;
    protected SkillLogic m_SkillLogic = null;

    public TrapLogic()
    {
        nLogicID = 0;
        // The skill logic with ID 0 is fetched once here, and the same instance is reused for
        // every hit the trap deals.
        m_SkillLogic = skillLogicManager.Instance().GetLogicByID(0);
    }

    public virtual void InitTrapData(TrapInfo info, Transform trs)
    {
        // A degree of zero or less selects find logic 2 and any positive degree selects 1; the
        // same fDegree is also passed to every Find call in Active.
        if (info.fDegree <= 0)
        {
            m_FindLogic = FindLogicManager.Instance().GetLogicByID(2);
        }
        else
        {
            m_FindLogic = FindLogicManager.Instance().GetLogicByID(1);
        }
    }

    /// <summary>
    /// 陷阱主流程是否有效
    /// </summary>
    public virtual bool Active(ref TrapData trapdata, bool bActive)
    {
        bool bUse = true;

        if (m_FindLogic == null)
        {
            return false;
        }
        if (trapdata.m_Owner == null)
        {
            return false;
        }
		// Initializes with the trap's own mask first; each branch below then calls the
		// one-argument Init with a mask taken from the owner's layer before its Find.
		m_FindLogic.Init(trapdata.nMask,null, false);
        List<GameObject> friends = null;
        List<GameObject> enemys = null;
        // nFriend picks the sides searched: 0 searches both friends and enemies, 1 friends only,
        // and any other value enemies only. Every search starts from the trap's transform with
        // fDist and fDegree, while the masks come from the owner's layer.
        if (trapdata.m_DataInfo.nFriend == 0)
        {
            m_FindLogic.Init(skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(trapdata.m_Owner.layer));
            friends = m_FindLogic.Find(trapdata.m_Trans.gameObject, 0, trapdata.m_DataInfo.fDist, trapdata.m_DataInfo.fDegree);
			m_FindLogic.Init(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(trapdata.m_Owner.layer));
            enemys = m_FindLogic.Find(trapdata.m_Trans.gameObject, 0, trapdata.m_DataInfo.fDist, trapdata.m_DataInfo.fDegree);
        }
        else if (trapdata.m_DataInfo.nFriend == 1)
        {
            m_FindLogic.Init(skillLogicManager.Instance().GetFriend_MaskLayerByPlayer(trapdata.m_Owner.layer));
            friends = m_FindLogic.Find(trapdata.m_Trans.gameObject, 0, trapdata.m_DataInfo.fDist, trapdata.m_DataInfo.fDegree);
        }
        else
        {
            m_FindLogic.Init(skillLogicManager.Instance().GetEnimy_MaskLayerByPlayer(trapdata.m_Owner.layer));
            enemys = m_FindLogic.Find(trapdata.m_Trans.gameObject, 0, trapdata.m_DataInfo.fDist, trapdata.m_DataInfo.fDegree);
        }

        // Checked only after the searches, so a missing skill logic makes the call return false
        // even when targets were found, and no buffs change.
        if (m_SkillLogic == null)
        {
            return false;
        }

        bool bResult = false;

        if (enemys != null)
        {
            // Runs before the hits so enemies that left the area lose their buffs and drop out of
            // m_Enemys. Enemies still in range stay recorded, which makes AddEnemyTrapBuff skip
            // them, while damage still lands on every found enemy on every call.
            CheckEenmysBuff(ref trapdata, enemys);

            int nSize = enemys.Count;
            if (nSize > 0)
            {
                foreach (GameObject obj in enemys)
                {
                    OnDamage(trapdata, obj, bActive);
                    AddEnemyTrapBuff(obj, ref trapdata, bActive);
                }

                // bUse is always true, so any found enemy makes the result true; friends likewise
                // count only when at least one was found.
                bResult |= bUse;
            }
        }

        if (friends != null)
        {
            CheckFriendsBuff(ref trapdata, friends);
            if (friends.Count > 0)
            {
                foreach (GameObject obj in friends)
                {
                    // Friends are restored by fDamagePer, the same field that scales the
                    // non-initial hit on enemies.
                    OnUsefulAdd(trapdata.m_DataInfo.fDamagePer, obj, bActive);
                    AddFriendTrapBuff(obj, ref trapdata, bActive);
                }
            }

            bResult |= friends.Count > 0;
        }

        return bResult;
    }

    /// <summary>
    /// Damage type 1 always hits with fDamagePer and fDamage, ignoring bActive and CanDoDamage.
    /// Other types first need CanDoDamage. They then use fFirstDam with no flat part on the
    /// triggering call (bActive), or fDamagePer plus fDamage otherwise, and a zero factor skips the
    /// hit.
    /// </summary>
    public virtual void OnDamage(TrapData trapdata, GameObject obj, bool bActive)
    {
        if (m_SkillLogic == null)
        {
            return;
        }
        // Binds the owner, its skill data and skill level before each target's damage is computed.
        m_SkillLogic.Init(null, null, trapdata.m_Owner, trapdata.m_SkillData, null, trapdata.m_SkillLevel);
        if (trapdata.m_DataInfo.nDamageType == 1)
        {
            m_SkillLogic.GetDamages(obj);
            m_SkillLogic.AdjustFinalDamage(trapdata.m_DataInfo.fDamagePer, trapdata.m_DataInfo.fDamage);
            bool bCK = m_SkillLogic.CheckCritical(obj);
            m_SkillLogic.OnDamage(obj, bCK);
        }
        else
        {
            if (!m_SkillLogic.CanDoDamage())
            {
                return;
            }
            m_SkillLogic.GetDamages(obj);
            if (bActive)
            {
                if (trapdata.m_DataInfo.fFirstDam == 0)
                {
                    return;
                }
                m_SkillLogic.AdjustFinalDamage(trapdata.m_DataInfo.fFirstDam, 0);
            }
            else
            {
                if (trapdata.m_DataInfo.fDamagePer == 0)
                {
                    return;
                }
                m_SkillLogic.AdjustFinalDamage(trapdata.m_DataInfo.fDamagePer, trapdata.m_DataInfo.fDamage);
            }

            bool bCK = m_SkillLogic.CheckCritical(obj);
            m_SkillLogic.OnDamage(obj, bCK);
        }
    }

    /// <summary>
    /// per is a percentage of the target's max health, and only objects with a PlayerController are
    /// affected. A Health that is the master player, or a player while the arena fight has not
    /// ended, is changed locally. Other targets with RoleData get a network request carrying the
    /// percentage instead.
    /// </summary>
    public virtual void OnUsefulAdd(float per, GameObject obj, bool bActive)
    {
        if (per <= 0)
        {
            return;
        }

        if (obj == null)
        {
            return;
        }

        PlayerController controller = obj.GetComponent<PlayerController>();
        if (controller)
        {
            Health health = obj.GetComponent<Health>();
            if (health && (health.IsMasterPlayer() || (!ArenaManager.MyArenaManager.pkEnd && health.m_IsPlayer)))
            {
                int max = (int)health.maxHealth;
                // Example: max 1000 and per 5 give add 50, and at health 980 the cap lowers add to
                // 20 so health lands exactly on max. The int casts truncate, so max 999 at per 2.5
                // gives 24.
                int add = (int)(max * per * 0.01f);
                if (health.health + add > max)
                {
                    add = max - (int)health.health;
                    health.OnDamage(add, -obj.transform.forward, -1, 7);
                }
                else
                {
                    health.OnDamage(add, -obj.transform.forward, -1, 7);
                }
                return;
            }

            RoleData tempRoleData = obj.GetComponent<RoleData>();
            if (tempRoleData != null)
            {
                // Sends the percentage rather than a computed amount, with the same type code 7
                // the local path passes to Health.OnDamage.
                NetSendTrapRecoverPlayer(tempRoleData.nPlayerId, per, 7);
            }
        }
    }
    private void NetSendTrapRecoverPlayer(int heroID, float percent, int nbeAttackType)
    {
        // The request is queued only when Game.Instance.IsMultiCopy() is true; otherwise nothing
        // is sent.
        if (Game.Instance.IsMultiCopy())
        {
            RaiseEventData raiseEventData = new RaiseEventData(216);
            // Hero id and attack type are cast to byte, keeping only their low 8 bits, while the
            // percent is stored as a float; the event is marked reliable before it is queued.
            raiseEventData.HashData.Add((byte)99, (byte)heroID);
            raiseEventData.HashData.Add((byte)90, percent);
            raiseEventData.HashData.Add((byte)88, (byte)nbeAttackType);
            raiseEventData.bReliable = true;
            EventDataQueue.Instance.EnRaiseData(raiseEventData);
        }
    }

    /// <summary>
    /// Adds buffs only the first time a target is seen during its stay. Membership in m_Enemys
    /// marks it, and CheckEenmysBuff removes it when it leaves. The triggering call (bActive)
    /// applies buffs 2 and 3 and later calls apply 0 and 1, skipping ids of zero or less.
    /// </summary>
    public virtual void AddEnemyTrapBuff(GameObject obj, ref TrapData trapdata, bool bActive)
    {
        if (obj == null)
        {
            return;
        }

        BuffManager buffManager = obj.GetComponent<BuffManager>();
        if (buffManager == null)
        {
            return;
        }
        bool exist = false;
        if (trapdata.m_Enemys != null)
        {
            exist = trapdata.m_Enemys.Contains(obj);
        }

        if (exist)
        {
            return;
        }

        // Recorded even when every buff id is zero, so later calls still skip this target until it
        // leaves.
        trapdata.m_Enemys.Add(obj);

        if (!bActive)
        {
            if (trapdata.m_DataInfo.nBuffId0 > 0)
            {
                buffManager.AddBuff(trapdata.m_DataInfo.nBuffId0);
            }

            if (trapdata.m_DataInfo.nBuffId1 > 0)
            {
                buffManager.AddBuff(trapdata.m_DataInfo.nBuffId1);
            }
        }
        else
        {
            if (trapdata.m_DataInfo.nBuffId2 > 0)
            {
                buffManager.AddBuff(trapdata.m_DataInfo.nBuffId2);
            }

            if (trapdata.m_DataInfo.nBuffId3 > 0)
            {
                buffManager.AddBuff(trapdata.m_DataInfo.nBuffId3);
            }
        }
    }

    /// <summary>
    /// Unlike enemies, friends are neither recorded nor buffed on the triggering call; they get
    /// FBuff0 and FBuff1 on the first later call that finds them.
    /// </summary>
    public virtual void AddFriendTrapBuff(GameObject obj, ref TrapData trapdata, bool bActive)
    {
        if (obj == null)
        {
            return;
        }

        BuffManager buffManager = obj.GetComponent<BuffManager>();
        if (buffManager == null)
        {
            return;
        }

        bool exist = false;
        if (trapdata.m_Friends != null)
        {
            exist = trapdata.m_Friends.Contains(obj);
        }

        if (exist)
        {
            return;
        }

        if (bActive)
        {
            return;
        }

        trapdata.m_Friends.Add(obj);

        if (trapdata.m_DataInfo.nFBuff0 > 0)
        {
            buffManager.AddBuff(trapdata.m_DataInfo.nFBuff0);
        }

        if (trapdata.m_DataInfo.nFBuff1 > 0)
        {
            buffManager.AddBuff(trapdata.m_DataInfo.nFBuff1);
        }
    }

    //当一个目标离开了陷阱效果范围，则移除触发的BUFF8
    public void CheckEenmysBuff(ref TrapData trapdata, List<GameObject> objList)
    {
        // Walks backward so Remove does not shift entries not yet visited. A recorded enemy
        // missing from objList loses all four buff ids, because which pair it received is not
        // tracked. Null entries are skipped and stay in the list.
        List<GameObject> enemys = trapdata.m_Enemys;
        if (enemys == null)
        {
            return;
        }
        if (enemys.Count <= 0)
        {
            return;
        }

        for (int i = enemys.Count - 1; i >= 0; --i)
        {
            GameObject enemy = enemys[i];
            if (enemy == null)
            {
                continue;
            }

            if (!objList.Contains(enemy))
            {
                BuffManager buffManager = enemy.GetComponent<BuffManager>();
                if (buffManager == null)
                {
                    return;
                }

                if (trapdata.m_DataInfo.nBuffId0 > 0)
                {
                    buffManager.DelBuff(trapdata.m_DataInfo.nBuffId0);
                }

                if (trapdata.m_DataInfo.nBuffId1 > 0)
                {
                    buffManager.DelBuff(trapdata.m_DataInfo.nBuffId1);
                }

                if (trapdata.m_DataInfo.nBuffId2 > 0)
                {
                    buffManager.DelBuff(trapdata.m_DataInfo.nBuffId2);
                }

                if (trapdata.m_DataInfo.nBuffId3 > 0)
                {
                    buffManager.DelBuff(trapdata.m_DataInfo.nBuffId3);
                }

                enemys.Remove(enemy);
            }
        }
    }

    //当一个目标离开了陷阱效果范围，则移除触发的BUFF8
    private void CheckFriendsBuff(ref TrapData trapdata, List<GameObject> objList)
    {
        // Same pass for friends, removing FBuff0 and FBuff1 from every recorded friend that the
        // latest search no longer found.
        List<GameObject> friends = trapdata.m_Friends;
        if (friends == null)
        {
            return;
        }
        if (friends.Count <= 0)
        {
            return;
        }

        for (int i = friends.Count - 1; i >= 0; --i)
        {
            GameObject friend = friends[i];
            if (friend == null)
            {
                continue;
            }

            if (!objList.Contains(friend))
            {
                BuffManager buffManager = friend.GetComponent<BuffManager>();
                if (buffManager == null)
                {
                    return;
                }

                if (trapdata.m_DataInfo.nFBuff0 > 0)
                {
                    buffManager.DelBuff(trapdata.m_DataInfo.nFBuff0);
                }

                if (trapdata.m_DataInfo.nFBuff1 > 0)
                {
                    buffManager.DelBuff(trapdata.m_DataInfo.nFBuff1);
                }

                friends.Remove(friend);
            }
        }
    }

    //删除BUFF
    public void DelAllBuff(ref TrapData trapdata)
    {
        // Strips every trap buff from all recorded enemies and friends, skipping null entries and
        // objects without a BuffManager. The m_Enemys and m_Friends lists themselves are not
        // cleared here.
        List<GameObject> enemys = trapdata.m_Enemys;
        List<GameObject> friends = trapdata.m_Friends;

        if (enemys != null)
        {
            if (enemys.Count > 0)
            {
                foreach (GameObject enemy in enemys)
                {
                    if (enemy == null)
                    {
                        continue;
                    }

                    {
                        BuffManager buffManager = enemy.GetComponent<BuffManager>();
                        if (buffManager == null)
                        {
                            continue;
                        }

                        if (trapdata.m_DataInfo.nBuffId0 > 0)
                        {
                            buffManager.DelBuff(trapdata.m_DataInfo.nBuffId0);
                        }

                        if (trapdata.m_DataInfo.nBuffId1 > 0)
                        {
                            buffManager.DelBuff(trapdata.m_DataInfo.nBuffId1);
                        }

                        if (trapdata.m_DataInfo.nBuffId2 > 0)
                        {
                            buffManager.DelBuff(trapdata.m_DataInfo.nBuffId2);
                        }

                        if (trapdata.m_DataInfo.nBuffId3 > 0)
                        {
                            buffManager.DelBuff(trapdata.m_DataInfo.nBuffId3);
                        }
                    }
                }
            }
        }

        if (friends != null)
        {
            if (friends.Count > 0)
            {
                foreach (GameObject friend in friends)
                {
                    if (friend == null)
                    {
                        continue;
                    }

                    {
                        BuffManager buffManager = friend.GetComponent<BuffManager>();
                        if (buffManager == null)
                        {
                            continue;
                        }

                        if (trapdata.m_DataInfo.nFBuff0 > 0)
                        {
                            buffManager.DelBuff(trapdata.m_DataInfo.nFBuff0);
                        }

                        if (trapdata.m_DataInfo.nFBuff1 > 0)
                        {
                            buffManager.DelBuff(trapdata.m_DataInfo.nFBuff1);
                        }
                    }
                }
            }
        }
    }
}
