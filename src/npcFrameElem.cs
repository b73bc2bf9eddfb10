/*
 * One clickable NPC entry with a head icon. A click passes m_args to callBack. Setting SpName to a
 * new value assigns the sprite name and asks the icon set to find its atlas, which OnIconLoaded
 * then applies together with the name.
 */
using UnityEngine;

public class npcFrameElem : MonoBehaviour {
	
	public UISprite head;
	public UILocalize cotent;
	public UILocalize status;
	[HideInInspector]
	public object[] m_args;
	public delegate void CallBack(object[] args);
	public CallBack callBack;

	#region MonoBehaviour Functions
	// Use this for initialization
	void Start () {
	
	}
	#endregion
	public string SpName
	{
	
		set
		{
			if(head.spriteName != value)
			{
				head.spriteName = value;
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(value,OnIconLoaded);
			}
		}
	}
	private void OnIconLoaded(UIAtlas atlas, string spName)
	{
		head.atlas = atlas;
		head.spriteName = spName;
	}

	void OnClick () {
		if(null != callBack)
			callBack(m_args);
	
	}
}
