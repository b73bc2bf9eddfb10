/*
 * Builds the pet catalogue list with one TuQianElement per entry in m_AllPetInfo. Each element
 * gets its pet id and a reference back to this component, and writes Cur_Index when its checkbox
 * becomes checked. The gift icon shows that pet's talent description as a tooltip at the touch
 * position, and the back button returns to the first page.
 */
using UnityEngine;

public class PetTuQian : MonoBehaviour
{
    public UIDynamicListDragPannel dyContentPanel;
    public UIEventListener btn;
    public UIEventListener GiftIcon;
    /// <summary>
    /// This holds a pet id, which is a key of m_AllPetInfo, not a list position; OnClickGift does
    /// nothing when it is not a key.
    /// </summary>
    public int Cur_Index;
    public TuQianElement[] tujians;

    public GameObject page01;
    public GameObject page02;
    
    void Start()
    {
       
        UpdatePerList();
        btn.onClick += OnClickBack;
        GiftIcon.onClick += OnClickGift;
    }

    void Update()
    {

    }

    private void UpdatePerList()
    {

        int childCount = 0;
        childCount = PetManager.MyPetManager.m_AllPetInfo.Count;
        tujians = new TuQianElement[childCount];
        if (PetManager.MyPetManager.m_AllPetInfo.Count > 0)
        {
            dyContentPanel.Create(childCount);

            System.Collections.Generic.List<GameObject> childs = dyContentPanel.Childs;
            int i = 0;
            foreach (SinglePetInfo petInfo in PetManager.MyPetManager.m_AllPetInfo.Values)
            {
                GameObject childObj = childs[i];
                TuQianElement childElem = childObj.GetComponent<TuQianElement>();
                tujians[i] = childElem;
                childElem.m_nIndex = petInfo.PetId;
                childElem.myTuJian = this;
                i++;
            }
        }
    }

    private void OnClickBack(GameObject go)
    {
        
        page01.SetActive(true);
        page02.SetActive(false);
    }

    private void OnClickGift(GameObject go)
    {
        
        if (PetManager.MyPetManager.m_AllPetInfo.ContainsKey(Cur_Index))
        {
          
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, PetManager.MyPetManager.m_AllPetInfo[Cur_Index].TalentDesc.ToString(), true);
        }
    }
}
