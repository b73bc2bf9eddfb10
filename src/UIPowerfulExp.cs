using UnityEngine;

/// <summary>
/// An entry of the powerful way frame's experience list: the road and the entry it shows, by the
/// entry's name.
/// </summary>
public class UIPowerfulExp : MonoBehaviour
{
    public UILocalize loc_Name;
    [System.NonSerialized]
    public int m_nRoad;
    [System.NonSerialized]
    public int m_nIndex;

    public void SetExp(int road, int index)
    {
        m_nRoad = road;
        m_nIndex = index;
        loc_Name.Key = PowerfulRoadManager.MyRoadManager.GetStepName(road, index);
    }
}
