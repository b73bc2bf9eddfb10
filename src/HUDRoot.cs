/*
 * Deactivates every assigned panel in hidePanels once at Start, skipping unassigned entries.
 */
using UnityEngine;

public class HUDRoot : MonoBehaviour {

    /// <summary>
    /// 需要隐藏的面板
    /// </summary>
    public GameObject[] hidePanels;
    void Start()
    {
        foreach (GameObject hide in hidePanels) {
			if (hide){
				hide.SetActive(false);
			}
		}
    }
}
