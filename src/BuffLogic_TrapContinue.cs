/*
 * Each activation lays a trap at the owner's position. Any tracked trap within 0.5 units is first
 * cleaned up and returned to the pool. Then prefab nParam0 is spawned, turned to face like the
 * owner, recorded in m_TrapList and initialised with nParam1 and the buff's skill.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//持续伤害陷阱
public class BuffLogic_TrapContinue: BuffLogic
{
    public BuffLogic_TrapContinue()
    {
        nLogicID = 8;
    }
    public override void ActiveLogic(ref LogicData logicData, PlayerController pCon = null)
    {
        if (logicData.m_buffData == null || pCon == null)
            return;

        Vector3 curPos = logicData.m_Myself.transform.position;
        foreach(GameObject obj in logicData.m_TrapList)
        {
            if (obj == null)
                continue;
            float fdis = Vector3.Distance(obj.transform.position, curPos);
            if (fdis <= 0.5f)
            {
                Trap tp = obj.GetComponent<Trap>();
                if (tp != null)
                {
                    // The trap's start effect is destroyed directly rather than pooled.
                    if (tp.m_TrapData.effectStart != null)
                        GameObject.Destroy(tp.m_TrapData.effectStart);

                    tp.Clean();
                }
                ObjectPool.poolHandle.DestroyObject(obj, false);
                // Only the first trap close enough is removed on each activation.
                break;
            }
        }

        //生成陷阱
        KeyPrefab kp = PrefabInstance.Instance.FindTrapPrefab(logicData.m_buffData.nParam0);
        GameObject tarGo = ObjectPool.poolHandle.CreateObject(kp.m_prefab, curPos, Quaternion.identity);
        if (tarGo)
        {
            logicData.m_TrapList.Add(tarGo);
            tarGo.transform.rotation = logicData.m_Myself.transform.rotation;
            Trap tp = tarGo.GetComponent<Trap>();
            if (tp)
            {
                // Init, InitSkill and InitLogic run before Active switches the trap on.
                tp.Init(logicData.m_buffData.nParam1);
                tp.InitSkill(logicData.m_Myself, logicData.m_skillData, null);
                tp.InitLogic();
                tp.Active(true);
            }
        }
    }
}
