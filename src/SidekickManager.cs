/*
 * Keeps the client-side state for sidekick (assist) battles: counts of remaining and bought
 * assists, an active-point value, and two power-sorted lists of candidate players. Public Apply
 * methods check the network, send a request through NetLogic with a SidekickType code and invoke
 * onShaLou(true). Replies come back as Sidekick_Event game events, which OnGameEventHander routes
 * by the action code under key 0 to a parser for that code. Each parser reads the result under key
 * 1 and reports nonzero codes through SideKickError. Otherwise it copies fields into this object
 * or the hero's role data, then opens the assistant PK frame or invokes onClickEnter.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// 切磋管理
/// </summary>

public class SidekickManager
{
    private static SidekickManager mInstance;
    /// <summary>
    /// Players from the ordinary list of PK and copy replies, sorted by descending fight power and
    /// replaced wholesale on each reply.
    /// </summary>
    public List<PKPlayerInfo> m_NormalInfo = new List<PKPlayerInfo>();
    /// <summary>
    /// Players from the active list of mine, PK and copy replies, sorted the same way.
    /// </summary>
    public List<PKPlayerInfo> m_ActiveInfo = new List<PKPlayerInfo>();
    public int m_nLeftAssistTime = 0; /// 剩余助战次数
    public int m_nBuyAssistTime = 0; /// 当前已购买的助战次数 
    public int m_nActivepoint = 0; /// 当前活力
    public voidDelgate onOpenUI;
    /// <summary>
    /// Invoked after a successful buy reply and after every info reply that OnGameEventHander
    /// handles.
    /// </summary>
    public voidDelgate onRefreshUI;
    /// <summary>
    /// Invoked instead of sending a request when the hero has no guild, when a reply leaves the
    /// candidate lists empty, and when a sidekick is assigned.
    /// </summary>
    public voidDelgate onClickEnter;
    public voidDelgate onSidekickBeginCD;
    public voidDelgate onSidekickOut;
    /// <summary>
    /// Records which info request ApplyOpenSidekickUI or ApplyOpenSidekickUICopy last made; it is
    /// set before the network check, so it changes even when no request goes out.
    /// </summary>
    public SidekickType m_SidekickApplyingType;
    public bool IncityLeaveCopy;

    public delegate void voidDelgate();

    /// <summary>
    /// The first read creates the instance, which subscribes it to Game.Instance.onGameEvent, so
    /// Game.Instance must already exist by then.
    /// </summary>
    public static SidekickManager MyManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new SidekickManager();
        }
    }

    /// <summary>
    /// Each constructed instance adds its own handler to onGameEvent and nothing here removes it,
    /// so only the singleton should be built.
    /// </summary>
    public SidekickManager()
    {
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    /// <summary>
    /// Sends no request and hands straight to onClickEnter listeners.
    /// </summary>
    public void ApplyOpenSidekickUIMine()
    {
        if (onClickEnter != null)
        {
            onClickEnter.Invoke();
        }
    }

    public void ApplyOpenSidekickUI()
    {
        // A guildID of zero or below sends no request; onClickEnter listeners take over instead.
        if (Hero.MyHero.RoleLoginData.guildID <= 0)
        {
            if (onClickEnter != null)
            {
                onClickEnter.Invoke();
            }
            return;
        }

        m_SidekickApplyingType = SidekickType.Sidekick_PKInfo;
        if (Game.Instance.NetWorkOk())
        {
            // The reply arrives later as a Sidekick_Event and is parsed by GotPKInfo.
            NetLogic.Instance.SidekickEvents(SidekickType.Sidekick_PKInfo);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public void ApplyOpenSidekickUICopy()
    {
        if (Hero.MyHero.RoleLoginData.guildID <= 0)
        {
            if (onClickEnter != null)
            {
                onClickEnter.Invoke();
            }
            return;
        }

        m_SidekickApplyingType = SidekickType.Sidekick_CopyInfo;
        if (Game.Instance.NetWorkOk())
        {
            // The reply goes to GotCopyInfo; raising Load_event makes OnGameEventHander call
            // onShaLou(true) rather than calling it here.
            NetLogic.Instance.SidekickEvents(SidekickType.Sidekick_CopyInfo);

            Game.Instance.AddNewEvent(GameETypes.Load_event, null);
        }
    }

    public void ApplySidekickInfoMine()
    {
        if (Game.Instance.NetWorkOk())
        {
            // Parsed by GotMineInfo when the reply arrives.
            NetLogic.Instance.SidekickEvents(SidekickType.Sidekick_MineInfo);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public void ApplySidekick(SidekickCostType type, long roleid)
    {
        // A roleid of -1 is the value CleanSidekick stores for no sidekick, so nothing is sent for
        // it.
        if (Game.Instance.NetWorkOk() && roleid != -1)
        {
            NetLogic.Instance.ApplySidekick(type, roleid);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public void ApplyBuySidekickTime()
    {
        // The gem price comes from a game define coefficient and is passed as the only text
        // parameter of the confirmation box, whose confirm callback is OnBuyOk.
        int cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_HelpBuyTime, 1);

        string[] parm = new string[] { cost.ToString() };

        MessageBox.Show("tip", "BuyAssistantTimes", parm, null, OnBuyOk);
    }

    void OnBuyOk(object[] arg)
    {
        // Checks run in order: m_nBuyAssistTime of zero or less, then gems below the price
        // recomputed here. Each failure shows its own font effect and sends nothing.
        if (m_nBuyAssistTime <= 0)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughSidekickBuyTime");
            return;
        }

        int cost = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_HelpBuyTime, 1);
        if (Hero.MyHero.Gem < cost)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughGem");
            return;
        }

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SidekickEvents(SidekickType.Sidekick_BuySidekickTime);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

/// <summary>
/// Only codes 1, 2 and 6 produce a message, keyed as "SideKickError" plus the code; for example, 2
/// gives "SideKickError2". Every other code is silent.
/// </summary>
void SideKickError(int error)
    {
        switch (error)
        {
            case 1:
            case 2:
            case 6:
                UIFontEffectManager.AddFontEffect("SideKickError" + error);
                break;
            default:
                break;
        }
    }
    
    void BuySideKickReturn(Dictionary<byte, object> table)
    {
        // Values are unboxed by exact type, so each key must hold a boxed byte here; a boxed int
        // under key 1 would throw InvalidCastException.
        byte mError = (byte)table[(byte)1];
        if (mError == 0)
        {
            byte m_nLeft = (byte)table[(byte)2];
            byte m_nBuy = (byte)table[(byte)3];
            //1，0000为正确，2，当前可用助战。3，当前已购买的助战次数。当返回2代表购买成功。
            m_nLeftAssistTime = m_nLeft;
            // Comparing before the assignment below is what detects a purchase. A stored 2 and a
            // reply of 3 shows the tip and then stores 3; an equal count shows nothing.
            if (m_nBuy > m_nBuyAssistTime)
            {
                UIFontEffectManager.AddFontEffect("SidekickBuyTimeTip");
            }

            m_nBuyAssistTime = m_nBuy;

            if (onRefreshUI != null)
            {
                onRefreshUI.Invoke();
            }
        }
        else
        {
            SideKickError(mError);
        }
    }

    /// <summary>
    /// Key 2 holds the active point as an int and key 3 a Hashtable whose values are per-player
    /// Hashtables read at keys 3, 4, 5, 8, 9 and 10.
    /// </summary>
    void GotMineInfo(Dictionary<byte, object> table)
    {
        byte mError = (byte)table[(byte)1];
        if (mError != 0)
        {
            SideKickError(mError);
            return;
        }

        int m_nactivepoint = (int)table[(byte)2];
        Hashtable activeinfoList = (Hashtable)table[(byte)3];
        m_nActivepoint = m_nactivepoint;
        // A null list leaves the previous m_ActiveInfo contents in place.
        if (activeinfoList != null)
        {
            m_ActiveInfo.Clear();
            foreach (var item in activeinfoList)
            {
                Hashtable info = (Hashtable)((DictionaryEntry)item).Value;
                long roleid = (long)info[(byte)3];
                string Name = (string)info[(byte)4];
                int level = (int)info[(byte)5];
                int shape = (int)info[(byte)8];
                int powr = (int)info[(byte)9];
                int sex = (int)info[(byte)10];
                PKPlayerInfo a_info = new PKPlayerInfo();
                a_info.m_nPlayerID = roleid;
                a_info.m_PlayerName = Name;
                a_info.m_nPlayerLevel = level;
                a_info.m_nPlayerType = shape;
                a_info.m_nFightPower = powr;
                a_info.m_nSex = sex;
                m_ActiveInfo.Add(a_info);
            }
        }

        // Hashtable enumeration order is not defined, so this sort is what gives the list its
        // order.
        m_ActiveInfo.Sort(SortByPower);

        // The return sits inside the listener check, so with no onClickEnter listener the code
        // continues and opens the frame even for an empty list.
        if (m_ActiveInfo.Count <= 0)
        {
            CleanSidekick();
            if (onClickEnter != null)
            {
                onClickEnter.Invoke();
                return;
            }
        }
        // The frame mode is stored in the static field before ShowUI opens the frame.
        AssistantPKFrame.mCurType = AssistantPKFrame.AssistantType.MineLootpK;
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ASSISTANT_PK_FRAME,null,false);
    }

    /// <summary>
    /// 按战力排序
    /// </summary>
    ///
    public int SortByPower(PKPlayerInfo a, PKPlayerInfo b)
    {
        // Returns 1 when a has no more power than b, placing a after b. With a=500 and b=800 it
        // gives 1, so 800 comes first and lists run from highest power down.
        return a.m_nFightPower <= b.m_nFightPower ? 1 : -1;
    }

    /// <summary>
    /// Key 2 is the active point and keys 3 and 4 are the remaining and bought counts as bytes.
    /// Keys 5 and 6 hold the active and ordinary lists, whose entries are decoded as in
    /// GotMineInfo.
    /// </summary>
    void GotPKInfo(Dictionary<byte, object> table)
    {
        byte mError = (byte)table[(byte)1];
        if (mError != 0)
        {
            SideKickError(mError);
            return;
        }

        int m_nactivepoint = (int)table[(byte)2];
        byte m_nLeft = (byte)table[(byte)3];
        byte m_nBuy = (byte)table[(byte)4];
        Hashtable activeinfoList = (Hashtable)table[(byte)5];
        Hashtable ordinaryinfoList = (Hashtable)table[(byte)6];
        m_nLeftAssistTime = m_nLeft;
        m_nBuyAssistTime = m_nBuy;
        m_nActivepoint = m_nactivepoint;


        m_ActiveInfo.Clear();
        foreach (var item in activeinfoList)
        {
            Hashtable info = (Hashtable)((DictionaryEntry)item).Value;
            long roleid = (long)info[(byte)3];
            string Name = (string)info[(byte)4];
            int level = (int)info[(byte)5];
            int shape = (int)info[(byte)8];
            int powr = (int)info[(byte)9];
            int sex = (int)info[(byte)10];
            PKPlayerInfo a_info = new PKPlayerInfo();
            a_info.m_nPlayerID = roleid;
            a_info.m_PlayerName = Name;
            a_info.m_nPlayerLevel = level;
            a_info.m_nPlayerType = shape;
            a_info.m_nFightPower = powr;
            a_info.m_nSex = sex;
            m_ActiveInfo.Add(a_info);
        }
        m_ActiveInfo.Sort(SortByPower);

        m_NormalInfo.Clear();
        foreach (var item in ordinaryinfoList)
        {
            Hashtable info = (Hashtable)((DictionaryEntry)item).Value;
            long roleid = (long)info[(byte)3];
            string Name = (string)info[(byte)4];
            int level = (int)info[(byte)5];
            int shape = (int)info[(byte)8];
            int powr = (int)info[(byte)9];
            int sex = (int)info[(byte)10];
            PKPlayerInfo a_info = new PKPlayerInfo();
            a_info.m_nPlayerID = roleid;
            a_info.m_PlayerName = Name;
            a_info.m_nPlayerLevel = level;
            a_info.m_nPlayerType = shape;
            a_info.m_nFightPower = powr;
            a_info.m_nSex = sex;
            m_NormalInfo.Add(a_info);
        }
        m_NormalInfo.Sort(SortByPower);
        // The sidekick is cleared and control handed to onClickEnter only when both lists are
        // empty.
        if (m_ActiveInfo.Count <= 0 && m_NormalInfo.Count <= 0)
        {
            CleanSidekick();
            if (onClickEnter != null)
            {
                onClickEnter.Invoke();
                return;
            }
        }

        AssistantPKFrame.mCurType = AssistantPKFrame.AssistantType.Otherpk;
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ASSISTANT_PK_FRAME, null, false);
    }


    /// <summary>
    /// Key 2 chooses the layout. A value of 1 gives the current sidekick's role id and left time at
    /// keys 3 and 4. Any other value gives the GotPKInfo layout moved up one key: 3 active point, 4
    /// left, 5 bought, 6 and 7 lists.
    /// </summary>
    void GotCopyInfo(Dictionary<byte, object> table)
    {
        byte mError = (byte)table[(byte)1];
        if (mError != 0)
        {
            SideKickError(mError);
            return;
        }

        byte m_InCopy = (byte)table[(byte)2];
        if (m_InCopy == 1)//在带助战副本中
        {
            long roleid = (long)table[(byte)3];
            byte m_LeftTime = (byte)table[(byte)4];

            // Storing the id and time on the hero's role data and then invoking onClickEnter skips
            // the selection frame.
            Hero.MyHero.myRoleData.m_nSidekickID = roleid;
            Hero.MyHero.myRoleData.m_nSidekickLeftTime = m_LeftTime;
            if (onClickEnter != null)
            {
                onClickEnter.Invoke();
            }            
        }
        else//不在带助战副本中
        {
            int m_nactivepoint = (int)table[(byte)3];
            byte m_nLeft = (byte)table[(byte)4];
            byte m_nBuy = (byte)table[(byte)5];
            Hashtable activeinfoList = (Hashtable)table[(byte)6];
            Hashtable ordinaryinfoList = (Hashtable)table[(byte)7];
            m_nLeftAssistTime = m_nLeft;
            m_nBuyAssistTime = m_nBuy;
            m_nActivepoint = m_nactivepoint;

            m_ActiveInfo.Clear();
            foreach (var item in activeinfoList)
            {
                Hashtable info = (Hashtable)((DictionaryEntry)item).Value;
                long roleid = (long)info[(byte)3];
                string Name = (string)info[(byte)4];
                int level = (int)info[(byte)5];
                int shape = (int)info[(byte)8];
                int powr = (int)info[(byte)9];
                int sex = (int)info[(byte)10];
                PKPlayerInfo a_info = new PKPlayerInfo();
                a_info.m_nPlayerID = roleid;
                a_info.m_PlayerName = Name;
                a_info.m_nPlayerLevel = level;
                a_info.m_nPlayerType = shape;
                a_info.m_nFightPower = powr;
                a_info.m_nSex = sex;
                m_ActiveInfo.Add(a_info);
            }

            m_ActiveInfo.Sort(SortByPower);

            m_NormalInfo.Clear();
            foreach (var item in ordinaryinfoList)
            {
                Hashtable info = (Hashtable)((DictionaryEntry)item).Value;
                long roleid = (long)info[(byte)3];
                string Name = (string)info[(byte)4];
                int level = (int)info[(byte)5];
                int shape = (int)info[(byte)8];
                int powr = (int)info[(byte)9];
                int sex = (int)info[(byte)10];
                PKPlayerInfo a_info = new PKPlayerInfo();
                a_info.m_nPlayerID = roleid;
                a_info.m_PlayerName = Name;
                a_info.m_nPlayerLevel = level;
                a_info.m_nPlayerType = shape;
                a_info.m_nFightPower = powr;
                a_info.m_nSex = sex;
                m_NormalInfo.Add(a_info);
            }
            m_NormalInfo.Sort(SortByPower);
            if (m_ActiveInfo.Count <= 0 && m_NormalInfo.Count <= 0)
            {
                CleanSidekick();
                if (onClickEnter != null)
                {
                    onClickEnter.Invoke();
                    return;
                }
            }

            AssistantPKFrame.mCurType = AssistantPKFrame.AssistantType.Otherpk;
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ASSISTANT_PK_FRAME, null, false);
        }
    }

    /// <summary>
    /// Key 3 is the assigned sidekick's role id and key 4 its left time; key 2 is not read.
    /// </summary>
    void ApplySideKickReturn(Dictionary<byte, object> table)
    {
        byte mError = (byte)table[(byte)1];
        if (mError == 0)
        {
            long m_ID = (long)table[(byte)3];
            byte m_nLeft = (byte)table[(byte)4];
            Hero.MyHero.myRoleData.m_nSidekickID = m_ID;
            Hero.MyHero.myRoleData.m_nSidekickLeftTime = m_nLeft;
            if (onClickEnter != null)
            {
                onClickEnter.Invoke();
            }
            
        }
        else
        {
            SideKickError(mError);
        }
    }

    /// <summary>
    /// A sidekick id of -1 marks no sidekick, and the arena manager's sidekick reference is cleared
    /// with it.
    /// </summary>
    public void CleanSidekick()
    {
        Hero.MyHero.myRoleData.m_nSidekickID = -1;
        ArenaManager.MyArenaManager.m_Sidekick = null;
    }

    /// <summary>
    /// Each Sidekick_Event carries a Dictionary in args[0] with the action code at key 0 and the
    /// result at key 1.
    /// </summary>
    private void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.Sidekick_Event:
                {
                    byte ActionCode = (byte)(args.args[0] as Dictionary<byte, object>)[(byte)0];
                    byte ret = (byte)(args.args[0] as Dictionary<byte, object>)[(byte)1];
                    switch ((SidekickType)ActionCode)
                    {
                        case SidekickType.Sidekick_MineInfo:
                            {
                                GotMineInfo(args.args[0] as Dictionary<byte, object>);
                                // onRefreshUI fires after the parser even when the parser returned
                                // early on an error code.
                                if (onRefreshUI != null)
                                {
                                    onRefreshUI.Invoke();
                                }
                            }
                            break;

                        case SidekickType.Sidekick_PKInfo:
                            {
                                GotPKInfo(args.args[0] as Dictionary<byte, object>);
                                if (onRefreshUI != null)
                                {
                                    onRefreshUI.Invoke();
                                }
                            }
                            break;

                        case SidekickType.Sidekick_CopyInfo:
                            {
                                GotCopyInfo(args.args[0] as Dictionary<byte, object>);
                                if (onRefreshUI != null)
                                {
                                    onRefreshUI.Invoke();
                                }
                            }
                            break;

                        case SidekickType.Sidekick_ApplySidekick:
                            {
                                ApplySideKickReturn(args.args[0] as Dictionary<byte, object>);
                            }
                            break;

                        case SidekickType.Sidekick_CopyCallSidekick:
                            {
                                // A zero result carries the new left time under key 2, which is
                                // stored before the controller's CallSidekickReturn runs.
                                if (ret == 0)
                                {
                                    byte m_nLeft = (byte)(args.args[0] as Dictionary<byte, object>)[(byte)2];
                                    Hero.MyHero.myRoleData.m_nSidekickLeftTime = m_nLeft;

                                    Hero.MyHero.m_Controller.CallSidekickReturn();
                                }
                                else
                                {
                                    SideKickError(ret);
                                }

                                
                            }
                            break;

                        case SidekickType.Sidekick_BuySidekickTime:
                            {
                                BuySideKickReturn(args.args[0] as Dictionary<byte, object>);
                            }
                            break;

                        default:
                            break;
                    }
                }
                break;

            // Raised by ApplyOpenSidekickUICopy.
            case GameETypes.Load_event:
                {
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(true);
                    }
                }
                break;

            default:
                break;
        }
    }
}
