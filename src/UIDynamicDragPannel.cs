/*
 * Builds a paged view of elemNum items with perNum per page. Each page is a clone of
 * childRootTemplate under gridCenter that holds clones of childElementTemplate, and there is one
 * radio checkbox per page under CheckBoxRoot. Create reuses existing pages, elements and
 * checkboxes before cloning, hides any surplus, collects every visible element into Childs in page
 * order and lays everything out. The next Update calls OnPageChanged(0) and repositions
 * gridCenter. OnPageChanged ticks the page's checkbox and writes "current/total" into lb_Pages,
 * and ticking a checkbox springs the base panel to that page.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDynamicDragPannel : UIDraggablePanel
{
    public GameObject CheckBoxTemplate;

    public Transform CheckBoxRoot;

    public Transform checkBoxInitPos;

    public UILabel lb_Pages;

    public GameObject childRootTemplate;

    public GameObject childElementTemplate;

    bool ReCaculate = false;

    /// <summary>
    /// Indexes gridCenter's children directly by curGridIndex; it throws if no child exists at that
    /// index.
    /// </summary>
    public GameObject CurPage { get { return gridCenter.transform.GetChild(curGridIndex).gameObject; } }

    public delegate void DeleageOnPageChange(int i);
    public DeleageOnPageChange onPageChangeEvent;
	bool m_bIgnoreCheck = false;
	/// <summary>
	/// One checkbox object per page in page order; filled only when CheckBoxRoot and
	/// CheckBoxTemplate are both set.
	/// </summary>
	List<GameObject> checkList = new List<GameObject>();
	/// <summary>
	/// Page roots of the current Create, in page order.
	/// </summary>
	List<GameObject> childRoot = new List<GameObject>();
    /// <summary>
    /// Every visible element across pages, page by page; e.g. 10 items at 4 per page gives 4 + 4 +
    /// 2 entries.
    /// </summary>
    List<GameObject> childs = new List<GameObject>();

    public List<GameObject> Childs { get { return childs; } }

	
	void OnPageChange(bool bCheck)
	{
		if(m_bIgnoreCheck) return;
		
		// The boxes share CheckBoxRoot as their radio root, so one at most reads as checked. Its
		// index minus curGridIndex is the relative spring, e.g. ticking box 0 on page 2 springs by
		// -2.
		if(bCheck)
		{
			for(int j=0; j<checkList.Count; j++)
			{
				if(checkList[j].GetComponent<UICheckbox>().isChecked)
				{
					SpringTo(j-curGridIndex);
				}
			}
		}
	}

    protected override void OnPageChanged(int i)
    {
        // Ticking box i lets the radio group clear the others; an index past the list is ignored.
        if (null != checkList && i < checkList.Count)
            checkList[i].GetComponent<UICheckbox>().isChecked = true;

        // The total counts only active children, because Create hides surplus pages instead of
        // destroying them. At least 1 is shown, so an empty view reads "1/1" on page 0.
        int pages = 0;
        for (int j = 0; j < gridCenter.transform.GetChildCount(); j++)
        {
            GameObject child = gridCenter.transform.GetChild(j).gameObject;
            if (child.activeSelf == true)
                pages++;
        }

        if (pages <= 0)
            pages = 1;

        if (null != lb_Pages)
            lb_Pages.text = (curGridIndex + 1).ToString() + "/" + pages.ToString();
    }
    public void Create(int elemNum, int perNum)
    {
        // Requires gridCenter; perNum must be non-zero or the division below throws.
        if (null == gridCenter) return;

        Clear();
        //到达槽点时是否最后一页
        bool bEnd = true;
        // Rounds up: elemNum 10 with perNum 4 gives 2 full pages plus one for the 2 left over, so
        // pageNum is 3 and bEnd false; elemNum 8 gives pageNum 2 and bEnd true.
        int pageNum = elemNum / perNum;
        if (elemNum % perNum > 0)
        {
            pageNum++;
            bEnd = false;
        }
        
		checkList.Clear();
		childRoot.Clear();
        childs.Clear();
        for (int i = 0; i < pageNum; i++)
        {
            if (i >= gridCenter.transform.GetChildCount())
            {
                // New pages get an index prefix and, if they carry UIDragPanelContents, are bound
                // to this panel so that dragging them scrolls it.
                GameObject ChildRoot = NGUITools.CreateGameObject(childRootTemplate, gridCenter.transform);
                ChildRoot.name = i.ToString() + "_" + ChildRoot.name;

                UIDragPanelContents c = ChildRoot.GetComponent<UIDragPanelContents>();
                if(null!=c)
                {
                    c.draggablePanel = this;
                }

                childRoot.Add(ChildRoot);
            }
            else
            {
                Transform trans = gridCenter.transform.GetChild(i);
                childRoot.Add(trans.gameObject);
                trans.gameObject.SetActive(true);
            }

            if (null != CheckBoxRoot && null != CheckBoxTemplate)
            {
                if(i >= CheckBoxRoot.GetChildCount())
                {
                    GameObject go = NGUITools.CreateGameObject(CheckBoxTemplate, CheckBoxRoot);
                    UICheckbox ch = go.GetComponent<UICheckbox>();
                    // New checkboxes join the CheckBoxRoot radio group and report ticks to
                    // OnPageChange on this object.
                    ch.radioButtonRoot = CheckBoxRoot;
                    ch.eventReceiver = this.gameObject;
                    ch.functionName = "OnPageChange";
                    go.name = i.ToString() + "_" + go.name;
					checkList.Add(go);
                }
                else
                {
                    Transform trans = CheckBoxRoot.GetChild(i);
                    trans.gameObject.SetActive(true);
					checkList.Add(trans.gameObject);
                }
            }
        }

        for (int i = pageNum; i < gridCenter.transform.GetChildCount(); i++)
        {
            gridCenter.transform.GetChild(i).gameObject.SetActive(false);
        }
        if (null != CheckBoxRoot)
        {
            for (int i = pageNum; i < CheckBoxRoot.GetChildCount(); i++)
            {
                CheckBoxRoot.GetChild(i).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < pageNum; i++)
        {
            // Only the last page of an uneven split gets elemNum % perNum elements; every other
            // page gets perNum.
            if (!bEnd && (i == pageNum - 1))
            {
                int elemPer = elemNum % perNum;
                int j = 0;
                for (; j < elemPer; j++)
                {
                    if (j >= childRoot[i].transform.GetChildCount())
                    {
                        GameObject go = NGUITools.CreateGameObject(childElementTemplate, childRoot[i].transform);
                        // Element names carry their index within the page, not across pages.
                        go.name = j.ToString() + "_" + go.name;
                        childs.Add(go);
                    }
                    else
                    {
                        Transform go = childRoot[i].transform.GetChild(j);
                        go.gameObject.SetActive(true);
                        childs.Add(go.gameObject);
                    }
                }
                // Elements left over from an earlier, larger page are hidden.
                for (int m = j; m < childRoot[i].transform.GetChildCount(); m++)
                {
                    childRoot[i].transform.GetChild(m).gameObject.SetActive(false);
                }
            }
            else
            {
                int j = 0;
                for (; j < perNum; j++)
                {
                    if (j >= childRoot[i].transform.GetChildCount())
                    {
                        GameObject go = NGUITools.CreateGameObject(childElementTemplate, childRoot[i].transform);
                        go.name = j.ToString() + "_" + go.name;
                        childs.Add(go);
                    }
                    else
                    {
                        Transform go = childRoot[i].transform.GetChild(j);
                        go.gameObject.SetActive(true);
                        childs.Add(go.gameObject);
                    }
                }
                for (int m = j; m < childRoot[i].transform.GetChildCount(); m++)
                {
                    childRoot[i].transform.GetChild(m).gameObject.SetActive(false);
                }
            }
        }
        foreach (GameObject go in childRoot)
        {
            // Every page root must carry a UITable and CheckBoxRoot must carry a UIGrid. Both are
            // laid out at once, before gridCenter positions the pages.
            go.GetComponent<UITable>().Reposition();
        }
        
        gridCenter.Reposition();

        if (null != CheckBoxRoot)
        {
            CheckBoxRoot.gameObject.GetComponent<UIGrid>().Reposition();
            // Centres the row on checkBoxInitPos by subtracting half its bounds; e.g. a 100×20 row
            // around (0,-150) lands at (-50,-160). checkBoxInitPos must be set whenever
            // CheckBoxRoot is.
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(CheckBoxRoot);
            Vector3 pos = CheckBoxRoot.transform.localPosition;
            pos.x = checkBoxInitPos.transform.localPosition.x - bounds.size.x / 2;
            pos.y = checkBoxInitPos.transform.localPosition.y - bounds.size.y / 2;
            CheckBoxRoot.localPosition = pos;
        }
        // Selecting the first page and the final gridCenter layout wait for the next Update.
        ReCaculate = true;
    }

    void Update()
    {
        if (ReCaculate)
        {
            OnPageChanged(0);
            if(null!=this.gridCenter)
                gridCenter.Reposition();
            ReCaculate = false;
        }
    }
    public void Clear()
    {

    }
}
