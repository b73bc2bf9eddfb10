/*
 * Breakable scene object: OnBroken rolls a weighted outcome, runs it and plays the break
 * animation, and BrokenAniEnd then signals a DestroyObject component to remove the object. The
 * four probability fields are weights, and Random.Range(0, total) has an exclusive upper bound.
 * With none 50, drop 20, damage 20 and buff 10, an index of 0-19 drops items, 20-39 deals damage,
 * 40-49 adds a buff and 50-99 does nothing. If all four weights are zero, the roll is 0 and
 * nothing happens. Damage and buff use the same find logic and m_DamageRadius; drops go to the
 * server when online and connected, otherwise to the local drop table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景中可破坏的物件
/// </summary>
public class SceneWidget : AnimateMsgAccepter
{
    /// <summary>
    /// 无相应时间的概率
    /// </summary>
    public int m_NoneProbabilty;
    /// <summary>
    /// 特殊效果掉落的概率
    /// </summary>
    public int m_DropProbability;
    /// <summary>
    /// 特殊效果伤害的概率
    /// </summary>
    public int m_DamageProbability;
    /// <summary>
    /// 特殊效果buff概率
    /// </summary>
    public int m_BuffProbability;
    /// <summary>
    /// 物品掉落的组ID
    /// </summary>
    public int m_DropId;
    /// <summary>
    /// 造成伤害值
    /// </summary>
    public int m_DamageValue;
    /// <summary>
    /// 造成伤害范围，当做技能范围
    /// </summary>
    public int m_DamageRadius;
    /// <summary>
    /// 范围寻找玩家
    /// </summary>
    public int m_FindLogicId;
    /// <summary>
    /// 附加的buff效果ID
    /// </summary>
    public int m_BuffId;
    /// <summary>
    /// 伤害特殊效果
    /// </summary>
    public GameObject m_DamageEffect;
    /// <summary>
    /// buff特殊效果
    /// </summary>
    public GameObject m_BuffEffect;
    /// <summary>
    /// 可以破坏动作
    /// </summary>
    public int m_BrokenAniId;
    /// <summary>
    /// 碰撞是否掉落物品动作
    /// </summary>
    [HideInInspector]
    public int m_StrikedAniId;
    /// <summary>
    /// 击中时预制
    /// </summary>
    [HideInInspector]
    public GameObject m_StrikedEffect;

    PlayerAnimation m_Animation;
    TargetsFindLogic m_FindLogic;
    Health m_Health;
    DestroyObject m_DestroyObject;
    int m_StopAniId;
    /// <summary>
    /// Caches the components the break flow needs; Start must have run before OnBroken or
    /// BrokenAniEnd, or the cached references are still null.
    /// </summary>
    private void Start()
    {
        //获取身上所有脚本
        m_Animation = GetComponent<PlayerAnimation>();
        // Looked up once by m_FindLogicId; DoDamage and DoBuff return early when this is null.
        m_FindLogic = FindLogicManager.Instance().GetLogicByID(m_FindLogicId);
        m_Health = GetComponent<Health>();
        m_DestroyObject = GetComponent<DestroyObject>();
        // A DestroyObject that removes this gameObject is added when missing, so BrokenAniEnd has
        // something to signal.
        if (m_DestroyObject == null)
        {
            m_DestroyObject = this.gameObject.AddComponent<DestroyObject>();
            m_DestroyObject.objectToDestroy = gameObject;
        }
        //设置基础动作
        if (m_Animation != null)
            m_Animation.SetAniState(m_StopAniId, false, false);
    }
    /// <summary>
    /// 碰撞时处理
    /// </summary>
    public void OnStrike()
    {
    }
    /// <summary>
    /// 破坏
    /// </summary>
    public void OnBroken()
    {
        //基础概率
        int iProbabilityIndex = Random.Range(0, m_NoneProbabilty + m_DropProbability + m_DamageProbability + m_BuffProbability);
        //掉落
        if (iProbabilityIndex < m_DropProbability)
            DoDropItem();
        //伤害
        else if (iProbabilityIndex < m_DropProbability + m_DamageProbability)
            DoDamage();
        //buff
        else if (iProbabilityIndex < m_DropProbability + m_BuffProbability + m_DamageProbability)
            DoBuff();
        //设置破坏动作
        if (m_Animation != null)
            m_Animation.SetAniState(m_BrokenAniId, false, false);
    }
    /// <summary>
    /// 破坏动作
    /// </summary>
    public void BrokenAniEnd()
    {
        // Null here only if Start has not run yet.
        if (m_DestroyObject != null)
            m_DestroyObject.OnSignal();
    }
    /// <summary>
    /// 处理伤害
    /// </summary>
    void DoDamage()
    {
        //尝试寻找范围内玩家
        if (m_FindLogic == null)
            return;
        // The logic comes from FindLogicManager rather than being created here, so it is
        // initialised again before every search, with the same arguments DoBuff uses.
        m_FindLogic.Init(256, null, false);
        // The search is centred on this object with m_DamageRadius, which DoBuff also uses as its
        // radius.
        List<GameObject> findObj = m_FindLogic.Find(gameObject, 0, m_DamageRadius, 0f);
        if (findObj == null)
            return;

        foreach (var obj in findObj)
        {
            // The list can hold null entries, which are skipped.
            if (obj == null)
                continue;
            //这里只是大概用到 伤害障碍物的伤害计算的时候没有添加公式化型的 所以这里根据实际情况添加到BeAttackAbleObj中
            Health health = obj.GetComponent<Health>();
            // Only objects with a Health component are hurt; the hit direction is this widget's
            // forward vector, and the amount is the flat m_DamageValue.
            if(health)
                health.OnDamage(m_DamageValue, transform.forward, 0, health.GetBeAttackType(), 0, 0, -1, false);
        }

        //添加特殊效果
        if (m_DamageEffect != null)
        {
            // The damage effect is taken from the object pool at the widget's position with no
            // rotation.
            GameObject obj = ObjectPool.poolHandle.CreateObject(m_DamageEffect, transform.position,  Quaternion.identity);
            AutoDestroy destroy = obj.GetComponent<AutoDestroy>();
            // Ensures the spawned effect carries an AutoDestroy component.
            if(destroy == null)
                obj.AddComponent<AutoDestroy>();
        }
    }
    /// <summary>
    /// 处理buff
    /// </summary>
    void DoBuff()
    {
        //尝试寻找范围内玩家
        if (m_FindLogic == null)
            return;
        m_FindLogic.Init(256, null, false);
        List<GameObject> findObj = m_FindLogic.Find(gameObject, 0, m_DamageRadius, 0f);
        // The search has already run by this point; with no buff ID configured, neither buffs nor
        // the buff effect are applied.
        if (findObj == null || m_BuffId <= 0)
            return;

        foreach (var obj in findObj)
        {
            if (obj == null)
                continue;
            
            // Each non-null object found gets m_BuffId through its BuffManager.
            BuffManager buffMgr = obj.GetComponent<BuffManager>();
            buffMgr.AddBuff(m_BuffId, null);
        }

        //添加特殊效果
        if (m_BuffEffect != null)
            ObjectPool.poolHandle.CreateObject(m_BuffEffect, transform.position, Quaternion.identity);
    }
    /// <summary>
    /// 处理物品掉落
    /// </summary>
    void DoDropItem()
    {
        // Online and connected, the server is asked for the drop of m_DropId at the current copy
        // level; otherwise the drop is resolved locally.
        if (Game.Instance.m_GameMode == GameMode.MODE_NET && Game.Instance.Connected)
        {
            int iCurrentLevel = CopyManager.MyCopyManager.m_nCurrentCopyLevel;
            NetLogic.Instance.AskDropItem(m_DropId, iCurrentLevel, transform.position);
        }
        else
        {
            // ItemDroppor gives an ArrayList whose elements the foreach casts to int item IDs,
            // each dropped at the widget's position.
            ArrayList drops = GameConfig.Instance.DropMgr.ItemDroppor(m_DropId);
            //进行掉落
            foreach (int item in drops)
                DropRuleManager.DropItem(item, transform.position);
        }
        
    }
}
