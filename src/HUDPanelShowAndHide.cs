using UnityEngine;

/// <summary>
/// 设置该节点上的button的onclick
/// hidePanels中的面板会被隐藏，showPanels中的面板会被显示
/// </summary>
public class HUDPanelShowAndHide : MonoBehaviour {
	/// <summary>
	///	需要隐藏的面板
	/// </summary>
	public GameObject[] hidePanels;
	/// <summary>
	/// 需求显示的面板
	/// </summary>
	public GameObject[] showPanels;
	/// <summary>
	/// Hides first, then shows, so a panel in both lists ends up shown; null entries are skipped.
	/// </summary>
	public void OnClick()
	{
		foreach (GameObject hide in hidePanels) {
			if (hide){
				hide.SetActive(false);
			}
		}
		foreach (GameObject show in showPanels) {
			if (show){
				show.SetActive(true);
			}
		}
	}
}
