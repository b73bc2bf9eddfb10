// Replaces NGUI: UIDraggablePanel (2.x), a clipped panel whose content is scrolled by dragging, with this project's paging (gridCenter, SpringTo).
using UnityEngine;

/// <summary>
/// Scrolls the content of the clipped panel on this object: moving the panel moves the content,
/// and the clip range moves back by the same amount, so the visible area stays put. scale says
/// which axes scroll (x, y). With a gridCenter, the children of that grid are pages (or items)
/// and the panel springs so that page curGridIndex sits where the panel started (mInitPos).
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	/// <summary>
	/// Axes that scroll: (1, 0, 0) horizontal, (0, 1, 0) vertical.
	/// </summary>
	public Vector3 scale = new Vector3(1f, 0f, 0f);

	/// <summary>
	/// Called when a drag ends.
	/// </summary>
	public OnDragFinished onDragFinished;

	/// <summary>
	/// True while the panel is held (pressed).
	/// </summary>
	public bool mPressed = false;

	/// <summary>
	/// The move the panel needed at the end of the last drag to get back inside the clip area
	/// (zero when it was inside): negative y means the content had been dragged up past its end.
	/// </summary>
	public Vector3 constraintDirection = Vector3.zero;

	/// <summary>
	/// The grid whose children are the pages; null for a plain scrolling panel.
	/// </summary>
	public UIGrid gridCenter;

	/// <summary>
	/// Index of the page shown (among gridCenter's children).
	/// </summary>
	public int curGridIndex = 0;

	protected Transform mTrans;
	protected UIPanel mPanel;

	/// <summary>
	/// The panel's local position at Start: a page is shown by bringing it there.
	/// </summary>
	protected Vector3 mInitPos;

	bool mDragging = false;

	void Awake()
	{
		mTrans = transform;
		mPanel = GetComponent<UIPanel>();
	}

	protected virtual void Start()
	{
		// The panel may have been added after this component.
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		mInitPos = mTrans.localPosition;
	}

	/// <summary>
	/// Called after curGridIndex changed to page i.
	/// </summary>
	protected virtual void OnPageChanged(int i)
	{
	}

	/// <summary>
	/// Springs offset pages forward (negative: back) from curGridIndex, stopping at the first and
	/// last active page.
	/// </summary>
	public void SpringTo(int offset)
	{
		if (gridCenter == null) return;
		int count = ActivePageCount();
		if (count == 0) return;
		int index = Mathf.Clamp(curGridIndex + offset, 0, count - 1);
		SpringPanel.Begin(gameObject, mTrans.localPosition + PageOffset(gridCenter.transform.GetChild(index)), 13f);
		curGridIndex = index;
		OnPageChanged(index);
	}

	/// <summary>
	/// Stops a running spring, so that a position set right after is not moved on by it.
	/// </summary>
	public void SetToEnd2()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>
	/// Shows the end of the content: its bottom (right for a horizontal panel) at the bottom
	/// (right) of the clip area; content smaller than the area stays at the start.
	/// </summary>
	public void SetToEnd()
	{
		if (!HasClip()) return;
		SetToEnd2();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mTrans);
		Vector4 cr = mPanel.clipRange;
		Vector3 delta = Vector3.zero;
		if (scale.x != 0f)
			delta.x = b.size.x > cr.z ? cr.x + cr.z * 0.5f - b.max.x : cr.x - cr.z * 0.5f - b.min.x;
		if (scale.y != 0f)
			delta.y = b.size.y > cr.w ? cr.y - cr.w * 0.5f - b.min.y : cr.y + cr.w * 0.5f - b.max.y;
		MoveRelative(delta);
	}

	/// <summary>
	/// Shows the start of the content: its top-left corner at the top-left of the clip area.
	/// </summary>
	public void ResetPosition()
	{
		if (!HasClip()) return;
		SetToEnd2();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mTrans);
		Vector4 cr = mPanel.clipRange;
		Vector3 delta = Vector3.zero;
		if (scale.x != 0f) delta.x = cr.x - cr.z * 0.5f - b.min.x;
		if (scale.y != 0f) delta.y = cr.y + cr.w * 0.5f - b.max.y;
		MoveRelative(delta);
	}

	/// <summary>
	/// This panel keeps no scroll bars, so there is nothing to update; the content bounds are
	/// measured afresh each time they are needed.
	/// </summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	/// <summary>
	/// Brings the content back inside the clip area on the scrolling axes (content larger than
	/// the area fills it, smaller content lies within it), at once or by a spring. Returns whether
	/// it had to move.
	/// </summary>
	public bool RestrictWithinBounds(bool instant)
	{
		constraintDirection = Vector3.zero;
		if (!HasClip()) return false;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mTrans);
		Vector4 cr = mPanel.clipRange;
		Vector3 offset = Vector3.zero;
		if (scale.x != 0f) offset.x = Constrain(b.min.x, b.max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f);
		if (scale.y != 0f) offset.y = Constrain(b.min.y, b.max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f);
		constraintDirection = -offset;
		if (offset.sqrMagnitude < 0.0001f) return false;
		if (instant)
		{
			SetToEnd2();
			MoveRelative(-offset);
		}
		else
		{
			SpringPanel.Begin(gameObject, mTrans.localPosition - offset, 13f);
		}
		return true;
	}

	/// <summary>
	/// Pressing stops a spring; releasing after a drag snaps to the nearest page (with a
	/// gridCenter) or back inside the clip area, and reports the end of the drag.
	/// </summary>
	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		mPressed = pressed;
		if (pressed)
		{
			SetToEnd2();
			return;
		}
		if (!mDragging) return;
		mDragging = false;
		UICamera.s_Draging = false;
		if (gridCenter != null) SpringTo(NearestPage() - curGridIndex);
		else RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}

	/// <summary>
	/// Moves the content by the drag delta on the scrolling axes.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (!mDragging) constraintDirection = Vector3.zero;
		mDragging = true;
		UICamera.s_Draging = true;
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
	}

	bool HasClip()
	{
		return mPanel != null && mPanel.clipRange.z > 0f && mPanel.clipRange.w > 0f;
	}

	void MoveRelative(Vector3 delta)
	{
		mTrans.localPosition += delta;
		if (mPanel != null)
		{
			Vector4 cr = mPanel.clipRange;
			cr.x -= delta.x;
			cr.y -= delta.y;
			mPanel.clipRange = cr;
		}
	}

	/// <summary>
	/// How far the clip area must move (in the panel's space) to satisfy the content.
	/// </summary>
	static float Constrain(float contentMin, float contentMax, float clipMin, float clipMax)
	{
		bool larger = contentMax - contentMin > clipMax - clipMin;
		if (larger ? clipMin < contentMin : contentMin < clipMin) return contentMin - clipMin;
		if (larger ? clipMax > contentMax : contentMax > clipMax) return contentMax - clipMax;
		return 0f;
	}

	/// <summary>
	/// Move of the panel that brings the page to mInitPos.
	/// </summary>
	Vector3 PageOffset(Transform page)
	{
		Vector3 pos = mTrans.parent != null ? mTrans.parent.InverseTransformPoint(page.position) : page.position;
		return mInitPos - pos;
	}

	int ActivePageCount()
	{
		Transform grid = gridCenter.transform;
		int count = 0;
		for (int i = 0; i < grid.childCount; ++i)
			if (grid.GetChild(i).gameObject.activeSelf) ++count;
		return count;
	}

	int NearestPage()
	{
		Transform grid = gridCenter.transform;
		int count = ActivePageCount();
		int best = curGridIndex;
		float bestDist = float.MaxValue;
		for (int i = 0; i < count; ++i)
		{
			float dist = PageOffset(grid.GetChild(i)).sqrMagnitude;
			if (dist < bestDist)
			{
				bestDist = dist;
				best = i;
			}
		}
		return best;
	}
}
