/*
 * Fills a dynamic list panel with one PetPieceElement per entry in m_AllPetInfo. It rebuilds the
 * list whenever the manager raises onRefreshPetPieceUI; the handler is added in Start and removed
 * in OnDestroy, so the event no longer calls a destroyed frame.
 */
using UnityEngine;

public class PetPieceFrame : MonoBehaviour
{
    public UIDynamicListDragPannel dyContentPanel;
   
    
    void Start()
    {
        PetManager.MyPetManager.onRefreshPetPieceUI += UpdatePerList;
        
        UpdatePerList();
    }


    /// <summary>
    /// 更新页面上可以查看的宠物碎片列表
    /// </summary>
    private  void UpdatePerList()
    {

        int childCount = 0;
        childCount = PetManager.MyPetManager.m_AllPetInfo.Count;
        if (PetManager.MyPetManager.m_AllPetInfo.Count > 0)
        {

            dyContentPanel.Create(childCount);

            System.Collections.Generic.List<GameObject> childs = dyContentPanel.Childs;
            int i = 0;
            foreach (SinglePetInfo petInfo in PetManager.MyPetManager.m_AllPetInfo.Values)
            {
                GameObject childObj = childs[i];
                PetPieceElement childElem = childObj.GetComponent<PetPieceElement>(); 
                // Children are paired with dictionary values in enumeration order, and each child
                // receives the pet id, not its position.
                childElem.m_nIndex = petInfo.PetId;
                i++;
            }
        }
    }

    private void OnDestroy()
    {
        PetManager.MyPetManager.onRefreshPetPieceUI -= UpdatePerList;
    }
}
