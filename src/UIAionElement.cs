using UnityEngine;

/// <summary>
/// A floor row of the tower frame; the frame gives it its place in the list.
/// </summary>
public class UIAionElement : MonoBehaviour
{
    [System.NonSerialized]
    public int m_nIndex;
}
