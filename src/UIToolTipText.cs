using UnityEngine;
/// <summary>
/// 通用的Message提示信息窗口
/// </summary>
public class UIToolTipText : MonoBehaviour
{
    /// <summary>
    /// 提示文本
    /// </summary>
    public UILabel lb_text;

    /// <param name="text">文本内容</param>
    /// <param name="isPetGift">美美送礼用于控制行宽</param>
    public void Show(string text, bool isPetGift = false)
    {
        if (isPetGift)
        {
            // Pet gift text wraps at 190 pixels; 0 turns off wrapping in NGUI.
            lb_text.lineWidth = 190;
        }
        else
        {
            lb_text.lineWidth = 0;
        }

        lb_text.text = text;
    }
}
