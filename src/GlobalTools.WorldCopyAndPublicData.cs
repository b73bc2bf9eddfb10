/*
 * Handles server replies that arrive as Photon hashtables with byte keys. Each handler unboxes the
 * fields it expects, writes them into the game's singleton managers, and then fires that manager's
 * optional refresh callback so open UI frames can redraw. ServerWorldCopy is the largest of them:
 * it switches on a message-type byte and covers dungeon traps, bosses, world-boss buffs, guild
 * boss rolls, guild hunting and guard events. The other handlers cover praise and share flags,
 * invite keys, phone binding, the daily award, server time and rune-slot state. Several handlers
 * end by calling onShaLou(false), and any early return skips that call.
 */
using System;
using UnityEngine;

public partial class GlobalTools
{
    private void ServerWorldCopy(ExitGames.Client.Photon.Hashtable htData)
    {
        // Declared outside the switch so that cases 28, 33, 35 and 41 can all use it as the out
        // target when they look up the monster stored under key 0 in m_AllMonster.
        MonsterControl monster = null;
        // Key 0 holds the message type and key 1 holds its payload table. Each cast unboxes, so
        // the boxed value must have exactly the cast type, or an InvalidCastException is thrown.
        byte msgType = (byte)htData[(byte)0];
        ExitGames.Client.Photon.Hashtable msgData = (ExitGames.Client.Photon.Hashtable)htData[(byte)1];
        switch (msgType)
        {
            case 1:
                {
                    // The world-copy cases that check InCity use return, not break, so a message
                    // received in the city also skips the onShaLou(false) call at the end of the
                    // method.
                    if (Hero.MyHero.InCity)
                    {
                        return;
                    }
                    // TryGetValue overwrites this instance, so it only matters when the lookup
                    // fails. The buff input goes only to the shadow of the master player, and only
                    // if that shadow has a controller.
                    ShadowPlayer shadowPlayer = new ShadowPlayer();
                    if (usePhoton.m_ShadowPlayerDict.TryGetValue(usePhoton.m_nMasterPlayerID, out shadowPlayer) && shadowPlayer.m_controller)
                    {
                        shadowPlayer.m_controller.BuffInput(msgData);
                    }
                    break;
                }
            case 0:
                if (Hero.MyHero.InCity)
                {
                    return;
                }
                // Types 21, 31 and 48 below take the same trap-creation path.
                GlobalTools.Instance.CreateTrap(msgData);
                break;
            case 2:
            case 3:
            case 9:
                if (Hero.MyHero.InCity)
                {
                    return;
                }
                // Types 2, 3 and 9 share this path with 18, 19, 20, 25, 27, 46 and 47 below.
                // MonsterManager interprets the type, and nothing is done when the manager is
                // absent.
                if (this.MonsterManager != null)
                {
                    this.MonsterManager.ProcWorldCopyMsg(msgType, msgData);
                }
                break;
            case 5:
                {
                    if (Hero.MyHero.InCity)
                    {
                        return;
                    }
                    // The payload holds seven positional fields: type id, boss id, current HP, max
                    // HP, two timestamps and a float array of boss data. Unlike case 2, this path
                    // does not null-check MonsterManager before using it.
                    short typeId = (short)msgData[(byte)0];
                    int bossId = (int)msgData[(byte)1];
                    int currBossHP = (int)msgData[(byte)2];
                    int maxBossHP = (int)msgData[(byte)3];
                    long time = (long)msgData[(byte)4];
                    long behurtTime = (long)msgData[(byte)5];
                    float[] bossData = (float[])msgData[(byte)6];
                    this.MonsterManager.SyncBossEvent(typeId, bossId, currBossHP, maxBossHP, time, behurtTime, bossData);
                    break;
                }
            case 6:
                {
                    if (Hero.MyHero.InCity)
                    {
                        return;
                    }
                    if (CopyManager.MyCopyManager.onShowTimeOver != null)
                    {
                        CopyManager.MyCopyManager.onShowTimeOver();
                    }
                    // Unity's Invoke calls the LeaveCopy method by name after 3 seconds, which
                    // gives the time-over display a short window before the player leaves the
                    // copy.
                    Hero.MyHero.m_Controller.Invoke("LeaveCopy", 3f);
                    break;
                }
            case 7:
                {
                    if (Hero.MyHero.InCity)
                    {
                        return;
                    }
                    // Type 49 repeats this exact handling. Both store the player's world-boss buff
                    // value and then tell the listener to redraw.
                    int nMyBuff = (int)msgData[(byte)0];
                    WorldBossManager.MyWorldBossManager.m_nMyBuff = nMyBuff;
                    if (WorldBossManager.MyWorldBossManager.onGetBuff != null)
                    {
                        WorldBossManager.MyWorldBossManager.onGetBuff();
                    }
                    break;
                }
            case 49:
                {
                    if (Hero.MyHero.InCity)
                    {
                        return;
                    }
                    int nMyBuff = (int)msgData[(byte)0];
                    WorldBossManager.MyWorldBossManager.m_nMyBuff = nMyBuff;
                    if (WorldBossManager.MyWorldBossManager.onGetBuff != null)
                    {
                        WorldBossManager.MyWorldBossManager.onGetBuff();
                    }
                    break;
                }
            case 8:
                {
                    if (Hero.MyHero.InCity)
                    {
                        return;
                    }
                    // Field 0 is the trap id and field 1 is a byte index, which are passed on
                    // together to activate a server-side trap.
                    int trapId = (int)msgData[(byte)0];
                    byte index = (byte)msgData[(byte)1];
                    this.MonsterManager.ActiveServerTrap(trapId, index);
                    break;
                }
            case 11:
                {
                    // This is the guild boss sync. It has no InCity check, and it passes null in
                    // place of the boss data array used by case 5.
                    short typeId = (short)msgData[(byte)0];
                    int bossId = (int)msgData[(byte)1];
                    int currBossHP = (int)msgData[(byte)2];
                    int maxBossHP = (int)msgData[(byte)3];
                    long behurtTime = (long)msgData[(byte)4];
                    int bossRemainingTime = (int)msgData[(byte)5];
                    long time = (long)msgData[(byte)6];
                    int bossEndLeftTime = (int)msgData[(byte)7];
                    this.MonsterManager.SyncBossEvent(typeId, bossId, currBossHP, maxBossHP, time, behurtTime, null);
                    // The server sends milliseconds, and integer division truncates them to whole
                    // seconds, so 59999 becomes 59.
                    GuildManager.Instance.m_nBossEndLeftSecond = bossEndLeftTime / 1000;
                    break;
                }
            case 12:
                {
                    // The gift list is rebuilt from scratch. Case 22 later indexes it by the gift
                    // slot sent with each roll.
                    GuildManager.Instance.m_BossGift.Clear();
                    for (byte giftIndex = 0; giftIndex < 3; giftIndex++)
                    {
                        // Gift slots use byte keys 0, 1 and 2. A null slot is skipped, so the list
                        // then holds fewer than three entries, with the present gifts kept in key
                        // order.
                        ExitGames.Client.Photon.Hashtable giftData = (ExitGames.Client.Photon.Hashtable)msgData[giftIndex];
                        if (giftData != null)
                        {
                            string playerName = (string)giftData[(byte)0];
                            int highestPoint = (int)giftData[(byte)1];
                            int myPoint = (int)giftData[(byte)2];
                            int giftId = (int)giftData[(byte)3];
                            GuildBossGift guildBossGift = new GuildBossGift();
                            guildBossGift.m_PlayerName = playerName;
                            guildBossGift.m_MyPoint = myPoint;
                            guildBossGift.m_HighestPoint = highestPoint;
                            guildBossGift.m_nId = giftId;
                            GuildManager.Instance.m_BossGift.Add(guildBossGift);
                        }
                    }
                    // Keys 3 to 10 carry the guild boss status. The three time fields below arrive
                    // in milliseconds and are stored as truncated seconds.
                    bool bossActivated = (bool)msgData[(byte)3];
                    int bossOpenTime = (int)msgData[(byte)4];
                    bool haveBossReward = (bool)msgData[(byte)5];
                    int myBossRank = (int)msgData[(byte)6];
                    int leftTime = (int)msgData[(byte)7];
                    int enterLeftTime = (int)msgData[(byte)8];
                    int bossEndLeftTime = (int)msgData[(byte)9];
                    int selfCallRoll = (int)msgData[(byte)10];
                    GuildManager.Instance.m_bGuildBossActivated = bossActivated;
                    GuildManager.Instance.m_nGuildBossOpenTime = bossOpenTime;
                    GuildManager.Instance.m_bHaveBossReward = haveBossReward;
                    GuildManager.Instance.m_nMyGuildBossRank = myBossRank;
                    GuildManager.Instance.m_nLeftSecond = leftTime / 1000;
                    GuildManager.Instance.m_nEnterLeftSecond = enterLeftTime / 1000;
                    GuildManager.Instance.m_nBossEndLeftSecond = bossEndLeftTime / 1000;
                    GuildManager.Instance.m_Self_CallRoll = selfCallRoll;
                    if (GuildManager.Instance.onOpenGuildBossFrame != null)
                    {
                        GuildManager.Instance.onOpenGuildBossFrame();
                    }
                    break;
                }
            case 14:
                {
                    // Result 0 shows nothing. Results 1 to 3 each show a localized message, and
                    // any other value is ignored.
                    int result = (int)msgData[(byte)0];
                    switch (result)
                    {
                        case 0:
                            break;
                        case 1:
                            UIFontEffectManager.AddFontEffect("NotKillGuildBoss", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                            break;
                        case 2:
                            UIFontEffectManager.AddFontEffect("RandGetWardError", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                            break;
                        case 3:
                            UIFontEffectManager.AddFontEffect("RandGetWardEndTime", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                            break;
                    }
                    // onShaLou(false) fires here and again after the switch, so listeners receive
                    // it twice for this message type.
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(false);
                    }
                    break;
                }
            case 15:
                {
                    bool rewardTaken = (bool)msgData[(byte)0];
                    // The server reports whether the reward was already taken, so true clears the
                    // flag that a reward is still available.
                    GuildManager.Instance.m_bHaveBossReward = !rewardTaken;
                    if (GuildManager.Instance.onRefreshGuildBossFrame != null)
                    {
                        GuildManager.Instance.onRefreshGuildBossFrame();
                    }
                    break;
                }
            case 16:
                {
                    byte result = (byte)msgData[(byte)0];
                    // A result of 0 means the boss opened: it is marked active, the old gifts are
                    // cleared, and the battle UI opens.
                    if (result == 0)
                    {
                        GuildManager.Instance.m_bGuildBossActivated = true;
                        GuildManager.Instance.m_BossGift.Clear();
                        UIFontEffectManager.AddFontEffect("openguildboss", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                        NetLogic.Instance.GuildOpenBattleUI();
                    }
                    else
                    {
                        // The error text key is built from the result code, so result 3 looks up
                        // "OpenGuildBossError3".
                        UIFontEffectManager.AddFontEffect("OpenGuildBossError" + result.ToString(), null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                    }
                    // Both refresh callbacks fire whatever the result, so the frame also redraws
                    // after a failure.
                    if (GuildManager.Instance.onRefreshGuildBossFrame != null)
                    {
                        GuildManager.Instance.onRefreshGuildBossFrame();
                    }
                    if (GuildManager.Instance.onRefreshGuildBossGift != null)
                    {
                        GuildManager.Instance.onRefreshGuildBossGift();
                    }
                    break;
                }
            case 17:
                {
                    if (CopyManager.MyCopyManager.onShowTimeOver != null)
                    {
                        CopyManager.MyCopyManager.onShowTimeOver();
                    }
                    Hero.MyHero.m_Controller.Invoke("LeaveCopy", 3f);
                    break;
                }
            case 18:
            case 19:
            case 20:
            case 25:
            case 27:
            case 46:
            case 47:
                if (Hero.MyHero.InCity)
                {
                    return;
                }
                if (this.MonsterManager != null)
                {
                    this.MonsterManager.ProcWorldCopyMsg(msgType, msgData);
                }
                break;
            case 21:
            case 31:
            case 48:
                if (Hero.MyHero.InCity)
                {
                    return;
                }
                GlobalTools.Instance.CreateTrap(msgData);
                break;
            case 22:
                {
                    string playerName = (string)msgData[(byte)0];
                    int rollResult = (int)msgData[(byte)1];
                    byte giftIndex = (byte)msgData[(byte)2];
                    string highestPlayerName = (string)msgData[(byte)3];
                    int highestPoint = (int)msgData[(byte)4];
                    // Each roll is added to a shared history. Once the history reaches six
                    // entries, the oldest is dropped, so only the latest five rolls are kept.
                    GuildPlayerRollResult guildPlayerRollResult = new GuildPlayerRollResult();
                    guildPlayerRollResult.m_PlayerName = playerName;
                    guildPlayerRollResult.m_nResult = rollResult;
                    guildPlayerRollResult.m_nIndex = giftIndex;
                    GuildManager.Instance.m_RollResult.Add(guildPlayerRollResult);
                    if (GuildManager.Instance.m_RollResult.Count > 5)
                    {
                        GuildManager.Instance.m_RollResult.RemoveAt(0);
                    }
                    if (GuildManager.Instance.onRefreshRollResult != null)
                    {
                        GuildManager.Instance.onRefreshRollResult();
                    }
                    // The slot's highest roll and its holder change only when the new value is
                    // strictly greater, so a tie keeps the earlier holder.
                    if (GuildManager.Instance.m_BossGift[(int)giftIndex].m_HighestPoint < highestPoint)
                    {
                        GuildManager.Instance.m_BossGift[(int)giftIndex].m_PlayerName = highestPlayerName;
                        GuildManager.Instance.m_BossGift[(int)giftIndex].m_HighestPoint = highestPoint;
                    }
                    // The local player's own point is matched by name equality against the
                    // roller's name.
                    if (Hero.MyHero.Name == playerName)
                    {
                        GuildManager.Instance.m_BossGift[(int)giftIndex].m_MyPoint = rollResult;
                    }
                    if (GuildManager.Instance.onRefreshGuildBossGift != null)
                    {
                        GuildManager.Instance.onRefreshGuildBossGift();
                    }
                    break;
                }
            case 23:
                {
                    int key = (int)msgData[(byte)0];
                    long time = (long)msgData[(byte)1];
                    int leftHuntingTimes = (int)msgData[(byte)2];
                    int huntingMonsterLeftSeconds = (int)msgData[(byte)3];
                    bool isGuildHuntingOpend = (bool)msgData[(byte)4];
                    int canGetGuildMonsterReward = (int)msgData[(byte)5];
                    // The monster's level comes from MonsterConfig, looked up with the key in
                    // field 0. The other fields set the hunting state before the hunting frame
                    // opens.
                    GuildManager.Instance.monsterCurLevel = MonsterConfig.dic[key].level;
                    GuildManager.Instance.isGuildHuntingOpend = isGuildHuntingOpend;
                    GuildManager.Instance.leftHuntingTimes = leftHuntingTimes;
                    GuildManager.Instance.huntingMonsterLeftSeconds = huntingMonsterLeftSeconds;
                    GuildManager.Instance.CanGetGuildMonsterReward = canGetGuildMonsterReward;
                    if (GuildManager.Instance.onOpenGuildHuntingFrame != null)
                    {
                        GuildManager.Instance.onOpenGuildHuntingFrame();
                    }
                    break;
                }
            case 24:
                {
                    int result = (int)msgData[(byte)0];
                    // Result 0 returns silently, and -1 and 2 show a message and return. Result 1
                    // updates the boss end time and then enters the room. Any other value, such as
                    // 3, enters the room without updating the time.
                    if (result == 0)
                    {
                        return;
                    }
                    if (result == -1)
                    {
                        UIFontEffectManager.AddFontEffect("CannotEnterGuildMonster", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                        return;
                    }
                    if (result == 1)
                    {
                        int bossEndLeftTime = (int)msgData[(byte)1];
                        GuildManager.Instance.m_nBossEndLeftSecond = bossEndLeftTime / 1000;
                    }
                    if (result == 2)
                    {
                        UIFontEffectManager.AddFontEffect("GuildMonsterDead", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
                        return;
                    }
                    Game.Instance.EnterGuildMonsterRoom();
                    break;
                }
            case 26:
                {
                    long roleId = (long)msgData[(byte)0];
                    // The chat line is a fixed prefix followed by the localized "GuildBeastDie"
                    // format. The format is filled with the name that GuildManager returns for the
                    // role id in field 0.
                    string str = string.Empty;
                    str += "#2<1, >[00d2ff] [-]#";
                    str += string.Format(Localization.Localize("GuildBeastDie"), GuildManager.Instance.GetGuildMemberRoleName(roleId));
                    NetLogic.Instance.SendGuildChat(str);
                    break;
                }
            case 28:
                {
                    // Cases 28 and 33 read the same seven fields. Case 28 also stops when the
                    // current copy's time limit is not positive.
                    int typeId = (int)msgData[(byte)0];
                    int bossId = (int)msgData[(byte)1];
                    long time = (long)msgData[(byte)2];
                    long behurtTime = (long)msgData[(byte)3];
                    int currBossHP = (int)msgData[(byte)4];
                    int bossRemainingTime = (int)msgData[(byte)5];
                    int level = (int)msgData[(byte)6];
                    if (CopyManager.MyCopyManager.m_CurrentCopyEvaluation.m_fLimitTime <= 0f)
                    {
                        return;
                    }
                    this.MonsterManager.SyncGuildMonsterBossEvent(typeId, currBossHP, bossRemainingTime, level, behurtTime, time, null);
                    // The guild boss is expected under key 0 in m_AllMonster. If it is missing,
                    // the method returns before the final onShaLou call.
                    if (!this.MonsterManager.m_AllMonster.TryGetValue(0, out monster))
                    {
                        return;
                    }
                    if (monster.m_hl != null)
                    {
                        // The level is looked up in MonsterConfig with currBossHP as the key. The
                        // boss is then marked as the end monster.
                        monster.m_hl.MonsterLevel = MonsterConfig.dic[currBossHP].level;
                        monster.m_hl.IsEndMonster = true;
                    }
                    break;
                }
            case 29:
                {
                    CopyManager.MyCopyManager.LeaveCopy();
                    break;
                }
            case 33:
                {
                    int typeId = (int)msgData[(byte)0];
                    int bossId = (int)msgData[(byte)1];
                    long time = (long)msgData[(byte)2];
                    long behurtTime = (long)msgData[(byte)3];
                    int currBossHP = (int)msgData[(byte)4];
                    int bossRemainingTime = (int)msgData[(byte)5];
                    int level = (int)msgData[(byte)6];
                    this.MonsterManager.SyncGuildMonsterBossEvent(typeId, currBossHP, bossRemainingTime, level, behurtTime, time, null);
                    if (!this.MonsterManager.m_AllMonster.TryGetValue(0, out monster))
                    {
                        return;
                    }
                    if (monster.m_hl != null)
                    {
                        monster.m_hl.MonsterLevel = MonsterConfig.dic[currBossHP].level;
                        monster.m_hl.IsEndMonster = true;
                    }
                    break;
                }
            case 34:
                GuildManager.Instance.m_GuildMonsterMemberInfo.Clear();
                // Members are read with int keys 0 to Count-1, not the byte keys used elsewhere. A
                // boxed byte and a boxed int do not match as hashtable keys, so the server must
                // key members with ints.
                for (int i = 0; i < msgData.Count; i++)
                {
                    Lite.Guild.GuildMonsterMemberInfo guildMonsterMemberInfo = new Lite.Guild.GuildMonsterMemberInfo();
                    ExitGames.Client.Photon.Hashtable memberData = (ExitGames.Client.Photon.Hashtable)msgData[i];
                    // A null entry is skipped, but the loop index is still used as the dictionary
                    // key, so the stored keys can have gaps.
                    if (memberData != null)
                    {
                        guildMonsterMemberInfo.m_RoleID = (long)memberData[(byte)0];
                        guildMonsterMemberInfo.m_RoleName = (string)memberData[(byte)3];
                        guildMonsterMemberInfo.m_RoleRank = (int)memberData[(byte)2];
                        guildMonsterMemberInfo.m_RoleDamageNum = (long)memberData[(byte)1];
                        GuildManager.Instance.m_GuildMonsterMemberInfo.Add(i, guildMonsterMemberInfo);
                    }
                }
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_GUILD_MONSTER_RANK_FRAME, null, false);
                break;
            case 35:
                {
                    long totalDamage = (long)msgData[(byte)0];
                    GuildManager.Instance.totalDamage = totalDamage;
                    // The guild monster's scene object is destroyed only when the monster and its
                    // object both exist. The time-over callback runs regardless.
                    if (this.MonsterManager.m_AllMonster.TryGetValue(0, out monster) && monster.m_obj != null)
                    {
                        CommonUIManager.Instance.DestroyGuildMonster(monster.m_obj);
                    }
                    if (CopyManager.MyCopyManager.onShowTimeOver != null)
                    {
                        CopyManager.MyCopyManager.onShowTimeOver();
                    }
                    Debug.Log("12452");
                    break;
                }
            case 41:
                {
                    int typeId = (int)msgData[(byte)0];
                    int bossId = (int)msgData[(byte)1];
                    long time = (long)msgData[(byte)2];
                    long behurtTime = (long)msgData[(byte)3];
                    int currBossHP = (int)msgData[(byte)4];
                    int bossRemainingTime = (int)msgData[(byte)5];
                    int level = (int)msgData[(byte)6];
                    int guardLeftSeconds = (int)msgData[(byte)7];
                    string guardName = (string)msgData[(byte)8];
                    // The arguments are passed in the order type id, HP, remaining time, level and
                    // the two timestamps, which differs from the order case 5 uses for the same
                    // method.
                    this.MonsterManager.SyncBossEvent(typeId, currBossHP, bossRemainingTime, level, behurtTime, time, null);
                    GuildManager.Instance.guildGuardLeftSeconds = guardLeftSeconds;
                    // A guard name is shown only when the name is not empty. It is applied to the
                    // boss under key 0 with the localized "GuardMonster" suffix.
                    if (guardName != string.Empty)
                    {
                        if (!this.MonsterManager.m_AllMonster.TryGetValue(0, out monster))
                        {
                            return;
                        }
                        if (monster.m_rgAi != null && monster.m_hl != null)
                        {
                            monster.m_rgAi.m_szName = guardName + Localization.Localize("GuardMonster");
                            monster.m_hl.IsEndMonster = true;
                        }
                    }
                    break;
                }
            case 44:
                {
                    // This reads the same payload as msgData. The point list is cleared and
                    // refilled in hashtable enumeration order, which is not sorted, so the rank
                    // travels with each entry in m_nRank.
                    ExitGames.Client.Photon.Hashtable pointTable = (ExitGames.Client.Photon.Hashtable)htData[(byte)1];
                    WorldBossManager.MyWorldBossManager.m_PointInfo.Clear();
                    foreach (var obj in pointTable)
                    {
                        System.Collections.DictionaryEntry dictionaryEntry = (System.Collections.DictionaryEntry)obj;
                        ExitGames.Client.Photon.Hashtable pointData = (ExitGames.Client.Photon.Hashtable)dictionaryEntry.Value;
                        int key = (int)pointData[(byte)0];
                        int point = (int)pointData[(byte)1];
                        int rank = (int)pointData[(byte)2];
                        string name = (string)pointData[(byte)3];
                        GuildGuardBossPoints guildGuardBossPoints = new GuildGuardBossPoints();
                        guildGuardBossPoints.m_Name = name;
                        guildGuardBossPoints.m_nPoint = point;
                        guildGuardBossPoints.m_nRank = rank;
                        WorldBossManager.MyWorldBossManager.m_PointInfo.Add(guildGuardBossPoints);
                    }
                    if (WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo != null)
                    {
                        WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo();
                        break;
                    }
                    break;
                }
        }
        // This runs after any case that ends with break, and also for message types that match no
        // case.
        if (this.onShaLou != null)
        {
            this.onShaLou(false);
        }
    }

    /// <summary>
    /// The result code is not read. Both inheritance slots are always cleared, and the inherit frame
    /// shows them empty.
    /// </summary>
    private void EquipInherit(int nret)
    {
        // The refresh callback fires after OpenInheritUI, so listeners see whatever state that
        // call leaves behind.
        ItemUpgradeManager.MyItemUpgradeManager.OpenInheritUI();
        if (ItemUpgradeManager.MyItemUpgradeManager.onRefreshInherit != null)
        {
            ItemUpgradeManager.MyItemUpgradeManager.onRefreshInherit();
        }
    }

    private void PublicDataOperateReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        // Unlike ServerWorldCopy, the operation type is read from key 1, and the operation's
        // fields start at key 2.
        byte operateType = (byte)htData[(byte)1];
        switch (operateType)
        {
            case 0:
                {
                    // Operations 0 and 1 are handled the same way. Both store the praise gift
                    // status as a GiftStatus and redraw the praise UI.
                    byte praiseGift = (byte)htData[(byte)2];
                    ExchangeManager.MyExchangeManager.m_PraiseGift = (GiftStatus)praiseGift;
                    if (ExchangeManager.MyExchangeManager.onRefreshPraiseUI != null)
                    {
                        ExchangeManager.MyExchangeManager.onRefreshPraiseUI();
                    }
                    break;
                }
            case 1:
                {
                    byte praiseGift = (byte)htData[(byte)2];
                    ExchangeManager.MyExchangeManager.m_PraiseGift = (GiftStatus)praiseGift;
                    if (ExchangeManager.MyExchangeManager.onRefreshPraiseUI != null)
                    {
                        ExchangeManager.MyExchangeManager.onRefreshPraiseUI();
                    }
                    break;
                }
            case 2:
                {
                    byte bShareSian = (byte)htData[(byte)2];
                    ShareReceiveState.Instance.bShareSian = bShareSian;
                    if (this.onRefershSinaShare != null)
                    {
                        this.onRefershSinaShare();
                    }
                    break;
                }
            case 3:
                {
                    // Operation 3 also stores the share count from key 3, while operation 2 sets
                    // only the flag.
                    byte bShareSian = (byte)htData[(byte)2];
                    byte bShareSinaCount = (byte)htData[(byte)3];
                    ShareReceiveState.Instance.bShareSian = bShareSian;
                    ShareReceiveState.Instance.bShareSinaCount = bShareSinaCount;
                    if (this.onRefershSinaShare != null)
                    {
                        this.onRefershSinaShare();
                    }
                    break;
                }
            case 5:
                {
                    int shareType = (int)htData[(byte)2];
                    byte status = (byte)htData[(byte)3];
                    // A share type of 1 updates the invite flag and 2 updates the share flag. Any
                    // other type changes nothing.
                    if (shareType == 1)
                    {
                        ShareReceiveState.Instance.bInviteFB = status;
                        if (this.onRefreshFBinivte != null)
                        {
                            this.onRefreshFBinivte();
                        }
                    }
                    else if (shareType == 2)
                    {
                        ShareReceiveState.Instance.bShareFB = status;
                        if (this.onRefershFBShare != null)
                        {
                            this.onRefershFBShare();
                        }
                    }
                    break;
                }
            case 6:
                {
                    int shareType = (int)htData[(byte)2];
                    byte status = (byte)htData[(byte)3];
                    if (shareType == 1)
                    {
                        ShareReceiveState.Instance.bInviteFB = status;
                        if (this.onRefreshFBinivte != null)
                        {
                            this.onRefreshFBinivte();
                        }
                    }
                    else if (shareType == 2)
                    {
                        // Only operation 6 with share type 2 reads a count, from key 4.
                        byte bShareFBCount = (byte)htData[(byte)4];
                        ShareReceiveState.Instance.bShareFB = status;
                        ShareReceiveState.Instance.bShareFBCount = bShareFBCount;
                        if (this.onRefershFBShare != null)
                        {
                            this.onRefershFBShare();
                        }
                    }
                    break;
                }
        }
        // There are no early returns in this method, so this call runs for every operation type.
        if (this.onShaLou != null)
        {
            this.onShaLou(false);
        }
    }

    private void AskKeyInfoReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        ExitGames.Client.Photon.Hashtable keyInfo = (ExitGames.Client.Photon.Hashtable)htData[(byte)1];
        // A missing key-info table ends the method before any manager state changes, and no
        // callback fires.
        if (keyInfo == null)
        {
            return;
        }
        string inviteCode = (string)keyInfo[(byte)0];
        string useKey = (string)keyInfo[(byte)1];
        byte wardStatus = (byte)keyInfo[(byte)2];
        byte[] inviteGifts = (byte[])keyInfo[(byte)3];
        int[] invitedCounts = (int[])keyInfo[(byte)4];
        int[] mobileInvitedCounts = (int[])keyInfo[(byte)5];
        ExchangeManager.MyExchangeManager.useKey = useKey;
        ExchangeManager.MyExchangeManager.wardstatus = wardStatus;
        ExchangeManager.MyExchangeManager.InviteCode = inviteCode;
        // The reward status byte is stored twice: raw in wardstatus and as a GiftStatus in
        // m_BeInviteGift.
        ExchangeManager.MyExchangeManager.m_BeInviteGift = (GiftStatus)wardStatus;
        // The loop is bounded by the local array's length, so inviteGifts must have at least that
        // many elements, or an IndexOutOfRangeException is thrown.
        for (int i = 0; i < ExchangeManager.MyExchangeManager.m_InviteGift.Length; i++)
        {
            ExchangeManager.MyExchangeManager.m_InviteGift[i] = (GiftStatus)inviteGifts[i];
        }
        // Each invite count is capped at the configured coefficient for its index. With a count of
        // 12 and a maximum of 10, the value stored is 10.
        for (int j = 0; j < invitedCounts.Length; j++)
        {
            int maxInvited = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_YaoQing, j);
            if (invitedCounts[j] > maxInvited)
            {
                ExchangeManager.MyExchangeManager.m_nInvitedPlayer[j] = maxInvited;
            }
            else
            {
                ExchangeManager.MyExchangeManager.m_nInvitedPlayer[j] = invitedCounts[j];
            }
        }
        // Mobile invite counts are capped the same way, using the mobile coefficient table.
        for (int k = 0; k < mobileInvitedCounts.Length; k++)
        {
            int maxMobileInvited = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_YaoQing_mobile, k);
            if (mobileInvitedCounts[k] > maxMobileInvited)
            {
                ExchangeManager.MyExchangeManager.m_nMobileInPlayer[k] = maxMobileInvited;
            }
            else
            {
                ExchangeManager.MyExchangeManager.m_nMobileInPlayer[k] = mobileInvitedCounts[k];
            }
        }
        if (ExchangeManager.MyExchangeManager.onOpenInviteUI != null)
        {
            ExchangeManager.MyExchangeManager.onOpenInviteUI();
        }
    }

    private void AskKeyGetWardReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        byte type = (byte)htData[(byte)1];
        byte index = (byte)htData[(byte)2];
        int result = (int)htData[(byte)3];
        // The gift status at key 4 is read only on success. Type 0 updates the player's own
        // invited reward, and any other type updates the invite gift at the given index. A
        // non-zero result changes nothing and shows no message.
        if (result == 0)
        {
            byte giftStatus = (byte)htData[(byte)4];
            if (type == 0)
            {
                ExchangeManager.MyExchangeManager.m_BeInviteGift = (GiftStatus)giftStatus;
            }
            else
            {
                ExchangeManager.MyExchangeManager.m_InviteGift[(int)index] = (GiftStatus)giftStatus;
            }
            if (ExchangeManager.MyExchangeManager.onRefreshInviteUI != null)
            {
                ExchangeManager.MyExchangeManager.onRefreshInviteUI();
            }
        }
    }

