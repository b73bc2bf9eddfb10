/*
 * Shows one page of guilds that can be challenged to a guild PK, taken from
 * GuildManager.m_GuildPKInfo, with previous and next buttons and a page label. RefreshItem fills
 * the entries and records the page. Clicking an entry highlights it and either refuses the
 * player's own guild or asks GuildManager to start a PK against it. The paging buttons step
 * PageNum and ask GuildManager to reopen the list.
 */
using UnityEngine;

public class OtherGuildListFrame :IFrame {

	public static OtherGuildListFrame My;

	public UIEventListener btn_Close;
	public UIEventListener btn_Previous;			//上一页
	public UIEventListener btn_Next;					//下一页

	public UILabel lb_PageNum;

	public UIGuildInfoItem[] m_UIGuildInfoItem; 		//公会列表

	/// <summary>
	/// Current zero-based page; set by SetPageNum and stepped by the paging buttons.
	/// </summary>
	int PageNum;
	void Awake () {
		My = this;
	}
	void Start () {
		btn_Close.onClick += delegate(GameObject go) {
			CommonUIManager.Instance.HideTop();
		};
		btn_Previous.onClick += OnClickBtnPrevious;
		btn_Next.onClick += OnClickBtnNext;
	}

	void Update () {
	
	}

	public override void OnLoad ()
	{
		base.OnLoad ();

		foreach( UIGuildInfoItem slot in m_UIGuildInfoItem )
		{
			slot.OnClickItem += OnClickItem;
		}
	}

	/// <summary>
	/// Clears all highlights, then highlights the clicked entry and acts on its guild ID.
	/// </summary>
	void OnClickItem (int index)
	{
		//设置选中状态
		SetItemSelectState ();


		int i = 0;
		foreach (UIGuildInfoItem bt in m_UIGuildInfoItem)
		{
			
			if (index == i)
			{
				bt.spr_Bk.gameObject.SetActive(true);
				if(m_UIGuildInfoItem[index].m_GuildPKInfo.m_GuildID == Hero.MyHero.RoleLoginData.guildID)//公会相同
				{
					UIFontEffectManager.AddFontEffect( "NotCombatMyGuild", null, true, 3f, 0.2f, 0f, 0.3f, 0f );
				}
				else
				{
					// ToGuildID is stored before the PK request is sent for that guild.
					GuildManager.Instance.ToGuildID = m_UIGuildInfoItem[index].m_GuildPKInfo.m_GuildID;
					GuildManager.Instance.ApplySatrtGuildPK(m_UIGuildInfoItem[index].m_GuildPKInfo.m_GuildID);
				}
			}
			i++;
		}
	}

	void SetItemSelectState()
	{
		//复原所有物品的状态
		foreach (UIGuildInfoItem bt in m_UIGuildInfoItem)
		{
			bt.spr_Bk.gameObject.SetActive(false);
		}
	}

	public void RefreshItem (int page)
	{
		//设置选中状态
		SetItemSelectState ();

		//顺序更新
		int i = 0;
		// Fills entries in order and returns once every entry is used, so extra guilds are not
		// shown and the page label is left unchanged; when guilds run out first, the remaining
		// entries are hidden.
		foreach (Lite.Manager.GuildPKInfo info in GuildManager.Instance.m_GuildPKInfo)
		{
			if(i >= m_UIGuildInfoItem.Length)
				return;
			
			m_UIGuildInfoItem[ i ].gameObject.SetActive (true);
			m_UIGuildInfoItem[ i ].m_GuildPKInfo = info;
			//ShowTexture
			m_UIGuildInfoItem[ i ].SetItemValue ();
			i ++;
		}
		for (; i < m_UIGuildInfoItem.Length; i++)
		{
			m_UIGuildInfoItem[ i ].gameObject.SetActive (false);
		}
		SetPageNum (page);
	}

	void SetPageNum (int page)
	{
		PageNum = page;
		//先判断下是否>0
		if (GuildManager.Instance.m_TotalGuildPKInfoCount > 0)
		{
			// m_TotalGuildPKInfoCount serves as the page total: page 0 with a total of 3 reads
			// 1/3.
			lb_PageNum.text = (page + 1).ToString () + '/' + GuildManager.Instance.m_TotalGuildPKInfoCount.ToString ();
		}
		else
		{
			//没有公会
			lb_PageNum.text = "0/0";
		}
	}

	void OnClickBtnPrevious( GameObject go ) 
	{
		if (PageNum > 0)
		{
			PageNum --;                     
			GuildManager.Instance.ApplyOpenGuildPKListFrame();
		}
		else
		{
			UIFontEffectManager.AddFontEffect( "IsFirstPage", null, true, 3f, 0.2f, 0f, 0.3f, 0f );
		}
	}
	
	void OnClickBtnNext( GameObject go )
	{
		// Next is allowed only while another page exists, for example PageNum 1 with a total of 3.
		if (GuildManager.Instance.m_TotalGuildPKInfoCount > PageNum + 1)
		{
			PageNum ++;
			GuildManager.Instance.ApplyOpenGuildPKListFrame();
		}
		else
		{
			UIFontEffectManager.AddFontEffect( "IsLasePage", null, true, 3f, 0.2f, 0f, 0.3f, 0f );
		}
	}
}
