using UnityEngine;

/// <summary>
/// Main frame of the tutorial (ID_REALY_GUIDER_MAIN_FRAME): the task line, the skill slots that
/// GuiderSystem reveals step by step, the slide tip and the leave button, which goes straight
/// back to login.
/// </summary>
public class GuiderMainFrame : IFrame
{
    public UIEventListener btn_Leaver;
    public UILocalize loc_Task;
    public UISkillSlot[] skillSlots;
    public UISliderTip sliderTip;

    public override void OnLoad()
    {
        base.OnLoad();
        btn_Leaver.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll(true);
            Game.Instance.GoLogin(false);
        };
    }
}