    private void AskKeyUseKeyReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        int result = (int)htData[(byte)1];
        if (result == 0)
        {
            byte wardStatus = (byte)htData[(byte)2];
            ExchangeManager.MyExchangeManager.m_BeInviteGift = (GiftStatus)wardStatus;
            // The invite UI refresh runs before wardstatus and useKey are updated, so that
            // listener still sees the previous key. The invite-code callback runs after both are
            // stored.
            if (ExchangeManager.MyExchangeManager.onRefreshInviteUI != null)
            {
                ExchangeManager.MyExchangeManager.onRefreshInviteUI();
            }
            string useKey = (string)htData[(byte)3];
            ExchangeManager.MyExchangeManager.wardstatus = wardStatus;
            ExchangeManager.MyExchangeManager.useKey = useKey;
            if (this.onRefreshInivteCode != null)
            {
                this.onRefreshInivteCode();
            }
        }
        else if (result == -2)
        {
            UIFontEffectManager.AddFontEffect("Invitationcodehavekey", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
        else if (result == -1)
        {
            UIFontEffectManager.AddFontEffect("Invitationcodenokey", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
    }

    private void UpdatePhoneAskKeyReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        bool success = (bool)htData[(byte)1];
        // The phone string is read before the success check, but it is stored and passed to the
        // callback only on success.
        string phone = (string)htData[(byte)2];
        if (!success)
        {
            UIFontEffectManager.AddFontEffect("PhoneNumFail", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("PhoneNumSuccess", null, true, 3f, 0.2f, 0f, 0.3f, 0f, false, false, 0, 20f, 20f);
            ExchangeManager.MyExchangeManager.phone = phone;
            if (this.onRefreshPhoneFrame != null)
            {
                this.onRefreshPhoneFrame(phone);
            }
        }
    }

    private void JiangLiUIReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        // A false flag does nothing, and the daily award frame opens only when the flag is true.
        if ((bool)htData[(byte)1])
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_DAILY_AWARD_FRAME, null, false);
        }
    }

