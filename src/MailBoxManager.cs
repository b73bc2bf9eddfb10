/*
 * Holds the player's mailbox as a lazily created singleton. SingleMail is the serializable record
 * of one mail and picks its icon name by type. MailBoxManager keeps m_MailList and the id set
 * m_mailIdList in step, so a mail id is added only once. New mails come from the Mail_NewMail game
 * event, which formats localized text from message templates and sorts the list newest first. The
 * system, rank, guild-boss and guild-monster types are kept only while they carry a gift, both on
 * arrival and on save; all other types are always kept. SaveMail and LoadMail store the list per
 * role as one XML line per mail.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;


/// <summary>
/// Serialized to XML by SaveMail and read back by LoadMail, so its public fields make up the stored
/// format.
/// </summary>
[Serializable]
public class SingleMail
{
    public int mailID;
    public MailType type;
    public DateTime time;
    public string targetName;
    public long targetID;//如果是攻击方，这里是被攻击方ID，反之亦然
		/// <summary>
		/// Non-zero means the mail carries an unclaimed gift. It is filled from the server's count
		/// field and set to 0 by UpdateSystemMailStatus.
		/// </summary>
		public int SystemGift;

    /// <summary>
    /// Display text, formatted from a localized template when the mail arrives.
    /// </summary>
    public string value;

    public string Icon
    {
        get
        {
            // Types not listed below keep the empty string.
            string icon = string.Empty;
            switch (type)
            {
                case MailType.Mail_Chest:
                    icon = "pkduobao";
                    break;
                case MailType.Mail_Mine:
                    icon = "pkqiangkuang";
                    break;
                case MailType.Mail_PK:
                    icon = "pkjingjichang";
                    break;
									case MailType.Mail_changerolename:
									icon = "renamecard";
									break;
                case MailType.Mail_System:
                case MailType.Mail_rank:
                case MailType.Mail_guildboss:
                case MailType.MESSAGE_TYPE_GUILD_MONSTER:
                    icon = "libao";
                    break;
            }

            return icon;
        }
    }
}

public class MailBoxManager
{
    private static MailBoxManager mInstance;
    public static MailBoxManager MyMailBoxManager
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
            mInstance = new MailBoxManager();
        }
    }

    public MailBoxManager()
    {
        Game.Instance.onGameEvent += this.OnGameEventHander;

    }

    public delegate void voidDelgate();

    public voidDelgate onNewMail;
    public voidDelgate onRefreshMail;


    public int NewMail = 0;
    public List<SingleMail> m_MailList = new List<SingleMail>();

    /// <summary>
    /// Mirrors the ids in m_MailList. Its Add result decides whether an incoming mail is new, so
    /// any code that removes a mail from the list must also remove its id here.
    /// </summary>
    public HashSet<int> m_mailIdList = new HashSet<int>();

    /// <summary>
    /// One gifted mail blocks the whole clear: the method returns before anything is removed, and
    /// onRefreshMail is not raised.
    /// </summary>
    public void DeleteAll()
    {
        foreach (var mail in m_MailList)
        {
	        if (mail.SystemGift > 0)
	        {   //判断有没有未领取的奖励，如果有，则不让删除
	        	UIFontEffectManager.AddFontEffect("PlsGetGiftFirst", null, true, 3, 0.2f, 0.0f, 0.3f, 0.0f, false, false, 0, 20, 20);
                
                    return;
	        }
        }
        m_MailList.Clear();
        m_mailIdList.Clear();
        if (onRefreshMail != null)
        {
            onRefreshMail();
        }
    }
    public void DeleteAllFightMail()
    {
        // Walks backward so that removing an entry does not shift the ones still to be visited. It
        // keeps only the four gift-bearing system-like types and drops everything else from both
        // collections.
        for (int i = m_MailList.Count - 1; i >= 0; i--)
        {
            if (m_MailList[i].type != MailType.Mail_System&&
                m_MailList[i].type != MailType.Mail_rank &&
                m_MailList[i].type != MailType.Mail_guildboss &&
                m_MailList[i].type != MailType.MESSAGE_TYPE_GUILD_MONSTER)
            {
                int mid = m_MailList[i].mailID;
                m_MailList.Remove(m_MailList[i]);
                m_mailIdList.Remove(mid);
            }
        }
        if (onRefreshMail != null)
            onRefreshMail();
    }

    public void CheckPlayer(int ID)
    {
    }
    /// <summary>
    /// Empties both collections without raising onRefreshMail.
    /// </summary>
    public void Clean()
    {
        m_MailList.Clear();
        m_mailIdList.Clear();
    }

    public void SaveMail()
    {
        // Needs loaded role data with a real role id, because the file name contains the id.
        if (Hero.MyHero.myRoleData == null)
        {
            return;
        }

        if (Hero.MyHero.myRoleData.RoleID == -1)
        {
            return;
        }

        // For example, role id 1001 gives "<persistentDataPath>//1001Mail". Any existing file is
        // deleted and rewritten in full.
        string _dir = String.Format("{0}//{1}Mail", Application.persistentDataPath, Hero.MyHero.myRoleData.RoleID.ToString());

        FileInfo _info = new FileInfo(_dir);

        if (_info.Exists)
        {
            File.Delete(_dir);
        }

        var _stream = _info.CreateText();
        // Writes each kept mail as one line, because LoadMail reads back one mail per line.
        // System-like mails are written only while SystemGift is non-zero, the same filter the
        // new-mail handler uses.
        foreach (var data in m_MailList)
        {
            if (data.type == MailType.Mail_System ||
                data.type == MailType.Mail_rank ||
                data.type == MailType.Mail_guildboss ||
                data.type == MailType.MESSAGE_TYPE_GUILD_MONSTER)
            {
								if (data.SystemGift != 0) //只存有礼物 的邮件
								{
									var _saveData = data;
									var _xmlStr = XMLController.m_Instance.SerializeObject(_saveData, typeof(SingleMail));
									_stream.WriteLine(_xmlStr);	
								}

            }

            if (data.type != MailType.Mail_System &&
                data.type != MailType.Mail_rank &&
                data.type != MailType.Mail_guildboss &&
                data.type != MailType.MESSAGE_TYPE_GUILD_MONSTER)
            {
                var _saveData = data;
                var _xmlStr = XMLController.m_Instance.SerializeObject(_saveData, typeof(SingleMail));
                _stream.WriteLine(_xmlStr);
            }
        }
        _stream.Close();
    }

    public void LoadMail()
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return;
        }

        if (Hero.MyHero.myRoleData.RoleID == -1)
        {
            return;
        }

        string _dir = String.Format("{0}//{1}Mail", Application.persistentDataPath, Hero.MyHero.myRoleData.RoleID.ToString());
        if (!File.Exists(_dir))
        {
            return;
        }

        // Replaces the in-memory list with the file's contents and rebuilds the id set from the
        // stored ids.
        var _stream = File.OpenText(_dir);
        m_MailList.Clear();
        m_mailIdList.Clear();
        while (true)
        {
            var _xmlText = _stream.ReadLine();
            if (_xmlText != null)
            {
                var _data = XMLController.m_Instance.DeserializeObject(_xmlText, typeof(SingleMail)) as SingleMail;


                m_MailList.Add(_data);
                m_mailIdList.Add(_data.mailID);
            }
            else
            {
                break;
            }
        }
        m_MailList.Sort(SortByTime);//按时间排序
        _stream.Close();
    }

		/// <summary>
		/// 更新系统邮件的领取状态
		/// </summary>
		public void UpdateSystemMailStatus(int nMid)
		{

			// Only the first mail with a matching id changes. The mail stays in the list, but for
			// the system-like types the next SaveMail leaves it out because its gift is now 0.
			var count = m_MailList.Count;
			for (int i = 0; i < count; i++)
			{
				SingleMail sMail = m_MailList[i];
				if (sMail == null)
				{
					continue;
				}
				if (sMail.mailID == nMid)
				{
					sMail.SystemGift = 0;
					break;
				}
			}


		}
    /// <summary>
    /// Returns 1 whenever a is not later than b, so later times sort first. For example, a at 10:00
    /// and b at 11:00 gives 1, putting b before a. The comparer never returns 0, even for equal
    /// times.
    /// </summary>
    public static int SortByTime(SingleMail a, SingleMail b)
    {
        if (a.time.CompareTo(b.time) <= 0)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    private void OnGameEventHander(GameEventArgs args)
    {
        switch (args.Type)
        {
            case GameETypes.Mail_getward:
                {
	                // args[0] is the success flag and args[1] the mail id. onRefreshMail fires
	                // whether or not the claim succeeded.
	                if (args.args != null)
	                {
		                // The gift is cleared locally only when the server reports success.
		                var issuccess = (bool)args.args[0];
		                var mailid = (int)args.args[1];

										if (issuccess)
											UpdateSystemMailStatus(mailid);
										if (onRefreshMail != null)
			                onRefreshMail();
	                }
                }
                break;
            case GameETypes.Mail_NewMail:
                {
	                // args[0] maps byte keys 0 to n-1 to one Hashtable per mail. Keys 0–10 hold
	                // the id, type, sender name, three template parameters, a status, the gift
	                // count, the binary time, the target id and a custom message.
	                var hash = (Hashtable)args.args[0];

	                var n = hash.Count;
	                var oldf = 0;
						
	                for (byte i = 0; i < n; i++)
	                {
		                var itemHash = (Hashtable)hash[i];
		                int mid = (int) itemHash[(byte) 0];
		                byte sType = (byte) itemHash[(byte) 1] ;
		                string sname = (string) itemHash[(byte) 2];
		                byte a1 = (byte) itemHash[(byte) 3];
		                byte a2 = (byte) itemHash[(byte) 4];
		                int a3 = (int) itemHash[(byte) 5];
		                byte sstat = (byte) itemHash[(byte) 6];
		                int sNum = (int) itemHash[(byte) 7];
		                long stime = (long) itemHash[(byte) 8];
		                long tarid = (long) itemHash[(byte) 9];
										string strMsg = (string)itemHash[(byte)10];

		                // Mails whose type has no Message template are dropped without notice.
		                if (Message.dic.ContainsKey(sType))
		                {
			                SingleMail newd = new SingleMail();
			                newd.mailID = mid;
			                newd.type = (MailType) sType;
			                // The time arrives as a DateTime binary value and is decoded with
			                // FromBinary.
			                newd.time = DateTime.FromBinary(stime);
			                newd.targetName = sname;
			                newd.targetID = tarid;
											newd.SystemGift = sNum;

			                string msg = "action";
			                

			                //血条类
			                if (a1 == 5)
			                {
				                if (Message.dic[(int) sType].ContainsKey(a2))
				                {
					                msg = Localization.instance.Get(Message.dic[(int) sType][a2].strKey);
					                newd.value = string.Format(msg, a3);
				                }
			                }
			                //进圣杯类
			                else if (a1 == 6)
			                {
				                if (Message.dic[(int) sType].ContainsKey(1))
				                {
					                msg = Localization.instance.Get(Message.dic[(int) sType][1].strKey);
					                newd.value = string.Format(msg, a3);
				                }
			                }
			                else if (a1 == 7)
			                {
				                if (Message.dic[(int) sType].ContainsKey(1))
				                {
					                msg = Localization.instance.Get(Message.dic[(int) sType][1].strKey);
					                newd.value = string.Format(msg, sname, strMsg);
				                }
			                }
			                else if (sType == 8)
			                {
				                if (Message.dic[(int) sType].ContainsKey(a1))
				                {
					                msg = Localization.instance.Get(Message.dic[(int) sType][a1].strKey);
					                newd.value = string.Format(msg);
				                }
			                }
			                else
			                {
				                if (Message.dic[(int) sType].ContainsKey(1))
					                msg = Localization.instance.Get(Message.dic[(int) sType][1].strKey);
			                }

			                // A custom message longer than two characters replaces the template
			                // text used by the type-specific formatting below.
			                if (strMsg != null && strMsg.Length > 2)
			                {
				                msg = strMsg;
			                }
			                // Types 2, 3, 4, 1 and 8 overwrite value with msg formatted for their
			                // own arguments. Other types keep whatever the a1 branch set.
			                if (sType == 2)
			                {
				                newd.value = string.Format(msg, sname, a3);

			                }
			                else if (sType == 3)
			                {
				                // Gift kinds 1, 2 and 4 switch to the gold, gem or lingqi
				                // template. Any other value keeps the current msg.
				                switch (sNum)
				                {
					                case 1:
						                msg = Localization.instance.Get("PKMessageGold");
						                break;
					                case 2:
						                msg = Localization.instance.Get("PKMessageGem");
						                break;
					                case 4:
						                msg = Localization.instance.Get("PKMessageLingqi");
						                break;
					                default:
						                break;
				                }
				                newd.value = string.Format(msg, sname, a3);

			                }
			                else if (sType == 4)
			                {
				                // Builds the item name from a chest-piece key derived from a2 and
				                // a3, then fills it in next to the sender.
				                string stmp = ChestManager.MyChestManager.GetChestPiecesNameKey(a2, a3);
				                string itname = Localization.instance.Get(stmp);

				                newd.value = string.Format(msg, sname, itname);

			                }

			                else if (sType == 1 || sType == 8)
			                {
				                newd.value = string.Format(msg);

			                }
			                // Gift-less system-like mails are never stored. For kept mails, a
			                // false Add means the id is already present, so the duplicate is
			                // skipped.
			                if (newd.type == MailType.Mail_System ||
			                    newd.type == MailType.Mail_rank ||
			                    newd.type == MailType.Mail_guildboss ||
			                    newd.type == MailType.MESSAGE_TYPE_GUILD_MONSTER)
			                {
				                if (newd.SystemGift != 0) //只存有礼物 的邮件
				                {
					                bool bresult = MyMailBoxManager.m_mailIdList.Add(newd.mailID);
					                if (bresult == true)
					                {
						                oldf += 1;
						                MyMailBoxManager.m_MailList.Add(newd);	
					                }
					               
				                }
				                
			                }
			                if (newd.type != MailType.Mail_System &&
			                    newd.type != MailType.Mail_rank &&
			                    newd.type != MailType.Mail_guildboss &&
			                    newd.type != MailType.MESSAGE_TYPE_GUILD_MONSTER)
			                {
				                bool bresult = MyMailBoxManager.m_mailIdList.Add(newd.mailID);
				                if (bresult == true)
				                {
					                oldf += 1;
					                MyMailBoxManager.m_MailList.Add(newd);	
				                }
				                

			                }
			              
		                }
	                }

	                // Sorted once after the whole batch, so listeners see the list newest first.
	                m_MailList.Sort(SortByTime);
	                if (onRefreshMail != null)
		                onRefreshMail();
                }

                break;
            case GameETypes.Mail_GotNewMailNum:
                // Only forwards the notice; the count is not stored here.
                if (onNewMail != null)
	                onNewMail();

                break;
        }

    }
}
