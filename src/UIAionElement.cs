using UnityEngine;

/// <summary>
/// A floor row of the tower frame; the frame gives it its place in the list. It shows the floor's
/// name and enters the floor when clicked (CopyManager refuses a floor above the highest reached).
/// </summary>
public class UIAionElement : MonoBehaviour
{
    public UILabel lb_Name;
    public UIEventListener elemListener;
    int nIndex;
    public int m_nIndex
    {
        get { return nIndex; }
        set
        {
            nIndex = value;
            lb_Name.text = CopyManager.MyCopyManager.GetFloorName(value);
        }
    }

    void Start()
    {
        elemListener.onClick += EnterFloor;
    }

    void EnterFloor(GameObject go)
    {
        CopyManager.MyCopyManager.ApplyEnterFloor(m_nIndex);
    }
}
