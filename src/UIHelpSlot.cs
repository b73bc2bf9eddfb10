/*
 * Shows the award count and icon for one slot of an assistant level, read from AssistantManager by
 * lv and slot each time UpdateShow runs.
 */
using UnityEngine;

public class UIHelpSlot : MonoBehaviour
{

    public UILabel lb_num;
    public UISprite icon;
    public int lv;
    public int slot;

    public void UpdateShow()
    {
        int num = AssistantManager.MyAssistantManager.GetAssistantAwardNum(lv, slot);
        if (num.ToString() != lb_num.text) {
            // Counts of 1 or less leave the label empty, so only stacks of two or more show a
            // number.
            if (num > 1)
            {
                lb_num.text = num.ToString();
            }
            else {
                lb_num.text = string.Empty;
            }
        }

        string name = AssistantManager.MyAssistantManager.GetAssistantAwardIcon(lv, slot);
        // The atlas is looked up only when the sprite changes; an empty name in the callback hides
        // the icon.
        if (name != icon.spriteName) {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(name, OnIconLoaded);
        }
    }

    void OnIconLoaded(UIAtlas atlas, string szName) {

        if (string.IsNullOrEmpty(szName))
        {
            icon.gameObject.SetActive(false);
        }
        else
        {
            icon.gameObject.SetActive(true);
            icon.atlas = atlas;
            icon.spriteName = szName;

        }

    }
}
