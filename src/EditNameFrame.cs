/*
 * Edit-name popup for a pet: close hides the top UI, and confirm, when the input label holds text,
 * renames the hero's pet at UIPetListElement.petIndex through ApplyChangeName and then closes.
 */
using UnityEngine;

public class EditNameFrame : IFrame
{
    public UIInput input;

    public UIEventListener btn_Close;

    public UIEventListener btn_Comfirm;


    protected override void Start()
    {
        base.Start();
        btn_Close.onClick += (go) =>
        {
           CommonUIManager.Instance.HideTop();
        };
        btn_Comfirm.onClick += (go) =>
        {
            if (string.IsNullOrEmpty(input.label.text))
                return;

            Hero.MyHero.myRoleData.m_Pets[UIPetListElement.petIndex].ApplyChangeName(input.label.text);
            CommonUIManager.Instance.HideTop();


           
        };
    }



}
