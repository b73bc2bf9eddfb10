/*
 * Holds daily sign-in state in a lazily created singleton. Init subscribes to CSV loading so that
 * the SignIn table is grouped into per-month id lists in m_Info, which GetGiftItem then indexes by
 * day. Dates come from LocalTimeAdjustment, and the Apply methods send their request only when the
 * network check passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyRegisterManager {

    #region Variables
    static DailyRegisterManager mInstance;
    public delegate void voidDelgate();
    public voidDelgate onOpenUI;
    public voidDelgate onRefreshUI;
    /// <summary>
    /// Maps a month number to SignIn ids, in the order SignIn.dic enumerates its keys; a position
    /// in a list serves as the day index.
    /// </summary>
    public Dictionary<int, List<int>> m_Info = new Dictionary<int, List<int>>();
    public int m_Status;
    public int m_GotGift;
    #endregion

    #region Properties  
         
    public static DailyRegisterManager MyManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }
    private int mRegisterIndex;
    private int mCurrentItemID;
    public int Toady
    {
        get { return LocalTimeAdjustment.Localtimeadjustment.Now.Day; }
    }
   
    public int RegisterIndex
    {
        get
        {
            return mRegisterIndex;
        }
        set
        {
            mRegisterIndex = value;
        }
    }
    public int CurrentItemID
    {
        get
        {
            return mCurrentItemID;
        }
        set
        {
            mCurrentItemID = value;
        }
    }
    public int Month
    {
        get { return LocalTimeAdjustment.Localtimeadjustment.Now.Month; }
    }
    public static int days
    {
        get { return System.DateTime.DaysInMonth(LocalTimeAdjustment.Localtimeadjustment.Now.Year, LocalTimeAdjustment.Localtimeadjustment.Now.Month); }
    }
    public int VIPlevel { get; set; }
    #endregion
    #region Method
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new DailyRegisterManager();
        }
    }
    public void Init()
    {
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoadeded;
    }

    /// <summary>
    /// Acts only when the loaded table name contains "SignIn"; each id is appended to its month's
    /// list, which is created the first time that month is seen.
    /// </summary>
    void OnCSVLoadeded(string name)
    {
        if (!name.Contains("SignIn"))
            return;

        foreach (int i in SignIn.dic.Keys)
        {
            int iMonth = SignIn.dic[i].Month;
            if (m_Info.ContainsKey(iMonth))
                    m_Info[iMonth].Add(i);
            else
            {
                List<int> list = new List<int>();
                list.Add(i);
                m_Info.Add(iMonth, list);
            }
        }
    }

    /// <summary>
    /// With no entries for the current month, returns null and sets nItemID to 0; otherwise day is
    /// a zero-based position in that month's list, and the first of the gift's items is returned.
    /// </summary>
    public InvGameItem GetGiftItem(int day, out int nItemID)
    {
        int itemID = 0;
        InvGameItem item = null;
        int month = LocalTimeAdjustment.Localtimeadjustment.Now.Month;
        if (m_Info.ContainsKey(month))
        {
            itemID = m_Info[month][day];
            item = GiftManager.MyGiftManager.GetItems(SignIn.dic[itemID].ItemID)[0];
        }
        nItemID = itemID;
        return item;
    }

    /// <summary>
    /// True for each id below m_Status: with m_Status 3, ids 0 to 2 give true and 3 gives false.
    /// </summary>
    public bool GetGiftStatus(int id)
    {
        return m_Status > id;
    }

    public void ApplyOpenDailyRegisterUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.OpenDailyRegisterUI();

            // onShaLou(true) runs only after the request is sent, and only if a handler is
            // attached.
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
    }
    public void ApplyGetGift()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetDailyRegisterGift();

            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
    }

    
    #endregion


   
   

    

}
