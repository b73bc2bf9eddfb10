using UnityEngine;

/// <summary>
/// A row of the pet feeding list; the frame gives it its place in the list.
/// </summary>
public class PetFeedElement : MonoBehaviour
{
    [System.NonSerialized]
    public int m_nIndex;
}
