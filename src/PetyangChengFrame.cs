/*
 * Pet feeding frame. Start attaches the select and use buttons to handlers whose bodies are empty,
 * so clicking either has no effect.
 */
using UnityEngine;

public class PetYangChengFrame : MonoBehaviour
{
    public GameObject petlist;
    public UIEventListener btn_select;
    public UIEventListener btn_Use;

    public UIDynamicListDragPannel dyContentPanel;

    public UIEventListener check01;
    public UIEventListener check02;
    public UIEventListener check03;
    public UIEventListener check04;
    public UIEventListener check05;
    public UIEventListener check06;
   
    void Start()
    {
        
        btn_select.onClick += OnClickSelectBtn;
        // The handlers are added in Start, so each is attached once for the component's lifetime.
        btn_Use.onClick += OnClickUseBtn;
    }

    /// <summary>
    /// 选中
    /// </summary>
    /// <param name="go"></param>
    void OnClickSelectBtn(GameObject go)
    {
    }

    /// <summary>
    /// 确认选中的宠物喂食
    /// </summary>
    /// <param name="go"></param>
    void OnClickUseBtn(GameObject go)
    {

    }
 
}
