/*
 * Lays out children in rows that grow to the left. Each child is placed at the current offset, and
 * the offset then moves left by that child's scaled width plus padding.x. After columns children,
 * the offset returns to x 0 and drops by the tallest height measured.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Table that lays out the children in rows from right to left
/// </summary>

[AddComponentMenu("NGUI/Interaction/TableInverse")]
[ExecuteInEditMode]
public class UITableInverse : UITable
{
	protected override void RepositionVariableSize (List<Transform> children)
	{
		int currentCount = 1;
		int currentRow = 1;
		float maxHei = 0;
		Vector3 offsetPos = new Vector3(0,0,0);
		
		Vector3 rebasePosition = Vector3.zero;
		for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
			//设置好坐标
			t.localPosition = rebasePosition + offsetPos;
			//换算好下面的偏移
			if (currentCount < columns)
			{
           		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
				Vector3 scale = t.localScale;
			    b.min = Vector3.Scale(b.min, scale);
			    b.max = Vector3.Scale(b.max, scale);
				//处理下最大行的高，用于下面换
				maxHei = Mathf.Max(b.size.y,maxHei);
				// With columns 3, children 1 and 2 push the offset left, and child 3 is placed
				// before the row wraps.
				offsetPos.x -=(b.size.x + padding.x);
				currentCount++;
				continue;
			}
			//需要换行了
			currentCount = 1;
			currentRow++;
			offsetPos.x = 0;
			offsetPos.y -= maxHei;
		}
	}
}
