/*
 * Fills one row of the assistant action list whenever M_Action is assigned: name, progress text
 * and bar, and the active point reward.
 */
using UnityEngine;

public class UIHelpElement : MonoBehaviour {

    public UILocalize loc_Cols;
    public UISlider sd_col2;
    public UILabel lb_col2;
    public UILabel lb_num;
    public UIActionTypeOpenFrame btn;
    public GameObject go_tag;
    AssistantAction m_Action;
    public UISprite bk;
    public AssistantAction M_Action {
        set {
            m_Action = value;
            UpdateShow();
        }
    }

    void UpdateShow() {
        loc_Cols.Key = m_Action.m_Name;
        lb_col2.text = m_Action.m_nCurrentTime.ToString() + "/" + m_Action.m_nMaxTime.ToString();
        // Bar fill is current over max as floats, e.g. 3 of 5 gives 0.6.
        sd_col2.sliderValue = (float)m_Action.m_nCurrentTime / (float)m_Action.m_nMaxTime;
        // m_bStatus true shows the tag and hides the button; false does the opposite.
        go_tag.SetActive(m_Action.m_bStatus);
        btn.gameObject.SetActive(!m_Action.m_bStatus);
        lb_num.text = "+" + m_Action.m_nActivePoint.ToString();

        if (m_Action.m_nActivePoint > 0) {
            lb_num.color = Color.green;
        }else{
            lb_num.color = NGUIMath.HexToColor(0xFFF6C3FF);
        
        }
        btn.m_type = m_Action.m_UIType;
  
    }
}
