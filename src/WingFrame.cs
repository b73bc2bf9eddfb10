/*
 * Displays the hero's wing: a preview dummy dressed in the hero's current models, the localized
 * wing name with a level suffix, and one row per wing attribute. OnLoad subscribes to two
 * WingManager events: a wing update re-runs Refresh, and the open event shows this frame.
 * OnDestroy removes both handlers, so a destroyed frame is not called back. On activation the hide
 * checkbox is set from WingManager.IsShowWing. OnValueChanged writes the checkbox state back to
 * the manager and to PlayerPrefs, re-applies the hero's wing model, then refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class WingFrame : IFrame
{
    public UILabel lb_Name;
    public Transform dumyPos;

    public UICheckbox btn_Hide;
    public UILocalize loc_Btn;
    public UIKeyValue[] kv_attrs;
    public InGameDummy dummy;
    bool firstactivedflag = true;

    /// <summary>
    /// Rebuilds the preview dummy from the hero's role, sex, dressing models, weapon and wing
    /// model, clearing its old data first; it does nothing when no dummy is assigned.
    /// </summary>
    private void RefreshPlayer()
    {
        if (null != dummy)
        {
            dummy.ClearData();
            dummy.SetRoleData(
                Hero.MyHero.RoleType,
                Hero.MyHero.Sex,
                Hero.MyHero.DressingModels,
                Hero.MyHero.WeaponID,
                Hero.MyHero.WingModelID
                );
        }
    }
    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (bActive)
        {
            if (WingManager.MyWingManager.IsShowWing)
            {
                btn_Hide.isChecked = true;
            }
            else
            {
                btn_Hide.isChecked = false;
            }
            Refresh();
        }
    }

    public override void OnLoad()
    {
        WingManager.MyWingManager.onUpdateWing += Refresh;
        // The wing screen opens once the server has answered the opening request.
        WingManager.MyWingManager.onOpenUI += OnOpenUI;
    }

    void OnOpenUI()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_WING_FRAME);
    }

    void OnDestroy()
    {
        WingManager.MyWingManager.onUpdateWing -= Refresh;
        WingManager.MyWingManager.onOpenUI -= OnOpenUI;
    }

    void Refresh()
    {
        if (null != dummy)
        {

            dummy.ClearData();
            dummy.SetRoleData(
                Hero.MyHero.RoleType,
                Hero.MyHero.Sex,
                Hero.MyHero.DressingModels,
                Hero.MyHero.WeaponID,
                Hero.MyHero.WingModelID
                );
        }
        string strName = WingManager.MyWingManager.WingName;
        int lv = WingManager.MyWingManager.WingLevel;
        lb_Name.text = Localization.instance.Get(strName);
        // The level suffix is appended only for a positive level and a non-empty name, e.g. level
        // 3 gives the localized name followed by " +3", while level 0 shows the name alone.
        if (lv > 0 && !string.IsNullOrEmpty(strName))
        {
            lb_Name.text += " +" + lv.ToString();
        }
        RefreshAttr();
    }

    void RefreshAttr()
    {
        List<ExtraAttr> list = WingManager.MyWingManager.WingAttr();
       int i = 0;
        foreach (ExtraAttr element in list)
        {
            // Each attribute fills the next row in list order, so kv_attrs needs at least as many
            // entries as WingAttr returns.
            UIKeyValue kv = kv_attrs[i];
            kv.gameObject.SetActive(true);
            kv.key.Key = EquipPropertyDefine.Instance.getEquipPropertyName((int)element.m_Index);
            kv.value.text = "+" + element.m_Attr.ToString();
            ++i;
        }
       // Rows past the last attribute are hidden, e.g. 3 attributes with 5 rows hide rows 3 and 4.
       for (int j = i; j < kv_attrs.Length; ++j )
       {
           kv_attrs[j].gameObject.SetActive(false);
       }
    }

    void OnValueChanged(bool isactived)
    {
        if (btn_Hide.isChecked)
        {
            WingManager.MyWingManager.IsShowWing = true;
            // Saved under the PlayerPrefs key "IsShowWing" as 1 or 0, so the choice outlives the
            // session.
            PlayerPrefs.SetInt("IsShowWing", 1);
        }
        else
        {
            WingManager.MyWingManager.IsShowWing = false;
            PlayerPrefs.SetInt("IsShowWing", 0);
        }
        // The flag is stored before ChangeWing is called with the hero's current wing model id,
        // and Refresh then rebuilds the dummy and labels.
        PlayerDress dress = (PlayerDress)Hero.MyHero.heroObj.GetComponent(typeof(PlayerDress));
        dress.ChangeWing(Hero.MyHero.WingModelID);
        Refresh();
    }
}
