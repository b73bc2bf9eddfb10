/*
 * Shows an activity's two exchange offers, each with the items it costs, and sends an exchange
 * request when the player owns every listed item. OnActive reads the activity selected in
 * ActivityManager, finds its ActivityConfig and calls FreshFrame. FreshFrame fills both slots from
 * Collect.dic and sets the _caniphone and _canipad flags, which the two exchange buttons then
 * read. RfreshExchange re-reads only those flags after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class WordExchangeFrame : IFrame 
{
       public static WordExchangeFrame Instance;
	   
	   public UILabel _lbtitle;
	   public UIEventListener _btnclose;
	   public UIEventListener _btniphone;
	   public UIEventListener _btnipad;
	   
	   private SingleActivity _wordexchangeSingleActivity;
	   private ActivityConfig _activityConfig;
	   
	   public UISprite _sp0;
	   public UISprite _sp1;
	   public UILabel _lb0;
	   public UILabel _lb1;
	   public UIEventListener _gift0;
	   public UIEventListener _gift1;
	   
	   /// <summary>
	   /// Both flags start false, so pressing an exchange button before FreshFrame has run shows
	   /// the NotEnoughItem effect instead of sending a request.
	   /// </summary>
	   private bool _canipad=false;
	   private bool _caniphone=false;
	   
	   private string _des0;
	   private string _des1;
	   
    private void Awake()
    {	
        Instance = this;
    }
	
	public override void OnLoad()
    {
        base.OnLoad();
		if(_btniphone)
		{
			_btniphone.onClick = OnExchangeIphone;
		}
		if(_btnipad)
		{
			_btnipad.onClick = OnExchangeIpad;
		}
		if(_btnclose)
		{
			_btnclose.onClick = OnCloseFrame;
		}
		if(_gift0)
		{
			_gift0.onClick = OnShowTip0;
		}
		if(_gift1)
		{
			_gift1.onClick = OnShowTip1;
		}
    }
	void OnShowTip1(GameObject go)
	{
	    ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos,_des1,false);
	}
	void OnShowTip0(GameObject go)
	{
	    ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos,_des0,false);
	}
	void OnCloseFrame(GameObject go)
	{
	     // Closing asks ActivityManager for the activity info again, then calls the onShaLou hook
	     // with true if one is set.
	     ActivityManager.MyActivityManager.ApplyActivitiesInfo();
	     if ( GlobalTools.Instance.onShaLou!=null)
       	    	GlobalTools.Instance.onShaLou(true);
	}
	
	
    protected override void OnActive( bool active )
	{
	  base.OnActive( active );
	  if(active)
	  {
	     _wordexchangeSingleActivity = ActivityManager.MyActivityManager.m_SelectAc;
		 // If the selected activity has no config, the title, slots and flags keep whatever the
		 // last activation left.
		 if(ActivityConfig.dic.ContainsKey(_wordexchangeSingleActivity.m_nID))
		 {
		     _activityConfig =  ActivityConfig.dic[_wordexchangeSingleActivity.m_nID];
			 _lbtitle.text = _activityConfig.namekey;
		     FreshFrame();
		 }
	  }
	}
	void OnExchangeIpad(GameObject go)
	{
		if(_canipad)
		{
		  Exchange(2);
		}
		else
		{
		    UIFontEffectManager.AddFontEffect("NotEnoughItem", null, true, 3f, 0.2f,0.0f,0.3f,0,false,false,0,20f,20f);
		}
	}
	void FreshFrame()
	{
	    // Walks every Collect entry; one whose Type equals the activity's nSubType fills slot 0
	    // when CostType is 1 and slot 1 when CostType is 2, and a later match overwrites an
	    // earlier one.
	    int i=0,j=0;
	    foreach(KeyValuePair<int, Collect> var in  Collect.dic)
		{
		     if(var.Value.Type==_activityConfig.nSubType &&var.Value.CostType==1)
			{

			  
			  _lb0.text =Localization.Localize(var.Value.ItemDes);
			  _des0 = Localization.Localize(var.Value.GiftDesc);
               string iconName2 = var.Value.GiftIcon;
                // The icon is requested only when the sprite name differs; OnGift0Loased applies
                // the atlas and name once the atlas is found.
                if (this._sp0.spriteName != iconName2)
                {
                      GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName2, new IconSet.AtlasLoaded(this.OnGift0Loased));
                  
                }
				// A slot is available only if every ItemID count is above zero: with counts 3 and
				// 0 the loop stops at the second item with false, and with counts 3 and 1 it
				// reaches i+1 == 2 and sets true. An empty ItemID leaves the flag unchanged.
				int len = var.Value.ItemID.Length;
				for ( i=0; i<len; ++i )
				{
					int num = Hero.MyHero.HeroBackpack.CountItemNum( var.Value.ItemID[i] );
					if ( num <= 0 )
					{
						_caniphone = false;
						break;
					}
					if ( i+1 == len )
						_caniphone = true;
				}
				
			}
			else if(var.Value.Type==_activityConfig.nSubType &&var.Value.CostType==2)
			{
			      _lb1.text =Localization.Localize(var.Value.ItemDes);
			      _des1 = Localization.Localize(var.Value.GiftDesc);
                string iconName2 = var.Value.GiftIcon;
                if (this._sp1.spriteName != iconName2)
                {
                      GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName2, new IconSet.AtlasLoaded(this.OnGift1Loased));
                  
                }
				int len = var.Value.ItemID.Length;
				for (  j=0; j<len; ++j )
				{
					int num = Hero.MyHero.HeroBackpack.CountItemNum( var.Value.ItemID[j] );
					if ( num <= 0 )
					{
						_canipad = false;
						break;
					}
					if ( j+1 == len )
						_canipad = true;
				}
			}
		}
	}
	void OnGift0Loased(UIAtlas atlas, string spritename)
    {
        this._sp0.atlas = atlas;
        this._sp0.spriteName = spritename;
    }
	 void OnGift1Loased(UIAtlas atlas, string spritename)
    {
        this._sp1.atlas = atlas;
        this._sp1.spriteName = spritename;
    }
	void OnExchangeIphone(GameObject go)
	{
	   if(_caniphone)
	   {
	       Exchange(1);
	   }
	    else
		{
		    UIFontEffectManager.AddFontEffect("NotEnoughItem", null, true, 3f, 0.2f,0.0f,0.3f,0,false,false,0,20f,20f);
		}
	}
	private void Exchange(int exchangetype)
	{
	   // The request goes out only with a working network and a loaded config, while
	   // onShaLou(true) fires whenever the network check passes.
	   if(Game.Instance.NetWorkOk())
	   {if(_activityConfig!=null)NetLogic.Instance.ZimucollentActive(exchangetype,
	                                               _activityConfig.nDActiveID);
	  
	   if ( GlobalTools.Instance.onShaLou!=null)
            GlobalTools.Instance.onShaLou(true);
      }
	}
	public void RfreshExchange()
	{
	   // Invoke finds the method by its name string, so renaming InvokeDelay would stop this
	   // refresh without a compile error.
	   Invoke("InvokeDelay",0.3f);
	}	 
	/// <summary>
	/// Repeats FreshFrame's availability checks without touching labels, icons or tooltips; it
	/// reads _activityConfig, so OnActive must have set it first.
	/// </summary>
	void InvokeDelay()
	{
	    int i=0,j=0;
	    foreach(KeyValuePair<int, Collect> var in  Collect.dic)
		{
		     if(var.Value.Type==_activityConfig.nSubType &&var.Value.CostType==1)
			{
				int len = var.Value.ItemID.Length;
				for ( i=0; i<len; ++i )
				{
					int num = Hero.MyHero.HeroBackpack.CountItemNum( var.Value.ItemID[i] );
					if ( num <= 0 )
					{
						_caniphone = false;
						break;
					}
					if ( i+1 == len )
						_caniphone = true;
				}
				
			}
			else if(var.Value.Type==_activityConfig.nSubType &&var.Value.CostType==2)
			{
			      
				int len = var.Value.ItemID.Length;
				for (  j=0; j<len; ++j )
				{
					int num = Hero.MyHero.HeroBackpack.CountItemNum( var.Value.ItemID[j] );
					if ( num <= 0 )
					{
						_canipad = false;
						break;
					}
					if ( j+1 == len )
						_canipad = true;
				}
			}
		}
	}
}
