/*
 * Returns itself to the object pool after m_LifeTime and, every m_Interval seconds until then,
 * damages each Health on the chosen layer inside a sphere around it. OnEnable and the m_Shooter
 * setter decide whether this instance deals damage at all.
 */
using UnityEngine;

/// <summary>
/// 땅에 생기는 버프
/// - Player 몬스터에게 데미지를 입힘
/// - Monst Player에게 데미지를 입힘
/// </summary>
public class LoopDamage : MonoBehaviour {

	public float m_LifeTime = 0f;
	public bool m_bPlayer = true;       // 데미지가 누구에게인가?

    public bool m_bCircle = true;       // 원형인가? 
    public float m_Radius = 5f;         // 반경

    public float m_Interval;            // 발동간격

    public int m_pow = 1;               // 타격력

	GameObject m_shooter = null;

	float m_NextTime = 0f;
	float m_EndTime = 0f;
	int m_layerMask = 0;

	bool m_MasterShoot = false;
	PlayerController m_Pcl = null;

	public int m_ShoujiEffectID = 0;

    /// <summary>
    /// Setting the shooter after the object is enabled also refreshes m_MasterShoot, so for player
    /// effects the order of enabling and assigning the shooter does not matter.
    /// </summary>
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
	

		m_NextTime = Time.time;
		// With the default m_LifeTime of 0 the end time equals the enable time, so the first
		// Update returns the object to the pool.
		m_EndTime = Time.time + m_LifeTime;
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

	// Update is called once per frame
	void Update () {

		if (Time.time >= m_EndTime) {
			ObjectPool.poolHandle.DestroyObject(gameObject);
			return;
		}


		if (Time.time >= m_NextTime) {
            if (m_bCircle)
            {
                CheckCircleDamage();
            }
            else
            {
                CheckLineDamage();
            }
			// Scheduling from the current time means a tick that lands late pushes later ticks
			// back, and an m_Interval of 0 checks every frame.
			m_NextTime = Time.time + m_Interval;
		}
	}


	/// <summary>
	/// 원형 데미지
	/// </summary>
	void CheckCircleDamage() {
		Collider[] cols = Physics.OverlapSphere(transform.position, m_Radius, m_layerMask);
		if (m_MasterShoot) {
			for (int i=0;i<cols.Length;i++) {
				Health theVictim = cols [i].collider.gameObject.GetComponent<Health> ();
				if (theVictim)
				{
					theVictim.m_Attacker = m_Shooter;
					int pow = m_pow;
					theVictim.OnDamage (pow, -transform.forward, m_ShoujiEffectID,0,0,0, -1, false);
				}
			}
		}
	}

	/// <summary>
	/// 직선 데미지
	/// </summary>
	void CheckLineDamage() {

    }
}
