using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the objects a skill, trap or buff reaches: those on the layers of the find mask whose
/// colliders lie within the distance of the finder. Logic 1 keeps only those in front of the finder
/// within the sector whose half angle has the given cosine; logic 2 takes the whole circle; logic 0
/// takes only the target it was given, when that target is in reach.
/// </summary>
public class TargetsFindLogic
{
    public const int FIND_TARGET = 0;
    public const int FIND_SECTOR = 1;
    public const int FIND_CIRCLE = 2;

    public int nLogicID;

    protected int m_nFindLayer;
    protected Transform m_Target;

    public TargetsFindLogic(int id)
    {
        nLogicID = id;
    }

    /// <summary>
    /// Sets the layer mask and the current target; the last flag is accepted for the callers that
    /// pass it and changes nothing here.
    /// </summary>
    public void Init(int layerMask, Transform target = null, bool bFlag = false)
    {
        m_nFindLayer = layerMask;
        m_Target = target;
    }

    public void SetFindLayer(int layerMask)
    {
        m_nFindLayer = layerMask;
    }

    /// <summary>
    /// The objects in reach of obj, nearest first, never obj itself. fCos is the cosine of the
    /// sector's half angle (-0.5 reaches 120 degrees to each side); nType is the caller's range type
    /// and the shape comes from this logic's id; without fCos the sector is the whole circle.
    /// </summary>
    public List<GameObject> Find(GameObject obj, int nType, float fDist, float fCos = -1f)
    {
        List<GameObject> result = new List<GameObject>();
        if (obj == null)
        {
            return result;
        }

        Vector3 center = obj.transform.position;
        Collider[] hits = Physics.OverlapSphere(center, fDist, m_nFindLayer);
        foreach (Collider col in hits)
        {
            GameObject target = col.gameObject;
            if (target == obj || result.Contains(target) || !target.activeInHierarchy)
            {
                continue;
            }

            if (nLogicID == FIND_TARGET)
            {
                if (m_Target == null || target != m_Target.gameObject)
                {
                    continue;
                }
            }
            else if (nLogicID == FIND_SECTOR)
            {
                Vector3 dir = target.transform.position - center;
                dir.y = 0;
                Vector3 forward = obj.transform.forward;
                forward.y = 0;
                // A target standing on the finder is always inside the sector.
                if (dir.sqrMagnitude > 0.0001f && Vector3.Dot(forward.normalized, dir.normalized) < fCos)
                {
                    continue;
                }
            }
            result.Add(target);
        }

        result.Sort(delegate (GameObject a, GameObject b)
        {
            return (a.transform.position - center).sqrMagnitude.CompareTo((b.transform.position - center).sqrMagnitude);
        });
        return result;
    }
}
