/*
 * Wardrobe panel listing the current fashion set: each activation rebuilds the list 0.1 seconds
 * later with one element per entry in m_CurrentSet, and the store button opens the mall frame and
 * passes it page 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class FashionArmoireFrame : IFrame
{
    public UIDynamicListDragPannel dyPannel;

    public UIEventListener btn_FashionStore;// 购买时装

    protected override void Start()
    {
        base.Start();

        btn_FashionStore.onClick += new UIEventListener.VoidDelegate(OnShowFashionStore);
    }
    
    void OnShowFashionStore(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_MALL_FRAME, OnMallFrame);
    }
    void OnMallFrame()
    {
        IFrame mf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_MALL_FRAME);
        mf.SetParam(1);
    }


    void OnDestroy()
    {
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }
   
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
        if (bActive)
        {
            // Refresh is delayed by 0.1 seconds through Invoke instead of running inside OnActive.
            Invoke("Refresh", 0.1f);
        }
	}

    void Refresh()
    {
        // Each element gets its list index and starts with its tip hidden.
        dyPannel.Create(FashionManager.MyFashionManager.m_CurrentSet.Count);
        List<GameObject> childList = dyPannel.Childs;
        for (int i = 0; i < childList.Count; i++)
        {
            GameObject go = childList[i];
            UIFashionArmoireElement armoireElement = go.GetComponent<UIFashionArmoireElement>();
            armoireElement.m_nIndex = i;
            armoireElement.go_Tip.gameObject.SetActive(false);
        }
    }

}
