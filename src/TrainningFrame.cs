/*
 * Lists the training skills and the hero's spirit value. Each activation rebuilds the list with
 * TrainningSKillNum entries, gives each active entry its index and a hint button, and hides the
 * inactive ones. The table is then repositioned on the next Update, and the spirit label refreshes
 * on every hero attribute change.
 */
using UnityEngine;
using System.Collections.Generic;
public class TrainningFrame : IFrame
{
    public UIListCreateChild contentPanel;
    public UILabel sp;
    /// <summary>
    /// Set on activation and cleared by the next Update, so the table repositions after the new
    /// children exist.
    /// </summary>
    private bool Repostion = false;

    protected override void Start()
    {
        Hero.onAttrDataChanged += this.OnAttrDataChanged;

        base.Start();
    }
    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        sp.text = Hero.MyHero.Spirit.ToString();
    }

    void OnDestroy()
    {
        Hero.onAttrDataChanged -= this.OnAttrDataChanged;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            contentPanel.Create(SkillManager.MySkill.TrainningSKillNum);
            List<GameObject> childs = contentPanel.Childs;
            for (int i = 0; i < childs.Count; i++)
            {
                UITrainningElem elem = childs[i].GetComponent<UITrainningElem>();

                if (SkillManager.MySkill.SkillTrainingActive(i))
                {
                    elem.index = i;
                    UIHintManager.AddHintBtn("SkillTraining" + i, elem.btn_levelUp);

                }
                else
                {
                    elem.gameObject.SetActive(false);
                }
            }
            sp.text = Hero.MyHero.Spirit.ToString();
            Repostion = true;
        }
        
    }


    protected override void Update()
    {
        base.Update();
        if (Repostion)
        {
            Repostion = false;
            contentPanel.root.gameObject.GetComponent<UITable>().repositionNow = true;
   

        }
    }
}
