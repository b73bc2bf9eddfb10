/*
 * Shows the description of one VIP level and sizes its background to fit the text.
 */
using UnityEngine;

public class UIVIPSlot : MonoBehaviour
{
    public UILocalize loc_Title;
    public UILocalize loc_Des;
    public UISprite bk;
    public Transform root;

    private int slot = -1;
    public float offset = 10;


    public int Slot
    {
        set { 
            // Only a changed value refreshes the text. slot starts at -1, so the first assignment
            // of any other level always refreshes.
            if(slot!=value)
            {
                slot = value;
                UpdateShow();
            }
        }
    }

    private void UpdateShow()
    {
        loc_Title.RepacleText = new string[] { slot.ToString() };
        loc_Title.Key = "VIPDesTitle";
        loc_Des.Key = VIPManager.MyVIPManager.GetVipDesc(slot);
    }

    public void ReSize()
    {
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(root);
        Vector3 scal = bk.transform.localScale;
        // The background height becomes the content height under root plus offset, e.g. 120 + 10 =
        // 130; only the y scale changes.
        scal.y = bound.size.y + offset;
        bk.transform.localScale = scal;
    }
}
