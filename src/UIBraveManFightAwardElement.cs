using UnityEngine;

/// <summary>
/// A row of the brave man rank award frame; the frame gives it its place in the list.
/// </summary>
public class UIBraveManFightAwardElement : MonoBehaviour
{
    [System.NonSerialized]
    public int m_nIndex;
}
