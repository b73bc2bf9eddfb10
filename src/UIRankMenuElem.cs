using UnityEngine;

/// <summary>
/// A list tab of the total rank frame: a click asks the server for that list's first page.
/// </summary>
public class UIRankMenuElem : MonoBehaviour
{
    [System.NonSerialized]
    public TotoalRankFrame frame;
    [System.NonSerialized]
    public int Index;

    void OnClick()
    {
        ListManager.MyListManager.ApplyList(Index);
    }
}
