/*
 * Damages objects touched by a ray from this object every m_Interval seconds while they stay in
 * it. Update casts the ray to refresh a target list, then drops targets unseen for m_Interval and
 * hurts the rest when due. A positive m_LifeTime returns the object to the pool when it ends.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One tracked target: OnWatchTime is when it is dropped unless the ray sees it again, and
/// DoHurtTime is when it may next be damaged.
/// </summary>
internal class LaserTarget {
    public float OnWatchTime = 0;
    public float DoHurtTime = 0;
    public GameObject TargetObj = null;
}

/// <summary>
/// 레이져 형태 루프 데미지
/// - Player 몬스터에게 데미지를 입힘
/// - Monst Player에게 데미지를 입힘
/// </summary>
public class LoopDamageLaser : MonoBehaviour {

	public float m_LifeTime = -1f;
	public bool m_bPlayer = true;       // 데미지가 누구에게인가?
    public float m_LaserLength = 10;

    public bool m_IgnoreY = true;        // 레이져가 x,z 평면만 연산.
    public float m_Interval;                // 발동간격
    List<LaserTarget> m_TargetList = new List<LaserTarget>();

    public int m_pow = 1;               // 타격력

	GameObject m_shooter = null;

	float m_EndTime = 0f;
	int m_layerMask = 0;

	bool m_MasterShoot = false;
	PlayerController m_Pcl = null;

	public int m_ShoujiEffectID = 0;

    int mi;
    int m_tick = 0;

    Vector3 m_v3;


    public GameObject m_Shooter
    {
        set
        {
            m_shooter = value;

            if (m_bPlayer && m_shooter != null)
            {
                m_Pcl = m_shooter.GetComponent<PlayerController>();
                if (m_Pcl)
                {
                    m_MasterShoot = m_Pcl.m_bIsMaster;
                }
            }
        }
        get
        {
            return m_shooter;
        }
    }

	void OnEnable() {
        m_tick = 0;
		// A zero or negative m_LifeTime leaves m_EndTime unused, so Update never returns the laser
		// to the pool.
		if (m_LifeTime > 0) {
			m_EndTime = Time.time + m_LifeTime;
		}
		m_MasterShoot = false;

		if (m_bPlayer) {
			m_layerMask = 1 << 9;

			if (m_Shooter) {
				m_Pcl = m_Shooter.GetComponent<PlayerController>();
				if (m_Pcl) {
					m_MasterShoot = m_Pcl.m_bIsMaster;
				}
			}
		}
		else {
			m_layerMask = 1 << 8;
			m_MasterShoot = true;
		}
	}

    void Update()
    {
        if (m_LifeTime > 0 && Time.time >= m_EndTime) {
            m_TargetList.Clear();
            ObjectPool.poolHandle.DestroyObject(gameObject);
			return;
		}

        if (m_MasterShoot)
        {

            if (m_tick == 0)
            {
                CheckLaserDamage();
            }
            else
            {
                m_tick++;
                if (m_tick >= 2)
                {
                    m_tick = 0;
                }
            }

            // Purge
            for (mi = m_TargetList.Count - 1; mi >= 0; mi--)
            {
                // Walking backwards lets entries be removed without skipping the next one. A
                // target dropped here is not damaged this frame even if its hurt time has passed.
                if (m_TargetList[mi].OnWatchTime <= Time.time)
                {
                    m_TargetList.Remove(m_TargetList[mi]);
                }
                else
                {
                    if (m_TargetList[mi].DoHurtTime <= Time.time)
                    {
                        DamageTarget(m_TargetList[mi].TargetObj);
                        // With m_Interval 0.5 and a target first seen at t=10, it is hurt at once
                        // and next at 10.5 if the ray keeps seeing it; if not, it is purged at
                        // 10.5 before that hit.
                        m_TargetList[mi].DoHurtTime = Time.time + m_Interval;
                    }
                }
            }
        }
	}


    // 타겟 찾기
    void CheckLaserDamage()
    {
        m_v3 = transform.forward;
        if (m_IgnoreY == true)
            m_v3.y = 0;

        {
            RaycastHit[] hits = Physics.RaycastAll(transform.position, m_v3, m_LaserLength, m_layerMask);
            for (int i = 0; i < hits.Length; i++)
            {
                AddTarget(hits[i].collider.gameObject);
            }
        }
	}


    
    // 타겟 추가
    void AddTarget(GameObject Obj)
    {
        // A target already in the list only has its watch time extended, so its hurt schedule is
        // kept and repeated scans never add duplicates.
        foreach (LaserTarget tgt in m_TargetList)
        {
            if (tgt.TargetObj == Obj)
            {
                // 시간갱신
                tgt.OnWatchTime = Time.time + m_Interval;
                return;
            }
        }

        LaserTarget nt = new LaserTarget();
        nt.OnWatchTime = Time.time + m_Interval;
        nt.DoHurtTime = 0;
        nt.TargetObj = Obj;
        m_TargetList.Add(nt);
    }

    // 실제 데미지 적용
    void DamageTarget(GameObject target)
    {
        if (!target)
            return;

        Health theVictim = target.GetComponent<Health>();
        if (theVictim)
        {
            // The attacker is only overwritten when a shooter exists, so an unset shooter keeps
            // the victim's previous attacker.
            if (m_Shooter)
            {
                theVictim.m_Attacker = m_Shooter;
            }
            int pow;

            pow = m_pow;

            theVictim.OnDamage(pow, -transform.forward, m_ShoujiEffectID, 0, 0, 0, -1, false);
        }
    }

}
