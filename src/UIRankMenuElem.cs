using UnityEngine;

/// <summary>
/// A list tab of the total rank frame.
/// </summary>
public class UIRankMenuElem : MonoBehaviour
{
    [System.NonSerialized]
    public TotoalRankFrame frame;
    [System.NonSerialized]
    public int Index;
}
