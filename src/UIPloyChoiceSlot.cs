using UnityEngine;

/// <summary>
/// A strategy slot of the trial frames: the points the next strategy costs.
/// </summary>
public class UIPloyChoiceSlot : MonoBehaviour
{
    public UILabel lb_Num;
}
