/*
 * Base class for buff behaviours: each subclass sets its own nLogicID and overrides only the hooks
 * it needs. Callers pass the buff's per-instance LogicData, sometimes by ref so that a hook can
 * change counters or limits stored in it. The defaults here are neutral: no value change, every
 * action allowed, one use, no damage limit reached and any incoming buff accepted.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuffLogic
{
    public int nLogicID;
    public BuffLogic()
    {
        // Subclass constructors overwrite this with their own id.
        nLogicID = 0;
    }

    public virtual void InitData(int nId, GameObject attacker, GameObject self, int skillId)
    {
    }
    public virtual void ActiveLogic(ref LogicData logicData, PlayerController pCon = null)
    {
    }

    public virtual float FixValue(ref LogicData logicData, int nType, float fBase,int ncount = 0, int nSKillid = -1)
    {
        return 0.0f;
    }


    public virtual bool CanDoAction(LogicData logicData, BUFF_LIMIT limitType)
    {
        return true;
    }

    public virtual void ActiveOnce(ref LogicData logicData, PlayerController pCon = null) { }
    public virtual void BeforeDisappear(LogicData logicData) { }
    public virtual float BuffResilience(LogicData logicData, GameObject obj)
    {
        return 0.0f;
    }
    public virtual bool Check(LogicData logicData, int skillid,int ncount)
    {
        return false;
    }

    public virtual int BuffUseTimes(LogicData logicData)
    {
        return 1;
    }

    public virtual void SetDamageLimit(ref LogicData logicData, float fDa)
    {
        // Only stores the given value; subclasses may compute their own limit instead.
        logicData.m_DamageLimit = fDa;
    }

    public virtual bool DamageLimit(LogicData logicData)
    {
        return false;
    }
    public virtual bool buffimmunology(int nBuffid, LogicData data)
    {
        // True means the incoming buff is allowed to land.
        return true;
    }

    public virtual void SetCanKeepOutCount(ref LogicData logicData) { }
}
