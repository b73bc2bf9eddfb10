/*
 * Finds the child StengthLevelElement components, caching them on first use, and reports which
 * slot's checkbox is ticked.
 */
using UnityEngine;

public class StrengthLevelFrame : IFrame {

	#region Unity function
    private StengthLevelElement[] m_Elems;
	protected override void Start()
	{
        if (m_Elems == null)
        {
            m_Elems = GetComponentsInChildren<StengthLevelElement>();
        }
		base.Start();
	}

    void OnActivate()
    {
    }

    public SoulSlot GetActiveSlot()
    {
        if (m_Elems == null)
        {
            m_Elems = GetComponentsInChildren<StengthLevelElement>();
        }
        foreach (var item in m_Elems)
        {
            if (item.GetComponent<UICheckbox>().isChecked) return item.slot;
        }
        // SoulSlot.SOUL_MAX is returned when no element is checked, so callers must treat it as
        // "no slot".
        return SoulSlot.SOUL_MAX;
    }

    protected override void Update()
    {
        base.Update();
	}

	#endregion
}
