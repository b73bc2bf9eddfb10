// Replaces NGUI: UIScrollBar. The project only holds references to scroll bars; it reads or sets nothing on them.
using UnityEngine;

/// <summary>
/// A scroll bar.
/// </summary>
public class UIScrollBar : MonoBehaviour
{
}