    private void GetServerTimeReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        string timeStr = (string)htData[(byte)1];
        byte updateType = (byte)htData[(byte)2];
        if (updateType == 0)
        {
            // DateTime.Parse uses the current culture and throws a FormatException on a string it
            // cannot parse.
            DateTime serverTime = DateTime.Parse(timeStr);
            HotchpotchManager.MyHotchpotchManager.ServerTime = serverTime;
        }
        else if (updateType == 1)
        {
            // For update type 1, the raw string is queued as the UpdateServerTime event parameter
            // instead of being parsed here. Any other update type is ignored.
            object[] param = new object[]
            {
                timeStr
            };
            Game.Instance.AddNewEvent(GameETypes.UpdateServerTime, param);
        }
    }

    private void OpenFuwenUIReturn(ExitGames.Client.Photon.Hashtable htData)
    {
        ExitGames.Client.Photon.Hashtable slotData = (ExitGames.Client.Photon.Hashtable)htData[(byte)1];
        int slotCount = slotData.Count;
        // The seal array is replaced on each call and sized to the number of entries in the slot
        // table.
        RefreshManager.MyRefreshManager.SealSlot = new bool[slotCount];
        // Slots use byte keys starting at 1 and are stored at index slot-1. With four entries,
        // keys 1 to 4 fill indices 0 to 3.
        for (byte slot = 1; slot < slotCount + 1; slot += 1)
        {
            bool sealSlot = (bool)slotData[slot];
            RefreshManager.MyRefreshManager.SealSlot[(int)(slot - 1)] = sealSlot;
        }
        if (CopyManager.MyCopyManager.onOpenFuwenUI != null)
        {
            CopyManager.MyCopyManager.onOpenFuwenUI();
        }
        if (this.onShaLou != null)
        {
            this.onShaLou(false);
        }
    }
}
