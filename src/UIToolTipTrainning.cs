/*
 * Shows one training entry of SkillManager.MySkill, chosen by index i: the icon, name, level and
 * current bonus. When there is a next level, it also shows the next bonus and the two upgrade
 * costs. The icon arrives through OnIconLoaded after the atlas lookup answers.
 */
using UnityEngine;
public class UIToolTipTrainning : MonoBehaviour
{
    public UISprite icon;
    public UILocalize loc_Name;
    public UILabel lb_lv;
    public UIKeyValue kv_Cur;
    public UIKeyValue kv_Next;
    public GameObject go_Cost;
    public UILabel lb_Gold;
    public UILabel lb_Peerage;

    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }

    public void ShowTrainning(int i)
    {
        //icon
        string sqName = SkillManager.MySkill.GetSkillTrainingIcon(i);
        if (sqName != icon.spriteName)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(sqName, OnIconLoaded);
        }

        //name
        string szLocName = SkillManager.MySkill.GetSkillTrainingName(i);
        // The name key and the level text are reassigned only when they differ from what is
        // already shown.
        if(szLocName !=loc_Name.key)
        {
          loc_Name.Key =  szLocName;
        }
        //lv
        string szLv = "Lv." + SkillManager.MySkill.GetSkillTrainingLevel(i);
        if (szLv != lb_lv.text)
        {
            lb_lv.text = szLv;
        }
        //cur Attr
        kv_Cur.value.text = "+" + SkillManager.MySkill.GetSkillTrainingNum(i).ToString();
        kv_Cur.key.Key = SkillManager.MySkill.GetSkillTrainingAttrName(i);

        //Next Attr
        int m = SkillManager.MySkill.GetSkillTrainingNextNum(i);
        // A next value of zero or less hides both the next-level row and the cost block. A
        // positive value such as 12 shows "+12" under the same attribute name, together with both
        // costs.
        if (m > 0)
        {
            kv_Next.gameObject.SetActive(true);
            go_Cost.SetActive(true);
            kv_Next.key.Key = SkillManager.MySkill.GetSkillTrainingAttrName(i);
            kv_Next.value.text = "+" + m.ToString();

            //升级费用
            lb_Gold.text = SkillManager.MySkill.GetSkillTrainingLvupMoney(i).ToString();
            lb_Peerage.text = SkillManager.MySkill.GetSkillTrainingLvupSpi(i).ToString();
        }
        else
        {
            kv_Next.gameObject.SetActive(false);
            go_Cost.SetActive(false);
        }
    }
}
