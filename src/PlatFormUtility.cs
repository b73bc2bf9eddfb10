using UnityEngine;

/// <summary>
/// What kind of device the game runs on, from the screen: a tablet's screen is nearer square (4:3)
/// than a phone's (3:2 and longer).
/// </summary>
public static class PlatFormUtility
{
    public static bool IsPad
    {
        get
        {
            float longSide = Mathf.Max(Screen.width, Screen.height);
            float shortSide = Mathf.Min(Screen.width, Screen.height);
            return shortSide > 0 && longSide / shortSide < 1.5f;
        }
    }
}
