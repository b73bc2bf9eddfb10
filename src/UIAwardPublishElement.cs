using UnityEngine;

/// <summary>
/// A row of the award publish frame; the frame gives it its place in the list.
/// </summary>
public class UIAwardPublishElement : MonoBehaviour
{
    [System.NonSerialized]
    public int m_nIndex;
}
