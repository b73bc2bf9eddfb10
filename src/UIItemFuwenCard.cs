using UnityEngine;

/// <summary>
/// A card of the item rune frame; the frame gives it its place (0 to 7).
/// </summary>
public class UIItemFuwenCard : MonoBehaviour
{
    [System.NonSerialized]
    public int slot;
}
