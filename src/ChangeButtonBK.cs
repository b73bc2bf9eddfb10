/*
 * Shows or hides a highlight object to match a checkbox. Setting m_nIndex to 0 checks cb_PetElem
 * and shows the highlight, while any other index only hides it and leaves the checkbox unchanged.
 * ChangeBk copies the checkbox's current state onto the highlight.
 */
using UnityEngine;

public class ChangeButtonBK : MonoBehaviour {

    public GameObject bk_h;//高亮
    public UICheckbox cb_PetElem;
    int nIndex;// elem 和 type 的顺序对应 比如Index是0，则是五行宠物elem，是2则是elem和rank类型的
    public int m_nIndex
    {
        get
        {
            return nIndex;
        }

        set
        {
            nIndex = value;
            if (m_nIndex == 0)
            {
                cb_PetElem.isChecked = true;
                bk_h.SetActive(true);
            }          
            else
            {
                bk_h.SetActive(false);
            }      
        }
    }
    private void ChangeBk()
    {
        if (cb_PetElem.isChecked)
        {
            bk_h.SetActive(true);
        }
        else
        {
            bk_h.SetActive(false);
        }
    }
}
