using UnityEngine;

/// <summary>
/// Slot of a bag's content list: shows the item it is given; a click opens its tooltip, it cannot be dragged.
/// </summary>
public class UIBagContentSlot : CopyGiftSlot
{
}
