/*
 * Lists challenge players from CopyManager in a dynamic scroll panel with slots numbered from 1.
 * The scroll position is reset in the next LateUpdate after each rebuild.
 */
using UnityEngine;

public class ChallengeListFrame : IFrame {
	public UIEventListener btn_Close;
	public UIDynamicListDragPannel dyPannel;
	public UILocalize loc_Title;

	public bool repostion = false;

	protected override void Start()
	{
		btn_Close.onClick += (go) => {
			CommonUIManager.Instance.HideTop();
		};
		base.Start();
	}

	protected override void OnActive(bool active) {
		base.OnActive(active);
		if (active) {
			UpdatePlayerList();
		}
	}

	private void LateUpdate()
	{
		if (repostion)
		{
			// Done in LateUpdate, after the frame that created the new children.
			dyPannel.ResetPosition();
			repostion = false;
		}
	}

	private void UpdatePlayerList() {
		repostion = true;
		ChallengePlayerInfo[] cpi = CopyManager.MyCopyManager.GetChallengePlayerList();
		if (cpi == null){
			// A null list still rebuilds the panel, empty.
			dyPannel.Create(0);
			return;
		}
		else
		{
			dyPannel.Create(cpi.Length);	
		}
		System.Collections.Generic.List<GameObject> childs = dyPannel.Childs;
		for (int i = 0; i < cpi.Length; ++i) {
			UIChalengeListSlot c = childs[i].GetComponent<UIChalengeListSlot>();
			c.index = i + 1;
			c.CPI = cpi[i];
		}
	}
}
