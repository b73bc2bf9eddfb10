/*
 * Positions a chat table's children in a grid. Each cell is placed after the previous one by its
 * column's measured width, and rows are stacked downward by each row's depth below its origin plus
 * clamLineHeight and padding.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// chat tableChat
/// </summary>
public class UITableChat : UITable
{
    public float clamLineHeight = 16f;

    override protected void RepositionVariableSize (List<Transform> children)
    {
        float xOffset = 0f;
        float totalHeight = 0f;
        // The first dimension of bounds counts rows: 5 children in 2 columns gives 5/2+1 = 3. With
        // columns at 0, every child sits on one row.
        int cols = columns > 0 ? children.Count / columns + 1 : 1;
        int rows = columns > 0 ? columns : children.Count;

        Bounds[,] bounds = new Bounds[cols, rows];
        Bounds[] boundsRow = new Bounds[rows];
        Bounds[] boundsCol = new Bounds[cols];

        int x = 0;
        int y = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[y, x] = b;

            // boundsRow gathers bounds per column index x and boundsCol per row index y; the
            // column bounds set the horizontal spacing later.
            boundsRow[x].Encapsulate(b);
            boundsCol[y].Encapsulate(b);

            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }

        x = 0;
        y = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = bounds[y, x];
            Bounds br = boundsRow[x];
            Bounds bc = boundsCol[y];

            Vector3 pos = t.localPosition;
            pos.x = xOffset + b.extents.x - b.center.x;
            pos.y = -totalHeight;

            pos.x += b.min.x - br.min.x + padding.x;
            // Each cell moves xOffset on by its column's width plus padding on both sides.
            xOffset += br.max.x - br.min.x + padding.x * 2f;
            t.localPosition = pos;

            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                xOffset = 0f;
                // A new row moves down by the row's extent below its origin, plus the fixed line
                // height and the vertical padding.
                totalHeight += Mathf.Abs(bc.min.y) + clamLineHeight + padding.y;
            }
        }
    }
}
