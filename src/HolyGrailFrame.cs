/*
 * Shows another player's profile from OtherRoleInfo.Instance: name, power and a 3D model built
 * through the dummy. The frame opens itself when GlobalTools raises OnShowHolyGrail. That
 * subscription is added in OnLoad and removed in OnDestroy. Each activation re-enables the
 * go_Hides objects, asks every equipment grid to re-layout and then fills in the role data.
 */
using UnityEngine;

public class HolyGrailFrame : IFrame {
    public UILabel lb_fp;
    public UILabel lb_userName;
    public UILabel lb_randtitle;
    public UIEventListener btn_close;
    public UIGrid[] grid_Equips;
    public InGameDummy dumy;
    public GameObject[] go_Hides;
    public GameObject _test1;
    public GameObject _test2;
    string m_Name;
    public override void OnLoad()
    {
        base.OnLoad();
        // Assigning with = replaces any handler already on the close button rather than adding to
        // it.
        btn_close.onClick = OnClose;
        GlobalTools.Instance.OnShowHolyGrail += OnShowHolyGrail;
    }

    /// <summary>
    /// The top player's answer to the grail's question (ListManager's GetTop1Name) opens the frame.
    /// </summary>
    void OnShowHolyGrail()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_HolyGrail_Frame);
    }

    void OnDestroy()
    {
        GlobalTools.Instance.OnShowHolyGrail -= OnShowHolyGrail;
    }

    private void OnClose(GameObject go)
    {
        CommonUIManager.Instance.HideTop();
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            for (int i = 0; i < go_Hides.Length; i++)
            {
                go_Hides[i].SetActive(true);
            }
            for (int j = 0; j < grid_Equips.Length; j++)
            {
                // Sets the flag that makes each grid lay out its children again.
                grid_Equips[j].repositionNow = true;
            }
            ShowRoleInfor();
        }
    }


    private void ShowRoleInfor()
    {
        // The same name feeds m_Name, the title label and the user name label.
        m_Name = OtherRoleInfo.Instance.name;
        lb_randtitle.text = OtherRoleInfo.Instance.name;
        lb_userName.text = OtherRoleInfo.Instance.name;
        lb_fp.text = OtherRoleInfo.Instance.nPow.ToString();

        // Clears the dummy before loading the new role's type, sex, dressing models, weapon and
        // wing.
        dumy.ClearData();
        dumy.SetRoleData(OtherRoleInfo.Instance.roleType, OtherRoleInfo.Instance.roleSex, OtherRoleInfo.Instance.DressingModels, OtherRoleInfo.Instance.WeaponID, OtherRoleInfo.Instance.EquipModel_Wing);
    }

    protected override void Start()
    {
        base.Start();
    }
}
