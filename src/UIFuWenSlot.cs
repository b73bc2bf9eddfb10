using UnityEngine;

/// <summary>
/// A seal slot of the rune frame: its place and the skill it belongs to; the frame checks the current one.
/// </summary>
public class UIFuWenSlot : MonoBehaviour
{
    [System.NonSerialized]
    public int slot;
    [System.NonSerialized]
    public PSkill Skill;
}
