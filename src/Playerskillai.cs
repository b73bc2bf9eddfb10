/*
 * Runs an arena opponent or sidekick automatically. Start sorts the controller's first five skill
 * ids into two pools by their configured CastLevelInArena. FixedUpdate handles movement on every
 * physics step: it retargets, runs between two scene points when too close, chases when out of
 * range and stops when in range. DoAttack picks and casts a skill and re-invokes itself every
 * stepTime seconds. Both loops share m_target, m_targetHealth, the PlayerController's Target and
 * the static ArenaManager, which gets the PK result when a side dies or time runs out. DoAttack
 * only schedules itself, so its first call comes from outside this class.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Playerskillai : MonoBehaviour
{
    public PlayerController pCon;
    public Transform m_target = null;
    /// <summary>
    /// Setting the property also refreshes m_targetHealth, so the two stay paired. Assigning
    /// m_target directly skips this, which is why FixedUpdate fetches m_targetHealth itself when it
    /// is null.
    /// </summary>
    public Transform Target
    {
        get { return m_target; }
        set
        {
            m_target = value;
            if (m_target != null)
            {
                m_targetHealth = m_target.gameObject.GetComponent<Health>();
            }
            else
            {
                m_targetHealth = null;
            }
        }
    }

    public Health m_MyselfHealth = null;
    public Health m_targetHealth = null;

    /// <summary>
    /// Delay in seconds between DoAttack runs. Together with skillTime, a cast is attempted only on
    /// every fifth run with a target, so about every 2.5 seconds.
    /// </summary>
    private float stepTime = 0.5f;
    public int curSkill=0;
    public bool useSkill = false;
    /// <summary>
    /// Only the length of this array is read, by randGetMainSkill.
    /// </summary>
    public int[] mainSkills = { 10100, 10200, 10300 };
    public int[] allskills = { 10302, 10502, 10602, 10701, 10803, 10900 };
    // Use this for initialization
    void Start()
    {
        pCon = gameObject.GetComponent<PlayerController>();
        if (m_target != null)
        {
            m_targetHealth = m_target.gameObject.GetComponent<Health>();
        }
        m_MyselfHealth = gameObject.GetComponent<Health>();
        // The scene must contain objects named PositionA and PositionB; their positions become the
        // two waypoints FixedUpdate runs between.
        GameObject posA = GameObject.Find("PositionA");
        GameObject posB = GameObject.Find("PositionB");
        m_end = posA.transform.position;
        m_end2 = posB.transform.position;
        if (pCon != null)
        {
            // The AI's own ActionManager is handed to the controller when it is not the master, or
            // when it is a master flagged as a sidekick.
            if ((!pCon.m_bIsMaster) || (pCon.m_bIsMaster && pCon.m_bsidekick))
            {
                pCon.m_ActionManager = m_ActionManager;
            };
        }

        skillsconfig con = null;
        // Checks skill slots 0 to 4 of the controller. Ids missing from skillsconfig.dic are
        // skipped. CastLevelInArena 1 goes to the first pool, which is tried in order; any other
        // value goes to the second pool, which is sampled at random.
        for (int i = 0; i < 5; i++)
        {
            if (skillsconfig.dic.TryGetValue(pCon.m_Skills[i], out con))
            {
                if ((int)con.CastLevelInArena == 1)
                {
                    m_FirstSkills.Add(con.SkillID);
                }
                else
                {
                    m_SecondSkills.Add(con.SkillID);
                }
            }
        }
    }
    IEnumerator DoWork(float time)
    {
        while (true)
        {
            if (useSkill == false)
            {
                yield return new WaitForSeconds(time);
            }

            if (m_target != null)
            {
                pCon.Target = m_target.gameObject;
                Vector3 dir = -gameObject.transform.position + m_target.position;
                int curSkill = 0;
                float dis = Vector3.Distance(gameObject.transform.position, m_target.position);
               
                if (dis >= 0.1f)
                {
                    pCon.SetFaceDir(dir);
                    gameObject.transform.LookAt(m_target.position);
                }

                curSkill = randGetSkill();
                if (!pCon.Can_Use_Skill(curSkill))
                {
                    curSkill = pCon.m_Skills[randGetMainSkill()];
                }

                pCon.SetSkillId(curSkill);
                useSkill = false;
                pCon.BeginAction();
            }
            yield return new WaitForSeconds(time);
        }
    }
    int skillTime = 0;
    /// <summary>
    /// Every path re-invokes DoAttack after stepTime except own death and arena timeout, which
    /// report the result and stop the loop.
    /// </summary>
    public void DoAttack()
    {
        // Waits until both health components are known and retries on the next step.
        if (m_MyselfHealth == null || m_targetHealth == null)
        {
            Invoke("DoAttack", stepTime);
            return;
        }
        // A non-sidekick opponent that is not the local hero publishes its HP, truncated to int,
        // to the arena manager.
        if (!m_MyselfHealth.m_bIsSidekick && gameObject != Hero.MyHero.heroObj)
        {
            ArenaManager.MyArenaManager.m_nLeftHP = (int)m_MyselfHealth.health;
        }

        // On own death, every reference to this object held by the hero, the hero's pet AI, the
        // sidekick and the sidekick's pet is cleared. This keeps them from aiming at a dead object
        // before the pet is destroyed, the kill is counted and the result is sent.
        if (m_MyselfHealth.health == 0)
        {
            if (Hero.MyHero.m_Controller.Target == gameObject)
            {
                Hero.MyHero.m_Controller.Target = null;
            }

            if ((Hero.MyHero.m_Controller.PetOutside != null) && (Hero.MyHero.m_Controller.PetOutside.m_Ai.m_MonsterTarget == gameObject.transform))
            {
                Hero.MyHero.m_Controller.PetOutside.m_Ai.m_MonsterTarget = null;
            }

            if (ArenaManager.MyArenaManager.m_Sidekick != null)
            {
                if (ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.Target == gameObject)
                {
                    ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.Target = null;
                }

                if ((ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.PetOutside != null) && (ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.PetOutside.m_Ai.m_MonsterTarget == gameObject.transform))
                {
                    ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.PetOutside.m_Ai.m_MonsterTarget = null;
                }
            }

            pCon.DestroyPet();

            // 统计自己击杀人数（不算异身）;
            if (!m_MyselfHealth.m_bIsSidekick && gameObject != Hero.MyHero.heroObj)
            {
                ArenaManager.MyArenaManager.m_nKilledPlayer++;
            }

            // 发送战斗结果;
            ArenaManager.MyArenaManager.SendPkResult();

            return;
        }
        else if (gameObject.layer == 9)
        {
            if (Target != null)
            {
                if (m_targetHealth.health <= 0)
                {
                    Target = null;
                }
            }
            else if (Hero.MyHero.myRoleData.HP > 0)
            {
                Target = Hero.MyHero.heroObj.transform;
            }
        }
        else
        {
            if ((ArenaManager.MyArenaManager.m_Sidekick != null) && (ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.Target == null))
            {
                ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.Target = gameObject;
            }
        }

        // The arena timer has run out: targets are cleared, the result is sent and the loop ends
        // without rescheduling.
        if (ArenaManager.MyArenaManager.m_fPKLeftTime <= 0)
        {
            m_target = null;
            pCon.Target = null;
            ArenaManager.MyArenaManager.SendPkResult();
            return;
        }

        if (m_target != null)
        {
            if (pCon.Target == null)
            {
                pCon.Target = m_target.gameObject;
            }

            Vector3 cur = m_target.position;
            cur.y = gameObject.transform.position.y;

            Vector3 dir = -gameObject.transform.position + cur;
            // The raw 3D distance, including height, is what gets compared with the skill range
            // below.
            float dis = Vector3.Distance(gameObject.transform.position, m_target.position);

            // skillTime counts 1, 2, 3, 4 on the skipped runs and resets on the fifth run, which
            // goes on to cast.
            if (skillTime > 3)
            {
                skillTime = 0;
            }
            else
            {
                skillTime++;
                Invoke("DoAttack", stepTime);
                return;
            }

            // A skill already in progress is not interrupted.
            if (pCon.m_Cmd == PlayerCommond.ePC_skill)
            {
                Invoke("DoAttack", stepTime);
                return;
            }

            // randGetSkill returns 0 when nothing is castable, so this run waits.
            curSkill = randGetSkill();
            if (curSkill == 0)
            {
                Invoke("DoAttack", stepTime);
                return;
            }

            // curSkill comes from pools built from skillsconfig.dic keys, so the lookup succeeds.
            // A Distance of -1 skips the range, cooldown and MP checks below.
            float distance = (float)skillsconfig.dic[curSkill].Distance;
            if (distance != -1)
            {
                // Only skills with nFriendType -1 need the target within Distance. For example, a
                // 6-unit skill against a target 7 units away waits.
                if ((int)skillsconfig.dic[curSkill].nFriendType == -1 && dis > distance)
                {
                    Invoke("DoAttack", stepTime);
                    return;
                }

                if (!pCon.Can_Use_Skill(curSkill) || !pCon.IsMPEnoughById(curSkill))
                {
                    Invoke("DoAttack", stepTime);
                    return;
                }
            }

            if (skillsconfig.dic.ContainsKey(curSkill))
            {
                // Aim point: SelectPos 1 skills aim at the target, or at self without one.
                // Otherwise role type 2 aims 1 unit above the target's position (a target at y 0
                // gives y 1), and any other role type aims at itself.
                if ((int)skillsconfig.dic[curSkill].SelectPos == 1)
                {
                    if (pCon.Target != null)
                    {
                        pCon.targetPos = pCon.Target.transform.position;
                    }
                    else
                    {
                        pCon.targetPos = gameObject.transform.position;
                    }
                }
                else
                {
                    if (pCon.mRoleData.RoleType == 2)
                    {
                        if (pCon.Target != null)
                        {
                            pCon.targetPos = pCon.Target.transform.position;
                            Vector3 targetpos1 = pCon.targetPos;
                            targetpos1.y = pCon.Target.transform.position.y + 1.0f;
                            pCon.targetPos = targetpos1;
                        }
                        else
                        {
                            pCon.targetPos = gameObject.transform.position;
                        }
                    }
                    else
                    {
                        pCon.targetPos = gameObject.transform.position;
                    }
                }
            }

            // targetPos is set before the cast command. SelectPos 1 skills then also receive the
            // target position through DoSkillPosSelect.
            pCon.CmdSkillsById(curSkill);
            if (skillsconfig.dic.ContainsKey(curSkill))
            {
                if ((int)skillsconfig.dic[curSkill].SelectPos == 1)
                {
                    if (pCon.Target != null)
                    {
                        pCon.DoSkillPosSelect(pCon.Target.transform.position);
                    }
                }
            }
        }
        Invoke("DoAttack", stepTime);
    }

    /// <summary>
    /// following and followstarttime delay a chase until the target has stayed out of range for
    /// more than a second. opobj holds the controller's target while the AI runs away from a target
    /// that is too close.
    /// </summary>
    bool following = false;
    float followstarttime = 0.0f;
    public Vector3 m_end = Vector3.zero;
    public Vector3 m_end2 = Vector3.zero;
    private GameObject opobj = null;

    /// <summary>
    /// FixedUpdate returns early until both health components exist. If this AI has no target of
    /// its own, it adopts the controller's target.
    /// </summary>
    void FixedUpdate()
    {
        if (m_MyselfHealth == null)
        {
            m_MyselfHealth = gameObject.GetComponent<Health>();
            if (m_MyselfHealth == null)
            {
                return;
            }
        }

        if ((m_target == null) && (pCon.Target != null))
        {
            m_target = pCon.Target.transform;
        }

        if (m_targetHealth == null)
        {
            if (m_target != null)
            {
                m_targetHealth = m_target.gameObject.GetComponent<Health>();
            }

            if (m_targetHealth == null)
            {
                return;
            }
        }

        // Own death is handled by DoAttack; here movement simply stops.
        if (m_MyselfHealth.health == 0)
        {
            return;
        }

        // The target has died: the AI drops it, resets the controller and reports the result.
        // Because Target was just cleared, a layer 9 object then falls through to picking the hero
        // while the hero's HP is above zero.
        if (m_targetHealth.health == 0)
        {
            Target = null;
            pCon.Target = null;
            // 让机器人回到正常状态;
            pCon.EndOfCmd();
            ArenaManager.MyArenaManager.SendPkResult();
            if (gameObject.layer == 9)
            {
                if (Target != null)
                {
                    if (m_targetHealth.health <= 0)
                    {
                        Target = null;
                    }
                }
                else if (Hero.MyHero.myRoleData.HP > 0)
                {
                    Target = Hero.MyHero.heroObj.transform;
                    pCon.Target = Target.gameObject;
                }
            }
            return;
        }

        if ((gameObject.layer == 9) && (ArenaManager.MyArenaManager.m_Sidekick != null) && (ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.Target == null))
        {
            ArenaManager.MyArenaManager.m_Sidekick.m_AttrData.m_Controller.Target = gameObject;
        }

        if (m_target == null)
        {
            return;
        }

        if ((m_target != null) && (pCon.Target == null))
        {
            pCon.Target = m_target.gameObject;
        }

        // The master flag is cleared on every step that reaches this point with a target.
        if (pCon.m_bIsMaster)
            pCon.m_bIsMaster = false;

        Vector3 pos = m_target.position;
        pos.y = gameObject.transform.position.y;

        Vector3 dir = -gameObject.transform.position + pos;

        float dis = Vector3.Distance(gameObject.transform.position, m_target.position);

        // The engage range is the Distance of the first basic attack. Ranges above 10 shrink by 5,
        // so 12 becomes 7 while 8 stays 8.
        float distance = (float)skillsconfig.dic[pCon.m_Attacks[0]].Distance;
        if (distance > 10.0f)
        {
            distance -= 5;
        }

        // Within 1 unit, the AI stashes the target in opobj, clears the controller's target and
        // runs to m_end. Once within 1 unit of m_end, the waypoints swap, so it heads back to the
        // other point.
        if (dis < 1)
        {
            if ((pCon.m_Cmd != PlayerCommond.ePC_skill) || ((pCon.m_Cmd == PlayerCommond.ePC_skill) && pCon.CanMoveDuringSkill()))
            {
                float disend = Vector3.Distance(gameObject.transform.position, m_end);
                opobj = pCon.Target;
                pCon.Target = null;
                if (disend < 1)
                {
                    Vector3 temp = m_end;
                    m_end = m_end2;
                    m_end2 = temp;
                }

                pCon.PlayerNoramlRun(m_end);
            }
        }

        // Back inside range with a stashed target, the AI restores the target and calls MouseDown
        // to re-engage.
        if ((dis >= 1) && (dis < distance) && opobj != null)
        {
            pCon.Target = opobj;
            opobj = null;
            pCon.MouseDown();
            following = false;
        }

        // The first out-of-range step only starts the timer. Running toward the target at its own
        // height begins once more than 1 second has passed.
        if (dis > distance)
        {
            if (!following)
            {
                following = true;
                followstarttime = Time.time;
            }
            else
            {
                if (Time.time - followstarttime > 1.0f)
                {
                    if ((pCon.m_Cmd != PlayerCommond.ePC_skill) || ((pCon.m_Cmd == PlayerCommond.ePC_skill) && pCon.CanMoveDuringSkill()))
                    {
                        pCon.PlayerNoramlRun(new Vector3(m_target.position.x, gameObject.transform.position.y, m_target.position.z));
                    }
                }
            }
        }
        else
        {
            following = false;
        }

        // In range, running and with nothing stashed, the AI stops moving and ends the command.
        if ((dis <= distance) && pCon.m_Cmd == PlayerCommond.ePC_run && (opobj == null))
        {
            pCon.EndOfCmd();
            pCon.StopMove();
            following = false;
        }
    }

    private void FixUpdate()
    {
    }

    List<int> m_FirstSkills = new List<int>();
    List<int> m_SecondSkills = new List<int>();
    ActionManager m_ActionManager = new ActionManager();
    /// <summary>
    /// Walks the first pool in order and returns the first skill whose Distance is not -1 and which
    /// passes Can_Use_Skill and IsMPEnoughById. Failing that, it draws one random second-pool skill
    /// (Random.Range over 0 to Count-1) and returns it only if it passes the same checks. Otherwise
    /// it returns 0, with no second draw.
    /// </summary>
    private int randGetSkill()
    {
        int skillid = 0;
        float skilldistance = 0.0f;
        for (int i = 0; i < m_FirstSkills.Count; i++)
        {
            skillid = m_FirstSkills[i];
            if (skillid == 0)
            {
                continue;
            }
            skilldistance = (float)skillsconfig.dic[skillid].Distance;
            if (skilldistance != -1)//不是普通攻击
            {
                if (!pCon.Can_Use_Skill(skillid))
                {
                    continue;
                }

                if (!pCon.IsMPEnoughById(skillid))
                {
                    continue;
                }
                return skillid;
            }
        }

        if (m_SecondSkills.Count > 0)
        {
            int rate = Random.Range(0, m_SecondSkills.Count);
            skillid = m_SecondSkills[rate];
            skilldistance = (float)skillsconfig.dic[skillid].Distance;

            if (skilldistance != -1)
            {
                if (!pCon.Can_Use_Skill(skillid))
                {
                    return 0;
                }
                if (!pCon.IsMPEnoughById(skillid))
                {
                    return 0;
                }
                return skillid;
            }
        }
        return 0;
    }

    public int nOcType = 1;

    /// <summary>
    /// Returns a slot index, not a skill id. Random.Range(int, int) excludes its upper bound, so
    /// with three mainSkills entries it yields 0 or 1.
    /// </summary>
    private int randGetMainSkill()
    {
        int skillid = Random.Range(0, mainSkills.Length - 1);
        return skillid;
    }
}
