/*
 * A story frame with a localized text and an icon; activating it records the current time in
 * UIStoryManager.lastClickTime. Setting SpName passes the lookup to the icon set, whose callback
 * assigns the atlas and sprite. Show and Hide switch the game object on before and off after the
 * base calls.
 */
using UnityEngine;


public class storyFrame : IFrame 
{
	

	public UILocalize key;
    public UISprite icon;

	protected override void OnActive (bool active)
	{
		base.OnActive (active);

		UIStoryManager.lastClickTime = Time.time;
	}
	#region set
    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }


	public  string SpName
	{
		
		set
		{
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(value, OnIconLoaded);
		}
	}  
	#endregion
	
	protected override void Update ()
	{
		base.Update ();
	
	}
	
	public override void Show ()
	{
		this.gameObject.SetActive(true);
		base.Show ();
	}
	
	public override void Hide ()
	{
		base.Hide ();
		this.gameObject.SetActive(false);
	}
}
