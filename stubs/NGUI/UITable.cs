// Replaces NGUI: UITable, which lays its children out in rows and columns sized by their content.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the children left to right in rows of columns (0: one row), each column as wide as its
/// widest child and each row as tall as its tallest, with padding around every cell; rows go
/// downwards. Inactive children are skipped. Lays out on Start and on the next Update after
/// repositionNow is set.
/// </summary>
public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		Transform myTrans = transform;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t.gameObject.activeSelf) children.Add(t);
		}
		if (children.Count > 0) RepositionVariableSize(children);
	}

	/// <summary>
	/// Places the children (already filtered and ordered) by their widget bounds.
	/// </summary>
	protected virtual void RepositionVariableSize(List<Transform> children)
	{
		int cols = columns > 0 ? columns : children.Count;
		int rows = (children.Count + cols - 1) / cols;

		Bounds[] bounds = new Bounds[children.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];

		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			Vector3 scale = t.localScale;
			b.min = Vector3.Scale(b.min, scale);
			b.max = Vector3.Scale(b.max, scale);
			bounds[i] = b;
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
		}

		float y = 0f;
		for (int row = 0; row < rows; ++row)
		{
			float x = 0f;
			for (int col = 0; col < cols; ++col)
			{
				int i = row * cols + col;
				if (i >= children.Count) break;
				Transform t = children[i];
				Bounds b = bounds[i];
				Vector3 pos = t.localPosition;
				// The child's top-left corner goes to the cell's top-left corner inside the padding.
				pos.x = x + padding.x - b.min.x;
				pos.y = -(y + padding.y) - b.max.y;
				t.localPosition = pos;
				x += colWidth[col] + padding.x * 2f;
			}
			y += rowHeight[row] + padding.y * 2f;
		}
	}
}
