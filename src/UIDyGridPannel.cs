/*
 * Turns a draggable NGUI panel into pages. Create fills root with num page objects, reusing
 * existing children and cloning template for the rest. It also keeps a matching row of page
 * checkboxes under pageRoot. OnPageChanged ticks the page's checkbox, shows or hides the left and
 * right buttons, and raises OnPage. Clicking a checkbox or a button asks the base panel to
 * SpringTo a page offset relative to the current one. ToFirst and ToEnd jump without animation by
 * shifting the panel and its clip range together, and the checkbox row is laid out on the next
 * Update after Create.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDyGridPannel : UIDraggablePanel
{

    public GameObject template;

    public Transform root;

    public UIGrid pageRoot;

    public UICheckbox pageTemplate;

	public Transform checkBoxInitPos;

	/// <summary>
	/// Raised only while OnPageChanged sets the checkboxes, so OnPageChange callbacks caused by
	/// those changes return early and do not start another spring.
	/// </summary>
	private bool m_bIgnoreCheck = false;
    /// <summary>
    /// Set by Create; the next Update consumes it once to reposition and centre the checkbox row.
    /// </summary>
    private bool RepostionCheck = false;

    public delegate void PageChangeDelegate(int i);

    /// <summary>
    /// Index 0 is the previous-page button and index 1 the next-page button; either may be null,
    /// and with fewer than two entries no button is wired or toggled.
    /// </summary>
    public UIEventListener[] btns;

    public PageChangeDelegate OnPage;


    private void OnLeft(GameObject go)
    {
        // SpringTo gets an offset relative to curGridIndex, so -1 asks for the previous page; this
        // guard stops at page 0, as the one in OnRight stops at the last page.
        if (curGridIndex <= 0) return;
        SpringTo(-1);
        
    }
    private void OnRight(GameObject go)
    {
        if (curGridIndex >= PageCount - 1) return;
        SpringTo(1);
        
    }

	/// <summary>
	/// Hides the previous button on the first page and the next button on the last; with PageCount
	/// 1 both are hidden, and with PageCount 0 the test 0 &gt;= -1 hides the next button too.
	/// </summary>
	private void CheckLR()
	{
		if(btns==null) return;
		if(btns.Length<2) return;

		if(null != btns[1])
		{
			if(curGridIndex >= PageCount - 1)
			{
                btns[1].gameObject.SetActive(false);
			}
			else
			{
                btns[1].gameObject.SetActive(true);
			}
		}

		if(null != btns[0])
		{
			if(curGridIndex <= 0)
			{
                btns[0].gameObject.SetActive(false);
			}
			else
			{
                btns[0].gameObject.SetActive(true);
			}
		}
	}
    public void ToEnd()
    {
        SetToEnd2();
        Vector3 dt = new Vector3(0, 0, 0);
        Vector3 offset;

        // Needs at least one child under gridCenter. The offset moves that child's position,
        // converted into the panel parent's space, onto mInitPos.
        Transform t = gridCenter.transform.GetChild(PageCount - 1);
        offset = mInitPos - mTrans.parent.InverseTransformPoint(t.parent.TransformPoint(t.localPosition));
        dt = offset;

        // The panel moves by dt and the clip centre by -dt, so the visible window stays put on
        // screen and only the contents scroll; e.g. dt.x = -600 moves the transform 600 left and
        // the clip centre 600 right.
        mTrans.localPosition += dt;

        Vector4 cr = mPanel.clipRange;
        cr.x -= dt.x;
        cr.y -= dt.y;
        mPanel.clipRange = cr;

        // curGridIndex is set before OnPageChanged so that CheckLR inside it sees the new page.
        curGridIndex = PageCount - 1;
        OnPageChanged(PageCount - 1);
        
        CheckLR();
    }
    public void ToFirst()
    {
        SetToEnd2();
        Vector3 dt = new Vector3(0, 0, 0);
        Vector3 offset;

        Transform t = gridCenter.transform.GetChild(0);
        offset = mInitPos - mTrans.parent.InverseTransformPoint(t.parent.TransformPoint(t.localPosition));
        dt = offset;

        mTrans.localPosition += dt;

        Vector4 cr = mPanel.clipRange;
        cr.x -= dt.x;
        cr.y -= dt.y;
        mPanel.clipRange = cr;

        curGridIndex = 0;
        OnPageChanged(0);
    }

    public static int SortByName(GameObject a, GameObject b)
    {
        // Whole-string compare, so "10_x" sorts before "2_x"; SortByIndex falls back to it.
        return string.Compare(a.name, b.name);
    }

    private static int SortByIndex(GameObject a, GameObject b)
    {
        int ia, ib;
        // Compares the text before the first '_' as integers; if either name lacks a numeric
        // prefix, the whole names are compared instead.
        if (int.TryParse(a.name.Split('_')[0], out ia) && int.TryParse(b.name.Split('_')[0], out ib))
            return ia.CompareTo(ib);
        return SortByName(a, b);
    }


    protected override void OnPageChanged(int i)
	{
		m_bIgnoreCheck = true;

		// Sorting by name gives page order because children are named with an index prefix, e.g.
		// "0_x", "1_x"; the prefix is compared as a number, so "2_x" sorts before "10_x" once there
		// are more than ten pages.
		checkList.Sort(SortByIndex);
		for(int j=0; j<checkList.Count; j++)
		{
			// Only the checkbox at position i is ticked; if i is out of range, all of them are
			// cleared.
			if(j==i)
			{
                checkList[j].GetComponent<UICheckbox>().isChecked = true;
			}
			else
			{
                checkList[j].GetComponent<UICheckbox>().isChecked = false;
            }
		}

		CheckLR();

        // OnPage fires after the checkboxes and buttons are updated, while m_bIgnoreCheck is still
        // true.
        if (OnPage != null)
            OnPage(i);

		m_bIgnoreCheck = false;
    }
    private void OnPageChange(bool bCheck)
	{
		if(m_bIgnoreCheck) return;

		if(bCheck)
		{
			// These boxes have no radio root, so several may read as checked; the sender is found
			// through UICheckbox.current. The spring is the target index minus the current one,
			// e.g. box 3 clicked on page 1 springs by +2.
			for (int j = 0; j < checkList.Count; j++)
			{
				if(checkList[j].GetComponent<UICheckbox>() == UICheckbox.current)
				{
					SpringTo(j-curGridIndex);
				}
			}
		}
	}
	/// <summary>
	/// Page objects in index order, rebuilt by each Create; PageCount is its length.
	/// </summary>
	List<GameObject> childs = new List<GameObject>();
    public List<GameObject> Childs { get { return childs; } }

    public int PageCount { get { return Childs.Count; } }

	/// <summary>
	/// One checkbox object per page, refilled by Create and sorted by OnPageChanged.
	/// </summary>
	List<GameObject> checkList = new List<GameObject>();
	

	protected override void Start()
	{
		base.Start();

		if(btns!=null && btns.Length>=2)
		{
			if(null != btns[0])
			{
				// Handlers are added once at start; OnLeft and OnRight ignore the clicked object.
				btns[0].onClick += OnLeft;
			}
			if(null != btns[1])
			{
				btns[1].onClick += OnRight;
			}
		}

	}

    void Update()
    {
        if (RepostionCheck)
        {
            if (null != pageRoot)
            {
                pageRoot.Reposition();
                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(pageRoot.transform);
                Vector3 pos = checkBoxInitPos.transform.localPosition;
                // Offsets pageRoot from checkBoxInitPos by half the row's bounds; e.g. a 120×20
                // row with the anchor at (0,-200) is placed at (-60,-210).
                pos.x = checkBoxInitPos.transform.localPosition.x - bounds.size.x / 2;
                pos.y = checkBoxInitPos.transform.localPosition.y - bounds.size.y / 2;
                pageRoot.transform.localPosition = pos;
            }
            CheckLR();
            RepostionCheck = false;
        }
    }
	public void Create(int num)
	{
		// Nothing is built without root; pageRoot and pageTemplate are optional.
		if(root == null) return;
		childs.Clear();

		for(int i=0; i<num; i++)
		{
			// The first root.childCount pages reuse existing children and activate them; only
			// pages past that are cloned from template and named with an index prefix for
			// SortByIndex.
			if(i >= root.childCount)
			{
				GameObject go = NGUITools.CreateGameObject(template, root);
				UIDragPanelContents c = go.GetComponent<UIDragPanelContents>();
				if(null != c)
				{
					c.draggablePanel = this;
				}
				go.name = i.ToString() + "_" + go.name;
				childs.Add(go);
			}
			else
			{
                Transform go = root.GetChild(i);
				go.gameObject.SetActive(true);
                childs.Add(go.gameObject);
			}
		}

		if(null != pageRoot && null != pageTemplate)
		{
			// With more pages than checkboxes, every existing box is reused and the missing ones
			// are cloned, with no radio root and this object receiving OnPageChange. Otherwise the
			// first num boxes are reused and set so one must stay selected, and the rest are
			// hidden.
			if(num > pageRoot.transform.childCount)
			{
				checkList.Clear();
				for(int i=0; i<pageRoot.transform.childCount; i++)
				{
					GameObject go = pageRoot.transform.GetChild(i).gameObject;
					go.SetActive(true);
					checkList.Add(go);
				}

				for(int i=pageRoot.transform.childCount; i<num; i++)
				{
					GameObject go = NGUITools.CreateGameObject(pageTemplate.gameObject, pageRoot.transform);
					UICheckbox ch = go.GetComponent<UICheckbox>();
					ch.radioButtonRoot = null;
					ch.eventReceiver = this.gameObject;
					ch.functionName = "OnPageChange";
					go.name = i.ToString() + "_" + go.name;
					checkList.Add(go);
				}
				
			}
			else
			{
				checkList.Clear();
				for(int i=0; i<num; i++)
				{
					GameObject go = pageRoot.transform.GetChild(i).gameObject;
					go.SetActive(true);
					go.GetComponent<UICheckbox>().optionCanBeNone = false;
					checkList.Add(go);
				}
				for(int i=num; i<pageRoot.transform.childCount; i++)
				{
					pageRoot.transform.GetChild(i).gameObject.SetActive(false);
				}
			}

		}

        // Surplus pages from an earlier, larger Create are hidden rather than destroyed, so a
        // later call can reuse them.
        for (int i = num; i < root.childCount; i++)
        {
            Transform go = root.GetChild(i);
            go.gameObject.SetActive(false);
        }

		// Both layout components are only flagged here; they reposition later.
		UITable table = root.GetComponent<UITable>();
		if(null != table) table.repositionNow = true;

		UIGrid grid = root.GetComponent<UIGrid>();
		if(null != grid) grid.repositionNow = true;

        RepostionCheck = true;
	}

}
