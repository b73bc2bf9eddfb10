/*
 * A menu frame whose first three buttons open the SelvaNexSample customer service, system message
 * and user profile views. The fourth button's handler does nothing, and the close button hides the
 * frame.
 */
using UnityEngine;

public class NorthAmericaFrame:IFrame
{
    public UIEventListener _btn1;
    public UIEventListener _btn2;
    public UIEventListener _btn3;
    public UIEventListener _btn4;
    public UIEventListener _btnclosed;

    protected override void Start()
    {
        base.Start();
        _btn1.onClick += OnOpenCustomerService;
        _btn2.onClick += OnOpenSystemMessages;
        _btn3.onClick += OnOpenProfile;
        _btn4.onClick += OnBtn4Click;
        // Uses "=" rather than "+=", which replaces any handlers already attached to onClick
        // instead of adding to them.
        _btnclosed.onClick = OnBtnClosed;
    }

    private void OnBtnClosed(GameObject go)
    {
        Hide();
    }

    private void OnBtn4Click(GameObject go)
    {
    }

    private void OnOpenCustomerService(GameObject go)
    {
        SelvaNexSample.ShowCustomerServiceView();
    }

    private void OnOpenSystemMessages(GameObject go)
    {
       SelvaNexSample.ShowSystemMessageView();
    }

    private void OnOpenProfile(GameObject go)
    {
        SelvaNexSample.enterUserProfile();
    }
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
        }
    }
}
