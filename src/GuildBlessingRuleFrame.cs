/*
 * Rule panel for guild blessings: its close button pops the top UI, and whenever the frame is
 * deactivated it reopens the get-blessing frame.
 */
using UnityEngine;

public class GuildBlessingRuleFrame : IFrame {

    public UIEventListener btn_Close;
    public UILabel lab_Remake;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // Deactivation hands the screen back to the get-blessing frame, with a null callback.
        if (active == false)
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GET_GUILD_BLESSING_FRAME,null,false);
        }
    }

	// Use this for initialization
    void Start()
    {
        btn_Close.onClick += (GameObject go) => 
        {
            CommonUIManager.Instance.HideTop();
        };
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
