// Replaces NGUI: UIGrid, which lays its children out in fixed-size cells.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the children in cells of cellWidth x cellHeight, left to right and downwards (or top
/// to bottom and rightwards for Vertical), starting a new line after maxPerLine (0: never).
/// Inactive children are skipped when hideInactive; sorted orders them by name. Lays out on Start
/// and on the next Update after repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;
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

	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}

	/// <summary>
	/// Lays the children out and returns the first one in layout order (null when there is none).
	/// </summary>
	public Transform RepositionAndGetFirst()
	{
		Reposition();
		List<Transform> list = GetChildList();
		return list.Count > 0 ? list[0] : null;
	}

	List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted) list.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name); });
		return list;
	}
}
