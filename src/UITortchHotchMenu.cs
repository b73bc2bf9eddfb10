/*
 * Each menu item registers itself as a hint button under its index and, when clicked, makes that
 * index the current page and refreshes its frame.
 */
using UnityEngine;

public class UITortchHotchMenu : MonoBehaviour {
	public UILocalize loc_Text;
	public UISprite sp_h;
	public int Index{
		set{
			m_Index = value;
			// Removes the previous key's hint before registering the new one, so changing the
			// index leaves one hint per item.
			if(!string.IsNullOrEmpty(m_LastKey)){
				UIHintManager.RemoveHintBtn(m_LastKey);
			}
			m_LastKey = "torchMenu" + m_Index.ToString();
			if(m_Li == null){
				m_Li = gameObject.AddComponent<UIEventListener>();
			}
			UIHintManager.AddHintBtn(m_LastKey, m_Li);
		}
	}
	private string m_LastKey;
	private UIEventListener m_Li;
	private int m_Index = -1;
	private void OnClick(){
		HotchpotchManager.MyHotchpotchManager.m_nCurPage = m_Index;
		if(frame != null){
			frame.Refresh();
		}
		else if(newframe != null){
			newframe.Refresh();
		}
	}
	public TortchHotchFrame frame;
	public NewTortchHotchFrame newframe;
}
