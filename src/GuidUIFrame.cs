using UnityEngine;

/// <summary>
/// Guide screen (ID_GUIDUI_FRAME): one page per guide id. GuidUIManager's events open it and turn
/// it to the page the server names.
/// </summary>
public class GuidUIFrame : IFrame
{
    public GameObject[] go_Pages;
    public UIEventListener btn_Close;

    public override void OnLoad()
    {
        base.OnLoad();
        GuidUIManager.MyGuidUIManager.OnOpenGuidUI += OnOpenGuidUI;
        GuidUIManager.MyGuidUIManager.OnRefreshGuidUI += RefreshGuidUI;
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
    }

    void OnDestroy()
    {
        GuidUIManager.MyGuidUIManager.OnOpenGuidUI -= OnOpenGuidUI;
        GuidUIManager.MyGuidUIManager.OnRefreshGuidUI -= RefreshGuidUI;
    }

    void OnOpenGuidUI()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUIDUI_FRAME);
    }

    public void RefreshGuidUI(byte guidType)
    {
        for (int i = 0; i < go_Pages.Length; i++)
        {
            go_Pages[i].SetActive(i == guidType);
        }
    }
}
