/*
 * Shows the hero's name, gold, gem count and game points in labels laid out by nested NGUI tables.
 * Start clears the labels, repositions the tables and does a first refresh. After that,
 * OnAttrDataChanged sets rePosition whenever any label's text changes. Update uses that flag once
 * per frame to reposition the child tables and ask this object's table to reposition.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HeroExternInforScript : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel dimaondLabel;
    public UILabel GamePointLabel;
	public UILabel MoneyLabel;

    public UITable[] sonTables;

    private UITable myTable;

	public bool rePosition;
	// Use this for initialization
	void Start () {

        nameLabel.text = string.Empty;
        dimaondLabel.text = "0";
        GamePointLabel.text = "0/0";
		MoneyLabel.text = "0";

        myTable = this.GetComponent<UITable>();
        // Child tables are repositioned first, skipping this object's own table if it is listed,
        // and the outer table goes last.
        foreach (UITable table in sonTables)
        {
            if (table != myTable)
            {
                table.Reposition();
            }
        }

        myTable.Reposition();

        

        Hero.onAttrDataChanged += OnAttrDataChanged;
        // The GOLD argument is ignored; the handler refreshes every label whatever the type.
        OnAttrDataChanged(Hero.E_ATTR_DATA.GOLD);
	}

    void OnDestroy()
    {
        Hero.onAttrDataChanged -= OnAttrDataChanged;
    }

    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (Hero.MyHero.myRoleData == null)
            return;

        if (nameLabel.text != Hero.MyHero.myRoleData.RoleName)
        {
            rePosition = true;
            nameLabel.text = Hero.MyHero.myRoleData.RoleName;
        }
		string tepmMon = string.Empty;
		// Values above 10,000,000 are shown divided by 1000 with a K; for example, 12,000,000
		// becomes 12000K, while 10,000,000 itself stays whole.
		if(Hero.MyHero.Gold > 10000000)
		{
			tepmMon = (Hero.MyHero.Gold/1000).ToString() +"K";
		}
		else
		{
			tepmMon =  Hero.MyHero.Gold.ToString();
		}
        if (MoneyLabel.text != tepmMon)
        {
            rePosition = true;
            MoneyLabel.text = tepmMon;
        }
		tepmMon = string.Empty;
        if (Hero.MyHero.Gem > 10000000)
        {
            tepmMon = (Hero.MyHero.Gem / 1000).ToString() + "K";
        }
        else
        {
            tepmMon = Hero.MyHero.Gem.ToString();
        }
        if (dimaondLabel.text != tepmMon)
        {
            rePosition = true;
            dimaondLabel.text = tepmMon;
        }

		tepmMon = Hero.MyHero.GamePoint02.ToString()+"/"+Hero.MyHero.MaxGamePoint02.ToString();
        if (GamePointLabel.text != tepmMon)
        {
            rePosition = true;
            GamePointLabel.text = tepmMon;
        }

    }

    void Update()
    {
        if (rePosition && rePosition)
        {
            foreach (UITable table in sonTables)
            {
                table.Reposition();
            }
            myTable.repositionNow = true;
        }

        // The flag is cleared every frame, so one batch of changes gives one reposition.
        rePosition = false;
    }
}
