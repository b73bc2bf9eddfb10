using UnityEngine;

public class HpBarUI : MonoBehaviour
{
	#region 
	public UISlider m_BarHP;
	public UISlider m_BarMP;
	
	// current value
	private float m_curHp;
	// current mp
	private float m_curMp;
	
	// previous value
	private float m_preHp = -1.0f;
	// previous mp
	private float m_preMp = -1.0f; 
	
	#endregion

	//hpvalue changed event
	public void HPChange(float curValue)
	{
		m_curHp = curValue;
		// The bar is written only when the value changes.
		if(m_preHp != m_curHp)
		{
			if (m_BarHP)
			{
				m_BarHP.sliderValue = m_curHp;
			}

			m_preHp = m_curHp;
		}
	}

	// mpvalue changed event
	public void MPChange(float curValue)
	{
		m_curMp = curValue;
		if(m_preMp != m_curMp)
		{
			if (m_BarMP)
			{
				m_BarMP.sliderValue = m_curMp;
			}
			m_preMp = m_curMp;
		}
	}
}
