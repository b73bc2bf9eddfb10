using UnityEngine;
#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public enum WEAPON_TYPE
{
    WT_SWORD,
    WT_BOW,
    WT_STAFF,
    WT_UNARM,
};
#endif

[System.Serializable]
public class SimpleEffectInfo
{
    public int m_nId = 0;
    public GameObject m_Effect;
};

// 武器的状态
public class WeaponInf : MonoBehaviour
{
    public WEAPON_TYPE m_Weanpon_Type = WEAPON_TYPE.WT_SWORD;
    public int m_ShoujiEffectID;            // 武器的技击Effect，暂时使用普通攻击的
    void Start()
    {
    }

    /// <summary>
    /// Pauses the local player's attack animation while the weapon is inside a Stun object, so the
    /// swing seems to stick.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.collider.gameObject.tag == "Stun")
        {
            // This always acts on the local player, even when another player's weapon touches the
            // object.
            PlayerController pc = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
            if (pc.m_Cmd == PlayerCommond.ePC_attack)
            {
                pc.AttackAniPause();
                UTools.__LogInfo("Enter");
            }
        }
    }

    /// <summary>
    /// Resumes only if the player is still attacking, otherwise the animation stays as it is.
    /// </summary>
    void OnCollisionExit(Collision other)
    {
        if (other.collider.gameObject.tag == "Stun")
        {
            PlayerController pc = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
            if (pc.m_Cmd == PlayerCommond.ePC_attack)
            {
                pc.AttackAniContinue();
                UTools.__LogInfo("Exit");
            }
        }
    }
}
