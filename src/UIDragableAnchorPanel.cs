using UnityEngine;

/// <summary>
/// A paged bag panel: the pages are the active children of gridCenter and a swipe springs to the
/// next or previous one.
/// </summary>
public class UIDragableAnchorPanel : UIDraggablePanel
{
    public int PageCount
    {
        get
        {
            if (null == gridCenter)
            {
                return 0;
            }
            int count = 0;
            Transform t = gridCenter.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
