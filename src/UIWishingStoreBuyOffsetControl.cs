using UnityEngine;

/// <summary>
/// The wishing store's buy control; it knows the store frame it buys for.
/// </summary>
public class UIWishingStoreBuyOffsetControl : MonoBehaviour
{
    public static UIWishingStoreBuyOffsetControl my;

    [System.NonSerialized]
    public WishingScoreStoreFrame m_wf;

    void Awake()
    {
        my = this;
    }
}
