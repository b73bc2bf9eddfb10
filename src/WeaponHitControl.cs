/*
 * Deals a fixed 1 damage to each Health on the monster layer that enters this object's trigger.
 * This happens only between OnStartFire and OnStopFire, which set and clear m_isAttack.
 */
using UnityEngine;

public class WeaponHitControl : MonoBehaviour
{
    bool m_isAttack = false;

    void Start()
    {

    }
    public void OnStartFire()
    {
        m_isAttack = true;
    }
    public void OnStopFire()
    {
        m_isAttack = false;
    }
    void OnTriggerEnter(Collider Other)
    {
        if (m_isAttack == false)
        {
            return;
        }
        if (Other.gameObject.layer == IntDefine.LAYER_Monster)
        {
            Health target = Other.gameObject.GetComponent<Health>();
            if (target)
            {
                target.OnDamage(1, -(transform.forward), 0, 0, 0, 0, -1);
            }
        }
    }
}
