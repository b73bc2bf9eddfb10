/*
 * Lays out the grid's children in cells in the reverse of their sibling or name order, keeping
 * each child's z, so the last child lands at the grid origin.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A UIGrid that places its children in reverse order: the last child takes the first cell.
/// </summary>
public class UIGridInverse : UIGrid
{
    public override void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            list.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name); });
        }
        // Reversing after the name sort puts the child whose name sorts last first.
        list.Reverse();
        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            // A maxPerLine of 0 never wraps; with 2, the third child goes to x 0, y 1.
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
