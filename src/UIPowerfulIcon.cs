using UnityEngine;

/// <summary>
/// An icon of the powerful way frame: the road and the entry it shows, by the entry's icon and
/// name.
/// </summary>
public class UIPowerfulIcon : MonoBehaviour
{
    public UISprite sp_Icon;
    public UILocalize loc_Name;
    [System.NonSerialized]
    public int m_nRoad;
    [System.NonSerialized]
    public int m_nIndex;

    public void SetIndex(int road, int index)
    {
        m_nRoad = road;
        m_nIndex = index;
        sp_Icon.spriteName = PowerfulRoadManager.MyRoadManager.GetStepIcon(road, index);
        loc_Name.Key = PowerfulRoadManager.MyRoadManager.GetStepName(road, index);
    }
}
