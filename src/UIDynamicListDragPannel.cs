/*
 * Keeps a list of clones of template under root for a draggable panel. Create() appends a single
 * clone, while Create(int) reuses, activates or hides root's children so exactly num of them show.
 * RemoveAll and RemoveFirst destroy entries and drop them from Childs.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIDynamicListDragPannel : UIDraggablePanel
{
    public GameObject template;

    public Transform root;

    List<GameObject> childs = new List<GameObject>();

    public List<GameObject> Childs { get { return childs; } }

    public GameObject Create()
    {
        GameObject go = NGUITools.CreateGameObject(template, root);
        UIDragPanelContents c = go.GetComponent<UIDragPanelContents>();
        if (null != c)
        {
            c.draggablePanel = this;
        }

        childs.Add(go);

        // Each call renames every entry to its list index, e.g. the third becomes "2", which
        // replaces the prefixed names given by Create(int).
        for (int i = 0; i < childs.Count; i++)
        {
            GameObject child = childs[i];
            child.name = i.ToString();
        }
        return go;
    }

    public void RemoveAll()
    {
        foreach (GameObject go in childs)
        {
            NGUITools.Destroy(go);
        }
        childs.Clear();
    }

    public void RemoveFirst()
    {
        if(childs.Count>0)
        {
            GameObject child = childs[0];
            // The entry leaves the list before it is destroyed; the remaining names keep their old
            // numbers until the next Create().
            childs.RemoveAt(0);
            NGUITools.Destroy(child);
        }
    }

    public void Create(int num)
    {
        if (root == null) return;
        // Childs is rebuilt but no object is destroyed: the first num children are reused and the
        // rest are hidden.
        childs.Clear();
        for (int i = 0; i < num; i++)
        {
            if (i >= root.GetChildCount())
            {
                GameObject go = NGUITools.CreateGameObject(template, root);
                UIDragPanelContents c = go.GetComponent<UIDragPanelContents>();
                if (null != c)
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

        for (int i = num; i < root.GetChildCount(); i++)
        {
            Transform go = root.GetChild(i);
            go.gameObject.SetActive(false);
        }

        UITable table = root.GetComponent<UITable>();
        if (null != table) table.repositionNow = true;

        UIGrid grid = root.GetComponent<UIGrid>();
        if (null != grid) grid.repositionNow = true;

        // UIGridTable is repositioned at once, while UITable and UIGrid are only flagged.
        UIGridTable gridTable = root.GetComponent<UIGridTable>();
        if (gridTable != null)
        {
            gridTable.Reposition();
        }
        RestrictWithinBounds(true);
    }
}
