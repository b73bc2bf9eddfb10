/*
 * Keeps this object at its starting height, directly over the local player's x and z each frame.
 * While no player is registered, it retries the lookup and skips that frame.
 */
using UnityEngine;

public class Radar : MonoBehaviour
{
    Transform m_playerTrans;
    Transform m_mainTransform;
    Vector3 m_tmpV3;
	// Use this for initialization
	void Start ()
    {
        m_playerTrans = RoleTransformDict.Instance.m_LocalPlayerTrans;
        m_mainTransform = GetComponent<Transform>();
        m_tmpV3.y = m_mainTransform.position.y;
    }
	
	void LateUpdate ()
    {
        if (m_playerTrans == null)
        {
            m_playerTrans = RoleTransformDict.Instance.m_LocalPlayerTrans;
            return;
        }
        m_tmpV3.x = m_playerTrans.position.x;
        m_tmpV3.z = m_playerTrans.position.z; 
        m_mainTransform.position = m_tmpV3;
    }
}
