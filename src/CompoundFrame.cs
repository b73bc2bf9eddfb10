/*
 * Drives a panel for combining a stacked item into fewer, higher items: the selected stack lives
 * in the static UIDimandCompoundSlot.m_item, and the text of lb_num holds the chosen number of
 * combines. OnAdd, OnReduce and OnCompound parse that text, UpdateNum resets it to the largest
 * possible count, and UpdateCost reads it back to price the combine. Backpack drop and combine
 * events re-read the selected stack by UID and refresh. OnActive picks the description and menu
 * values from the static CompoundType, then clears the selection.
 */
using UnityEngine;

public class CompoundFrame : IFrame 
{
	public UIEventListener btn_Add;
	public UIEventListener btn_Reduce;
	public UIEventListener btn_Compound;
	
	public UILabel lb_num;
	public GameObject desGo;
	public GameObject inforGo;

	public UILabel cost_Num;
	public UIDimandCompoundSlot cSlot;

	public UILocalize loc_Des;
	/// <summary>
	/// Read in OnActive: 0, 1 and 2 each choose a description key, menu type and Recheck value; any
	/// other value leaves the previous ones in place.
	/// </summary>
	public static int CompoundType = 0;

	protected override void Start()
	{
		btn_Add.onClick += OnAdd;
		btn_Reduce.onClick += OnReduce;
		btn_Compound.onClick += OnCompound;

        // Both events route to OnCombine so the counts follow backpack changes; OnDestroy removes
        // these handlers.
        Hero.MyHero.HeroBackpack.onDrop += OnCombine;
        SocketGemManager.MySocketGemManager.onCombine += OnCombine;

		base.Start();
	}

    private void OnDestroy()
    {
        // The null check guards only the backpack handler; the gem manager handler is removed
        // unconditionally.
        if (Hero.MyHero != null)
        {
            Hero.MyHero.HeroBackpack.onDrop -= OnCombine;
        }
        SocketGemManager.MySocketGemManager.onCombine -= OnCombine;
    }

    private void OnCombine()
    {
        if(UIDimandCompoundSlot.m_item != null)
        {
            // Re-reads the stack by UID so m_ItemNum reflects the backpack after a drop or
            // combine; the slot then holds whatever that lookup returns.
            UIDimandCompoundSlot.m_item = Hero.MyHero.GetBackpackItemByUID(UIDimandCompoundSlot.m_item.ItemUID);
        }

        // Drops the selection when less than one combine's worth remains, e.g. 2 items left when 3
        // are needed.
        if (UIDimandCompoundSlot.m_item != null && UIDimandCompoundSlot.m_item.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(UIDimandCompoundSlot.m_item))
        {
            UIDimandCompoundSlot.m_item = null;
        }
        Hero.PlaySound(209);
        UpdateNum();
    }

	private void OnCompound(GameObject go)
	{
        InvGameItem item = UIDimandCompoundSlot.m_item;
        if (item == null)
        {
            return;
        }
        // A stack of one or none cannot be combined.
        if (item.m_ItemNum <= 1)
        {
            return;
        }
		string num = lb_num.text;
		int numIndex;
		// Non-numeric text makes TryParse yield 0, which the check below rejects.
		int.TryParse (num, out numIndex);
		if (numIndex <= 0) 
		{
			return;
		}

        // Set before combining so the result slot plays its effect for this combine.
        UIDimandCompoundResultSlot.PlayEffect = true;

        SocketGemManager.MySocketGemManager.CombineGems(ref item, numIndex);
        // After combining, the label resets to the new maximum and the cost follows.
        UpdateNum(); 
	}

	private void OnAdd(GameObject go)
	{
		InvGameItem item = UIDimandCompoundSlot.m_item;
		if(item == null)
		{
			lb_num.text = "0";
			return;
		}
		if(item.m_ItemNum <= 1)
		{
			lb_num.text = "0";
			return;
		}

		string num = lb_num.text;
		int numIndex;
		int.TryParse (num, out numIndex);


		// Integer division caps the count: 10 items at 3 per combine allows 3, so at 3 the count
		// stays put.
		if (numIndex < item.m_ItemNum / SocketGemManager.MySocketGemManager.GetCombineNeedNum(item))
		{
			numIndex++;
			lb_num.text = numIndex.ToString ();
		}

		UpdateCost ();
	}

	private void OnReduce(GameObject go)
	{
		InvGameItem item = UIDimandCompoundSlot.m_item;
		if(item == null)
		{
			lb_num.text = "0";
			return;
		}
		if(item.m_ItemNum <= 1)
		{
			lb_num.text = "0";
			return;
		}

		string num = lb_num.text;
		int numIndex;
		int.TryParse (num, out numIndex);

		// The count never drops below zero.
		if (numIndex > 0)
		{
			numIndex--;
			lb_num.text = numIndex.ToString ();
		}

		UpdateCost ();
	}

	protected override void OnActive(bool active)
	{
		base.OnActive(active);
		if (active) 
		{
			switch(CompoundType)
			{
			case 0:
				loc_Des.Key = "CompoundDes";
				frameMenuType = 4;
				CommonUIManager.Instance.Recheck = 9;
				break;
			case 1:
				frameMenuType = 6;
				loc_Des.Key = "SynthesisDes";
				CommonUIManager.Instance.Recheck = 14;
				break;
			case 2:
				frameMenuType = 7;
				loc_Des.Key = "WingCompoudDes";
				CommonUIManager.Instance.Recheck = 17;
				break;
			}


			
			UIDimandCompoundSlot.m_item = null;
			lb_num.text = "0";
			cSlot.lb_BaseNum.text = string.Empty;

			// Hides an effect left over from a previous combine when the panel reopens.
			if(null != UIDimandCompoundResultSlot.instance)
				UIDimandCompoundResultSlot.instance.effect.SetActive(false);
		}
	}

	private void UpdateCost()
	{
		// With no item, or fewer items than one combine needs, the description shows instead of
		// the cost.
		if (UIDimandCompoundSlot.m_item == null ||(UIDimandCompoundSlot.m_item != null && UIDimandCompoundSlot.m_item.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(UIDimandCompoundSlot.m_item)))
		{
			inforGo.SetActive (false);
			desGo.SetActive (true);
		}
		else
		{
			inforGo.SetActive (true);
			desGo.SetActive (false);
            int costNum = SocketGemManager.MySocketGemManager.GetCombineCost(UIDimandCompoundSlot.m_item, System.Convert.ToInt32(lb_num.text));
			string cost = string.Empty;
			// Large costs show as truncated thousands: 12345678 becomes "12345K".
			if(costNum > 10000000)
			{
				cost = (costNum / 1000).ToString() + "K";
			}
			else
			{
				cost = costNum.ToString();
			}
			
			cost_Num.text = cost;
		}
	}

	public void UpdateNum()
	{
		InvGameItem item = UIDimandCompoundSlot.m_item;
		// The default is the most combines possible, e.g. 7 items at 3 each gives "2".
		if(item == null || item.m_ItemNum < SocketGemManager.MySocketGemManager.GetCombineNeedNum(item))
		{
			lb_num.text = "0";
		}
		else
		{
			lb_num.text = (item.m_ItemNum / SocketGemManager.MySocketGemManager.GetCombineNeedNum(item)).ToString();
		}

        if (item != null)
        {
            // The base label shows how many items one combine uses.
            cSlot.lb_BaseNum.text = SocketGemManager.MySocketGemManager.GetCombineNeedNum(item).ToString();
        }
        else
        {
            cSlot.lb_BaseNum.text = string.Empty;
        }
        
        UpdateCost();
	}
	
	
}
