using UnityEngine;

/// <summary>
/// An icon of the powerful way frame: the road and the entry it shows.
/// </summary>
public class UIPowerfulIcon : MonoBehaviour
{
    [System.NonSerialized]
    public int m_nRoad;
    [System.NonSerialized]
    public int m_nIndex;

    public void SetIndex(int road, int index)
    {
        m_nRoad = road;
        m_nIndex = index;
    }
}
