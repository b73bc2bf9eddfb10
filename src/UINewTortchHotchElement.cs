using UnityEngine;

/// <summary>
/// An element of the new tortch hotch frame: its index, and its highlight when selected.
/// </summary>
public class UINewTortchHotchElement : MonoBehaviour
{
    public GameObject go_Selected;

    [System.NonSerialized]
    public int Index;

    public void OnSelectedSelf(bool selected)
    {
        go_Selected.SetActive(selected);
    }
}
