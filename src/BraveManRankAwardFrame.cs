/*
 * Shows a reward list of exactly ten rows, rebuilt in Start and again on every activation, with
 * each row given its index. The close button hides the top frame.
 */
using UnityEngine;

public class BraveManRankAwardFrame : IFrame
{
    public UIDynamicListDragPannel dyContentPanel;
    public UIEventListener btn_Close;

    #region 函数

    protected override void Start()
    {
        base.Start();
        UpdateText();
        btn_Close.onClick += CloseWindow;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            UpdateText();
        }
    }

    private void UpdateText()
    {
        // Always ten rows, and the loop runs over the created children so each child gets its own
        // index.
        dyContentPanel.Create(10);
        var cl = dyContentPanel.Childs;

        for (int i = 0; i < cl.Count; i++)
        {
            GameObject obj = cl[i];
            UIBraveManFightAwardElement uiItem = obj.GetComponent<UIBraveManFightAwardElement>();
            uiItem.m_nIndex = i;
        }
    }


    private void CloseWindow(GameObject go)
    {
		CommonUIManager.Instance.HideTop();
    }

    private void OnDestroy()
    {

    }

    #endregion
}
