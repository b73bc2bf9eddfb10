/*
 * Plays a chest-opening sequence and then asks the server for the result. OnLoad takes boxId from
 * ChestManager and maps an index to each possible reward ID, and OnActive resets the slider,
 * labels and open button for that box. OnClickOpen stores the start time. For the next three
 * seconds, Update keeps scheduling UpdateInfo, which advances the slider and on every tenth call
 * shows a random possible reward. Past three seconds, Endless stops the sequence and sends the
 * open request. RefreshUI, reachable through the static instance, shows the outcome held by
 * ChestManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrnamentsBoxFrame : IFrame
{
	public UILabel daojuName;
	public UILabel itemName;
    public UILocalize useDaoJuName;
    public UISlider slider;
    public UIEventListener btn_Open;
    public UIEventListener btn_Close;
    public UISprite icon;
    public GameObject tx;

    public static OrnamentsBoxFrame instance;
    public Animation boxAni;

    private float nowValue;
    private int boxId;
    private float nowTime;
    private bool IsShowFirst;

    /// <summary>
    /// Keys run from 0 to getItem.Length - 1, so any index drawn by Random.Range over that length
    /// is a key.
    /// </summary>
    private Dictionary<int, int> itemID;
    /// <summary>
    /// Counts UpdateInfo calls since the last open press.
    /// </summary>
    private int j;

    protected override void OnActive(bool active) {
		base.OnActive(active);
        if (active) {
            // With nowTime at 0 and IsShowFirst false, Update does nothing once Time.time is past
            // 3, until the open button stores a new start time.
            nowTime = 0;
            IsShowFirst = false;
            btn_Open.GetComponent<BoxCollider2D>().enabled = true;
            NGUITools.GrayGameObject(btn_Open.gameObject, false);
            daojuName.text = OrnamentsBox.dic[boxId].name;
            useDaoJuName.RepacleText = new string[] { itemconfig.dic[OrnamentsBox.dic[boxId].useItem].name };
            useDaoJuName.Key = "UseDaoJu";
            itemName.text = string.Empty;
            if (boxAni.gameObject.activeSelf) {
                boxAni.gameObject.SetActive(false);
            }
            if (tx.activeSelf) {
                tx.SetActive(false);
            }
            slider.sliderValue = 0;
            icon.gameObject.SetActive(true);
        }  
	}

    public override void OnLoad() {
        instance = this;
        boxId = ChestManager.MyChestManager.boxID;
        itemID = allDaoJu();
        btn_Open.onClick += OnClickOpen;
        btn_Close.onClick += OnClickClose;
    }

    /// <summary>
    /// Reads boxId, so it must run after OnLoad has set it.
    /// </summary>
    public Dictionary<int, int> allDaoJu() {
        Dictionary<int, int> all = new Dictionary<int ,int>();
        for (int i = 0; i < OrnamentsBox.dic[boxId].getItem.Length; i++) {
            all[i] = OrnamentsBox.dic[boxId].getItem[i];
        }
        return all;
    }

	void OnClickClose(GameObject go){
        CommonUIManager.Instance.HideTop();
	}

    void OnClickOpen(GameObject go) {
        j = 0;
		if( !boxAni.gameObject.activeSelf )
		{
			boxAni.gameObject.SetActive(true);
		}

        if (!tx.activeSelf) {
            tx.SetActive(true);
        }
		icon.gameObject.SetActive(false);
        nowTime = Time.time;
    }

    void Update()
    {
        // Each frame inside the three-second window schedules an UpdateInfo half a second later
        // and sets IsShowFirst; the first frame beyond the window runs Endless once and clears the
        // flag.
        if (Time.time - nowTime < 3)
        {
            Invoke("UpdateInfo", 0.5f);
            IsShowFirst = true;
        }
        else if(Time.time - nowTime > 3 && IsShowFirst)
        {
            Endless();
            IsShowFirst = false;
        }
    }

	void UpdateInfo()
	{
		j++;
		// The slider advances by 0.5714286 / 100 per call, so after 10 calls it reads about 0.057.
		nowValue = 0.5714286f * j;
		slider.sliderValue = nowValue / 100;
		// Every tenth call picks a random possible reward and shows its name wrapped in its
		// quality colour tag.
		if( j % 10 == 0 )
		{
			int random = UnityEngine.Random.Range( 0, OrnamentsBox.dic[boxId].getItem.Length );
			if( itemconfig.dic.ContainsKey( itemID[random] ) )
			{
				int quility = (int)itemconfig.dic[itemID[random]].quality ;
				itemName.text = "[" + InvGameItem.GetItemColorHex( quility ) + "]" + Localization.Localize(itemconfig.dic[itemID[random]].name) + "[-]";
			}
		}
	}

    void Endless()
    {
        // Cancelling drops any UpdateInfo still queued, so the slider stays at 1.
        CancelInvoke("UpdateInfo");
        slider.sliderValue = 1;
        btn_Open.GetComponent<BoxCollider2D>().enabled = false;
        NGUITools.GrayGameObject(btn_Open.gameObject, true);

        // The open request carries the UID of the item ChestManager holds as the current box.
        int uid = ChestManager.MyChestManager.invgameitem.ItemUID;
        NetLogic.Instance.BoxGambal( uid );
    }
    
    void UpdateName() {
        int random = UnityEngine.Random.Range(0, OrnamentsBox.dic[boxId].getItem.Length);
        if (itemconfig.dic.ContainsKey(itemID[random])) {
            itemName.text = Localization.Localize(itemconfig.dic[itemID[random]].name);
        }
    }

    public void RefreshUI() {
        // A success with a known item ID shows that item in its quality colour. A failure clears
        // the name and shows the NotEnoughItem effect. A success with an unknown ID leaves the
        // text as it is.
        if (itemconfig.dic.ContainsKey(ChestManager.MyChestManager.getDaoJuID) && ChestManager.MyChestManager.sucess) {
			int quility = (int)itemconfig.dic[ ChestManager.MyChestManager.getDaoJuID ].quality ;
			itemName.text = "[" + InvGameItem.GetItemColorHex( quility ) + "]" + Localization.Localize(itemconfig.dic[ ChestManager.MyChestManager.getDaoJuID ].name) + "[-]";
	    } else if (!ChestManager.MyChestManager.sucess) {
            itemName.text = string.Empty;
		    UIFontEffectManager.AddFontEffect("NotEnoughItem");	
        }
    }
}
