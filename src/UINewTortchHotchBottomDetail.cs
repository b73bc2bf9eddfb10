using UnityEngine;

/// <summary>
/// The detail bar of the new tortch hotch frame: the index of the selected element.
/// </summary>
public class UINewTortchHotchBottomDetail : MonoBehaviour
{
    [System.NonSerialized]
    public int Index;
}
