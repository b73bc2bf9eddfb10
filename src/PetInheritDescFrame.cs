/*
 * Shows the inheritance rules panel, which a Close click removes with HideTop; callers such as
 * PetInheritFrame choose which of baseObj, desObj and huntingRule is visible.
 */
using UnityEngine;

public class PetInheritDescFrame : IFrame
{
    public UIEventListener btn_Close;
    public GameObject baseObj;
    public UILocalize loc_des;

    public GameObject desObj;
    public GameObject huntingRule;
    public override void OnLoad()
    {
        base.OnLoad();
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
    }


}
