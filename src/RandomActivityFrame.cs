/*
 * Drives a panel for random copies: a paged grid of copy slots, a description of the slot on the
 * current page, and one button that enters the drawn copy when m_nRandomCopyID is above zero or
 * draws one otherwise. CopyManager's onRefreshRandomInfo event calls RefreshRandomInfo, which is
 * subscribed in Start and removed in OnDestroy. Grid repositioning is deferred to the next Update
 * through a flag.
 */
using UnityEngine;

public class RandomActivityFrame : IFrame
{
    public UILocalize loc_CurTitle;
    public UIDyGridPannel   dyPannel;
	public UIEventListener  btn_Get;
    public UILocalize       lb_Desc;
	public UILocalize       lb_Name;
	public UILabel          lb_Button;
	public UISprite         icon;
    public UIEventListener btn_Close;
	
	private int index = -1;
    /// <summary>
    /// Set by RefreshRandomInfo so the grid repositions and returns to its first page on the next
    /// Update, not during the refresh.
    /// </summary>
    private bool Repostion = false;

    /// <summary>
    /// Slots are built only on the first active refresh, so the slot count is fixed from then on;
    /// later refreshes only update the icon, name and button.
    /// </summary>
    private bool init = false;

    void Start()
    {
        dyPannel.OnPage += new UIDyGridPannel.PageChangeDelegate(OnPage);
        CopyManager.MyCopyManager.onRefreshRandomInfo += RefreshRandomInfo;

        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll(false);
        };


        btn_Get.onClick += delegate(GameObject go)
        {
            if (CopyManager.MyCopyManager.m_nRandomCopyID > 0)
            {
                CopyManager.MyCopyManager.ApplyEnterRandomCopy();
            }
            else
            {
                CopyManager.MyCopyManager.DrawCopy();
            }
        };
    }

    void Update()
    {
        if (Repostion)
        {
            Repostion = false;
            dyPannel.root.gameObject.GetComponent<UIGrid>().Reposition();
            dyPannel.ToFirst();
        }
    }

    void OnDestroy()
    {
        CopyManager.MyCopyManager.onRefreshRandomInfo -= RefreshRandomInfo;
    }

    void RefreshRandomInfo()
    {
        // Refreshes that arrive while the frame is inactive are dropped.
        if (!bActive)
            return;

        Repostion = true;
        if (!init)
        {
            CopyManager.MyCopyManager.UpdateRandomCopy();

            int nCount = CopyManager.MyCopyManager.GetRandomCopyNum();

            dyPannel.Create(nCount);

            var list = dyPannel.Childs;

            // Each slot keeps its copy index, which OnPage uses to turn a page number back into a
            // copy index.
            for (int i = 0; i < nCount; ++i)
            {
                GameObject go = list[i];
                UIRandomCopySlot slot = go.GetComponent<UIRandomCopySlot>();
                slot.Index = i;
            }

            init = true;
        }

        if (CopyManager.MyCopyManager.m_nRandomCopyID > 0)
        {
			icon.gameObject.SetActive(true);
			lb_Name.enabled = true;
            string iconName = CopyManager.MyCopyManager.GetCurrentRandomCopyIcon();
			// The atlas lookup runs only when the sprite changes, and OnIconLoaded then applies
			// it.
			if(icon.spriteName != iconName)
				GameConfig.Instance.IconSet.FindAtlasBySpriteName(iconName, OnIconLoaded);
            
            lb_Button.text = Localization.instance.Get("Enter");
            lb_Name.Key = CopyManager.MyCopyManager.GetCurrentRandomCopyName();
        }
        else
        {
            icon.gameObject.SetActive(false);
            lb_Name.enabled = false;
            lb_Button.text = Localization.instance.Get("Draw");
        }
    }

    void OnPage(int i)
    {
        var list = dyPannel.Childs;

        // The page number is replaced by the copy index stored on that slot.
        i = list[i].gameObject.GetComponent<UIRandomCopySlot>().Index;

		index = i;
        lb_Desc.Key = CopyManager.MyCopyManager.GetRandomCopyDesc(i);
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }

    protected override void OnActive(bool active)
    {
        if (active)
        {
            if (CopyManager.MyCopyManager.m_nRandomCompleted)
            {
                // When the random copy is completed, a text effect is raised and the frame hides
                // itself, returning before base.OnActive runs.
                object[] p = new object[] { "RandomCopyCompleted", null, true };
                Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, p);
                this.gameObject.SetActive(false);
                return;
            }
			
            RefreshRandomInfo();
            dyPannel.ResetPosition();
            CopyManager.MyCopyManager.ApplyRandomCopyInfo();

            if (CopyManager.MyCopyManager.m_nRandomCopyID > 0)
            {
                lb_Button.text = Localization.instance.Get("Enter");
            }
            else
            {
                lb_Button.text = Localization.instance.Get("Draw");
            }
        }
        base.OnActive(active);
    }
}
