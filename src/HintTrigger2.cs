/*
 * On trigger entry, unless the existing early return applies, it hides the common UI, routes the
 * skill slider callback to OnSlider, shows the slider tip and deactivates this object. OnSlider
 * hides the tip again.
 */
using UnityEngine;

public class HintTrigger2 : MonoBehaviour
{
	void OnTriggerEnter()
	{
        //新手1不需要提示使用技能
        if (CopyManager.MyCopyManager.m_nCurrentCopyID == 1 && CopyManager.MyCopyManager.m_nCurrentDifficulty > 0)
            return;

        CommonUIManager.Instance.HideAll();
		
		TouchController touchControll = Camera.main.gameObject.GetComponent<TouchController>();
		touchControll.OnSkillSlider = OnSlider;

		FubenMainFrame frame = CommonUIManager.Instance.MainFrame as FubenMainFrame;
		frame.sliderTip.gameObject.SetActive(true);
		
		gameObject.SetActive(false);
	}

	void OnSlider()
	{
		FubenMainFrame frame = CommonUIManager.Instance.MainFrame as FubenMainFrame;
		if (frame != null)
		{
			frame.sliderTip.gameObject.SetActive(false);
		}

	}
}
