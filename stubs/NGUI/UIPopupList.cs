// Replaces NGUI: UIPopupList, a drop-down list of strings, with this project's index accessor.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the items and the selected one; changing the selection calls onSelectionChange.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange(string item);

	public List<string> items = new List<string>();
	public OnSelectionChange onSelectionChange;

	[SerializeField] string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (onSelectionChange != null) onSelectionChange(mSelectedItem);
		}
	}

	/// <summary>
	/// Position of the selection in items (-1 when none); setting it selects that item.
	/// </summary>
	public int index
	{
		get { return mSelectedItem == null ? -1 : items.IndexOf(mSelectedItem); }
		set { selection = items[value]; }
	}

	void Start()
	{
		// An empty selection starts on the first item.
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) selection = items[0];
	}
}
