/*
 * Shows one award slot of a title list and lets the player inspect or claim it. SetPeerage stores
 * the Peerages source and a slot number, requests the icon from the icon set, and sets icon
 * opacity and the obtain button from the award status. Clicking the slot opens a tooltip: either a
 * colored list of attribute bonuses or a localized gift description, depending on the award type.
 * The obtain button claims the award and redraws the whole title frame. The award, type and status
 * queries take slot - 1, while the icon and gift description queries take slot itself.
 */
using UnityEngine;
using System.Text;

public class UITitleSlot : MonoBehaviour {
    public UISprite icon;
    [HideInInspector]
    int m_slot;
    Peerages m_p;
    public UIEventListener btn_obtain;


    /// <summary>
    /// Claims this slot's award, then refreshes the title frame so every slot redraws with the new
    /// status.
    /// </summary>
    void OnOtain(GameObject go) {
        m_p.GetPeerageAward(m_slot - 1);
        TitleFrame tfrm = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_TITLE_FRAME) as TitleFrame;
        tfrm.Refresh();
    }


	void Start () {
        btn_obtain.onClick += OnOtain;
	}


    /// <summary>
    /// Builds one line per attribute with a positive value, as the localized name, two spaces, then
    /// the value (for example "name  30"). The newline test uses the array position, not the number
    /// of lines already written. If no attribute is positive the text stays empty and no tooltip
    /// opens.
    /// </summary>
    void ShowAttr() {
        if ( null != m_p.m_Attr && m_p.m_Attr.Length > 0 ) {
            StringBuilder sb = new StringBuilder();
            for ( int i = 0; i < m_p.m_Attr.Length; i++ ) {
                ExtraAttr attr = m_p.m_Attr[i];
                if ( attr.m_Attr > 0 ) {
                    string keyName = EquipPropertyDefine.Instance.getEquipPropertyName((int)attr.m_Index);
                    string name = Localization.instance.Get(keyName);
                    sb.Append(name);
                    sb.Append("  ");
                    sb.Append(attr.m_Attr.ToString());
                    
                    if ( i < m_p.m_Attr.Length - 1 )
                        sb.Append("\n");
                }
            }
            string attrDesc = sb.ToString();
            if ( !string.IsNullOrEmpty(attrDesc) ) {
                // The heading is wrapped in NGUI color tags (yellow heading, green body), and the
                // tooltip opens at the current touch position.
                string title = Localization.instance.Get("AttrAddtionAward");
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("[ffff00]");
                sb1.Append(title);
                sb1.Append("[-]\n");
                sb1.Append("[00ff00]");
                sb1.Append(attrDesc);
                sb1.Append("[-]");
                ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, sb1.ToString());
            }
        }
    }


    void OnClick() {
        // Award type 1 lists attribute bonuses. Every other type shows the localized gift
        // description looked up by slot.
        int type = m_p.GetPeerageAwardType(m_slot - 1);
        switch ( type ) {
            case 1:
                ShowAttr();
                break;
            default:
                {
                    string des = m_p.GetPeerageGiftDesc(m_slot);
                    ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get(des));
                }
                break;
        }
    }
	

    void OnIconLoaded(UIAtlas atlas, string szName) {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }


    public void SetPeerage(Peerages p, int slot) {
        m_p = p;
        m_slot = slot;

        GameConfig.Instance.IconSet.FindAtlasBySpriteName(p.GetPeerageIcon(slot), new IconSet.AtlasLoaded(OnIconLoaded));


        // Status 0 dims the icon to 15% alpha and hides the button. Status 1 restores full alpha
        // and shows the button at a fixed local position. Status 2 restores full alpha without the
        // button. Any other value leaves the icon and button as they were.
        int st = p.GetPeerageAwardStatus(slot - 1);
        switch ( st ) {
            case 0:
                {
                    Color c = icon.color;
                    c.a = 0.15f;
                    icon.color = c;
                    btn_obtain.gameObject.SetActive(false);
                }
                
                break;
            case 1:
                {
                    Color c = icon.color;
                    c.a = 1;
                    icon.color = c;
                    btn_obtain.gameObject.SetActive(true);
                    btn_obtain.transform.localPosition = new Vector3(-100, -15, -100);
                }
                
                break;
            case 2:
                {
                    Color c = icon.color;
                    c.a = 1;
                    icon.color = c;
                    btn_obtain.gameObject.SetActive(false);                    
                }
                
                break;
        }
    }
}
