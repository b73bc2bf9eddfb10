using UnityEngine;

/// <summary>
/// A switch that drives ActionTraps: it starts in m_StartStatus, and each time it is thrown it
/// turns to the other status and tells its traps through DoSwitch. The hero throws a closed switch
/// by walking up to it (PlayerController calls Speak).
/// </summary>
public class TrapSwitch : AnimateMsgAccepter
{
    public delegate void SwitchDelegate(TrapSwitchStatus action, bool isNormalClose);

    public SwitchDelegate DoSwitch;

    public TrapSwitchStatus m_StartStatus = TrapSwitchStatus.Close;

    [HideInInspector]
    public TrapSwitchStatus m_Opened;

    protected virtual void OnEnable()
    {
        m_Opened = m_StartStatus;
    }

    public override void Speak()
    {
        Switch();
    }

    /// <summary>
    /// Turns the switch over and calls the traps listening to it.
    /// </summary>
    public void Switch()
    {
        m_Opened = (m_Opened == TrapSwitchStatus.Open) ? TrapSwitchStatus.Close : TrapSwitchStatus.Open;
        if (DoSwitch != null)
        {
            DoSwitch(m_Opened, true);
        }
    }
}
