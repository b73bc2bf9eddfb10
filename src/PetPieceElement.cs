/*
 * Shows one pet's piece progress in a list. Setting m_nIndex looks the pet up by id in
 * m_AllPetInfo and fills its colored name, its current and needed pieces, the shared piece total
 * and a can-combine marker. Clicking the element asks the manager to combine that same pet id. The
 * icon name is set first, and its atlas is applied in OnAtlasLoaded.
 */
using UnityEngine;

public class PetPieceElement : MonoBehaviour
{
    public UILabel lb_PetName;
    public UILabel pieceNum;
    public UILabel powerfulPieceNum;
    public UISprite sp_icon;
    public GameObject ifCompose;

    public  UIEventListener cb_petElem;
    public UICheckbox petElem;
    public GameObject sp_bk;

    private int nIndex;
    
    void Start()
    {
        
        cb_petElem.onClick += new UIEventListener.VoidDelegate(OnClickBtn);
    }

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
    /// 1、更新碎片数量
    /// 2、如果碎片足够合成宠物，显示可合成标记
    /// 3、更新每个元素的碎片名字
    /// </summary>
    private void UpdateElemUI()
    {

        // An id that is not a key leaves every label as it was.
        if (PetManager.MyPetManager.m_AllPetInfo.ContainsKey(m_nIndex))
        {
            SinglePetInfo petInfo = PetManager.MyPetManager.m_AllPetInfo[m_nIndex];
            lb_PetName.text = "[" + petInfo.QualityColor + "]" + petInfo.m_PetName;
            // For example, 3 pieces held and 10 needed shows 3/10.
            pieceNum.text = petInfo.m_nCurrentPiece.ToString() + "/" + petInfo.m_nNeedPiece.ToString();
            powerfulPieceNum.text = PetManager.MyPetManager.m_PetAllPiece.ToString();

            if(petInfo.m_bIsCanCombine)
            {
                ifCompose.SetActive(true);
            }
            else
            {
                ifCompose.SetActive(false);
            }

            if (sp_icon.spriteName != (PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon))
            {
                sp_icon.spriteName = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon, OnAtlasLoaded);
            }

        }
    }

    private void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        sp_icon.atlas = atlas;
        // The sprite name is read again at the current m_nIndex rather than taken from the
        // callback argument, so it follows the pet the element shows when the atlas arrives.
        sp_icon.spriteName = PetManager.MyPetManager.m_AllPetInfo[m_nIndex].m_Icon;
    }

    private void ChangeBk()
    {
        if (petElem.isChecked)
        {
        
            sp_bk.SetActive(true);
        }
        else
        {
            sp_bk.SetActive(false);
        }
    }

    private void OnClickBtn(GameObject go)
    {
        PetManager.MyPetManager.ApplyCombinePet(m_nIndex);
    }
}
