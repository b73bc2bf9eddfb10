/*
 * Inspector-driven debug hooks: setting startDrop, bSendStart or breturnlogin in the editor fires,
 * on the next frame, a batch of drop requests, entry to the boss room, or a return to login.
 * fullcopyinfo groups the copy IDs of copy types 1 and 2 by group ID and writes one SQL replace
 * statement per group to a text file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DebugTest : MonoBehaviour {

    public int dropID = 0;
    public int monstertype = 0;
    public Vector3 mPosDrop = new Vector3();
    public int nDropCount;
    public bool startDrop;
    public bool bshow;
    public bool bSendStart = false;
    public bool breturnlogin = false;

    Dictionary<int, List<int>> mCopyinfo = new Dictionary<int, List<int>>();
    
	// Use this for initialization
	void Start () 
    {
        dropID = 0;
        monstertype = 0;
        mPosDrop = new Vector3();
        bshow = true;
        bSendStart = false;
	}

    void fullcopyinfo()
    {
        CopyConfig.load();
        //填充数据
        foreach (KeyValuePair<int, CopyConfig> item in CopyConfig.dic)
        {
            if (item.Value.m_nCopyType == 1
                 || item.Value.m_nCopyType == 2)
            {
                int ngroupid = item.Value.m_nGroupid;
                int ncopyid = item.Value.m_nCopyID;
                List<int> listCopyID = null;
                // TryGetValue leaves listCopyID null for a new group, so each group ID gets its
                // list created and registered only once.
                mCopyinfo.TryGetValue(ngroupid,out listCopyID);
                if (listCopyID == null)
                {
                    listCopyID = new List<int>();
                    mCopyinfo.Add(ngroupid,listCopyID);
                }
                
                listCopyID.Add(ncopyid);
            }
        }

        // FileMode.Create truncates any earlier output, so each run rewrites the whole file.
        FileStream fs = new FileStream("D:\\A.txt",FileMode.Create);
        StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.Default);

        foreach (KeyValuePair<int, List<int>> item in mCopyinfo)
        {
            int ncpindex = item.Key;
            int[] v = new int[6];
            int index = 0;
            for (int i = 0;i< item.Value.Count;i ++)            
            {
                int ncpid = 0;
                int ncpvalue = 0 ;
                ncpid = item.Value[i];
                ncpvalue = 1;
                
                int ncpvalueout = 0;
                // Packs two copy IDs into each int: an even position i stores id<<3|1 in the low
                // bits and an odd one stores id<<18|1<<15 in the high bits, both in v[i/2]. For
                // IDs 5 then 7, v[0] = 41 | 1867776 = 1867817.
                if (i % 2 == 0)
                {
                    ncpvalueout = ncpid << 3 | ncpvalue;                    
                }
                else
                {
                    ncpvalueout = ncpid << 18 | ncpvalue << 15;
                }
                                
                index = (i ) / 2;
                v [index] = v [index] | ncpvalueout;
            }

            string strvalue = string.Format("replace into copyinfo (cp_roleid,cpIndex,cp_value1,cp_value2,cp_value3,cp_value4,cp_value5,cp_value6) values ({0},{1},{2},{3},{4},{5},{6},{7} );\n",
                                        83918233, ncpindex, v[0], v[1], v[2], v[3], v[4], v[5]);
                                    
            sw.Write(strvalue);
        }
        sw.Close();
        fs.Close();
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Each flag is cleared before its action runs, so a request goes out once each time the
        // flag is set; the drop loop sends all nDropCount requests in the same frame.
        if (startDrop && dropID > 0 && nDropCount > 0)
        {
            startDrop = false;
            for (int i = 0; i < nDropCount;i ++)
            {
                NetLogic.Instance.AskDropItem(dropID, monstertype, mPosDrop);
            }
        }

        if (bSendStart)
        {
            bSendStart = false;
            Game.Instance.EnterBossRoom(bshow);
        }

        if (breturnlogin)
        {
            breturnlogin = false;
            Game.Instance.GoLogin(false);
        }
	}
}
