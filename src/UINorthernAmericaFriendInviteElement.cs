using UnityEngine;

/// <summary>
/// A friend row of the invite frame; IsAccepting is set while an invite answer is pending.
/// </summary>
public class UINorthernAmericaFriendInviteElement : MonoBehaviour
{
    /// <summary>
    /// True while an invite is being accepted; cleared when the answer arrives.
    /// </summary>
    public static bool IsAccepting;

    [System.NonSerialized]
    public int m_nIndex;
}
