using UnityEngine;

/// <summary>
/// A random attribute slot of the attribute add frame.
/// </summary>
public class UIRadomAtrrAddSlot : MonoBehaviour
{

}
