/*
 * Shows one entry in a list of pets that can be equipped. Assigning m_nIndex redraws the entry at
 * once from PetManager.MyPetManager.PetCanEquip at that index: name, quality color, localized
 * level text and icon. When the icon name changes, the sprite name is set first, and the atlas is
 * then looked up through the icon set, whose callback assigns atlas and sprite together.
 */
using UnityEngine;
/// <summary>
/// 首页，上阵宠物UI元素
/// </summary>
public class PetGuardListElement : MonoBehaviour {
    
    public UILocalize loc_PetLevel;
    public UILabel lb_PetName;
    public UISprite sp_PetIcon;
    public GameObject petlist ;
    public UILabel[] petInfo;
    public UILabel[] playerInfo;
    public UISprite[] sp_starPets;
    
    public UICheckbox elem;
    public UIEventListener btn_elem;
    public UISprite petInfo_icon;
    public GameObject go_bk;

    /// <summary>
    /// Static, so every instance shares it; it holds the index of the element whose checkbox
    /// ChangeBK last saw checked.
    /// </summary>
    public static int petIndex = 0;
    private int nIndex;
    public int m_nIndex
    {
        get { return nIndex; }
        set
        {
            nIndex = value;
            UpdateElemUI();
        }
    }

    /// <summary>
    /// 更新所有元素的显示
    /// </summary>
    private void UpdateElemUI()
    {
        // PetCanEquip is indexed directly, so m_nIndex must be within its bounds; a null slot
        // leaves the element's earlier contents on screen.
        if (PetManager.MyPetManager.PetCanEquip[m_nIndex] != null)
        {
            lb_PetName.text = PetManager.MyPetManager.PetCanEquip[m_nIndex].m_Name.ToString();
            lb_PetName.color = InvGameItem.GetItemColorByQuality(PetManager.MyPetManager.PetCanEquip[m_nIndex].m_Info.m_nQuality);
            loc_PetLevel.RepacleText = new string[] { PetManager.MyPetManager.PetCanEquip[m_nIndex].Level.ToString() };
            loc_PetLevel.Key = "PetLevel";
            if (sp_PetIcon.spriteName != (PetManager.MyPetManager.PetCanEquip[m_nIndex].PetIcon))
            {
                sp_PetIcon.spriteName = PetManager.MyPetManager.PetCanEquip[m_nIndex].PetIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.PetCanEquip[m_nIndex].PetIcon, OnAtlasLoaded);
            }
        }
    }

    private void ChangeBK()
    {
        if (elem.isChecked)
        {
            petIndex = m_nIndex;
            go_bk.SetActive(true);
        }
        else
        {
            go_bk.SetActive(false);
        }
    }


    private void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_PetIcon.atlas = atlas;
        sp_PetIcon.spriteName = spriteName;
    }
}
