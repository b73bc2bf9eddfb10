/*
 * Entry screen for sacrificing pets. Start clears the experience slider and grays and disables the
 * sacrifice button. The select button, when the manager's PetList is not empty, opens the list,
 * rebuilds it from the hero's m_Pets slots and moves the panel to a fixed local position.
 */
using UnityEngine;

public class PetXianJi : MonoBehaviour
{
    public UILabel lb_Fighting;
    public UIEventListener  btn_selectPetList;
    public UIEventListener btn_tunShi;
    public UISlider expslider;
    public GameObject petList;
    public GameObject petTunShi; 

    public UIDynamicListDragPannel dyContentPanel;

    void Start()
    {
        expslider.sliderValue = 0;
        btn_selectPetList.onClick += OnClickSelect;
        NGUITools.GrayGameObject(btn_tunShi.gameObject, true);
        // With its collider off, the button cannot be clicked; checking a PetXianJiElement clears
        // the gray state and enables the collider on its own btn_TunShi.
        btn_tunShi.gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }

 

    void OnClickSelect(GameObject go)
    {
       
        if (PetManager.MyPetManager.PetList.Count <= 0)
        {
            return;
        }
        petList.SetActive(true);
        UpdatePerList();
        dyContentPanel.gameObject.transform.localPosition = new Vector3(-344f, 180f,-100f);
     
    }

    /// <summary>
    /// 更新列表
    /// </summary>
    private void UpdatePerList()
    {
        
        int childCount = 0;
        // Only non-null slots are counted, and each child gets the m_Pets index of the
        // occupied slot it shows.
        SinglePet[] pets = Hero.MyHero.myRoleData.m_Pets;
        if (pets != null && pets.Length != 0)
        {
            for (int i = 0;i<pets.Length;i++)
            {
                if (pets[i] != null)
                {
                    childCount++;//计算出宠物的个数
                }   
            }

			for (int i = 0; i < dyContentPanel.Childs.Count; ++i)
			{
				// Old child objects are destroyed and RemoveAll is called before Create builds
				// childCount new ones.
				Destroy(dyContentPanel.Childs[i]);
			}
            dyContentPanel.RemoveAll();
           
                dyContentPanel.Create(childCount);
                System.Collections.Generic.List<GameObject> childs = dyContentPanel.Childs;
                int slot = 0;
                // The inner loop moves slot past null entries; for m_Pets [A, null, B] there are
                // two children, given indexes 0 and 2.
                for (int i = 0; i < childs.Count; i++)
                {
                    while (pets[slot] == null) slot++;
                    GameObject childObj = childs[i];
                    PetXianJiElement childElem = childObj.GetComponent<PetXianJiElement>();
                  
                    childElem.m_nIndex = slot++;
                }
            
           
            
        }
    }
}
