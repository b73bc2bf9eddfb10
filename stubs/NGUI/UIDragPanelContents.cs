// Replaces NGUI: UIDragPanelContents, put on items inside a draggable panel so that pressing and dragging them scrolls the panel.
using UnityEngine;

/// <summary>
/// Passes OnPress and OnDrag on to draggablePanel (the nearest one above when not set).
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}

	void OnPress(bool pressed)
	{
		if (enabled && draggablePanel != null) draggablePanel.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && draggablePanel != null) draggablePanel.Drag(delta);
	}
}
