/*
 * Fades out level geometry that blocks the view of the local player. Each physics step, a ray from
 * the camera toward the player, limited to the player's distance and to layer 17, finds the first
 * blocking collider. That object gets a FadeOut message and the one hidden before it gets FadeIn.
 * The hidden object is held in a static field shared by all instances.
 */
using UnityEngine;

public class CameraTransparent : MonoBehaviour
{
    /// <summary>
    /// Never cleared, so while nothing blocks the view, FadeIn goes to the last hidden object on
    /// every step. Hitting the same object again sends FadeIn and then FadeOut in one step.
    /// </summary>
    private static GameObject s_TpGo = null;
    Ray ray;
	// Use this for initialization
	void Start()
	{
       
	}

    private void onOpStateChanged(Hero.OPERATER_STATES status)
    {
        if(status == Hero.OPERATER_STATES.NONE)
        {
            UpdateTranspaprent();
        }
    }

    void OnDestroy()
    {
       
    }

    void ShowGo()
    {
        // Adds WallTransparent if it is absent, so the message has a receiver.
        WallTransparent trans = s_TpGo.GetComponent<WallTransparent>();
        if(null == trans)
        {
            trans = s_TpGo.AddComponent<WallTransparent>();
        }
        s_TpGo.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
    }

    void HideGo()
    {
        WallTransparent trans = s_TpGo.GetComponent<WallTransparent>();
        if(null == trans)
        {
            trans = s_TpGo.AddComponent<WallTransparent>();
        }
        s_TpGo.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
    }

    void UpdateTranspaprent()
    {
        if (null != RoleTransformDict.Instance.m_LocalPlayerTrans)
        {
            ray.direction = RoleTransformDict.Instance.m_LocalPlayerTrans.position - transform.position;
            ray.origin = transform.position;

            RaycastHit hitinfo;

            if (Physics.Raycast(ray, out hitinfo, Vector3.Distance(RoleTransformDict.Instance.m_LocalPlayerTrans.position, transform.position), 1 << 17))
            {
                if (null != s_TpGo)
                {
                    ShowGo();
                }
                s_TpGo = hitinfo.collider.gameObject;
                if (null != s_TpGo)
                {
                    HideGo();
                }
            }
            else
            {
                if (null != s_TpGo)
                {
                    ShowGo();
                }
            }
        }
    }
	
    void FixedUpdate()
    {
        UpdateTranspaprent();
    }
}
