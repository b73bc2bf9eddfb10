/*
 * Instructions panel whose close button deactivates only its own game object instead of going
 * through CommonUIManager.
 */
using UnityEngine;

public class AidInstructionsFrame : IFrame
{
    public UIEventListener btn_Close;
    public UILocalize loc_des;

    protected override void Start()
    {
        base.Start();
        btn_Close.onClick += (go) =>
        {
            gameObject.SetActive(false);
        };
    }

}
