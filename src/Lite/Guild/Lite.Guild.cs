namespace Lite.Guild
{
    /// <summary>
    /// succeed is 1 and errors start at 30, leaving 2 to 29 unused here.
    /// </summary>
    public enum guildReturnCodeEnum : byte
    {
        /// <summary>
        /// Every reply code must match the server's byte value exactly; client text and branches
        /// key on these numbers.
        /// </summary>
        succeed = 1,//	成功
        roleIdNoExist = 30, //角色ID不存在
        guildNoExist = 31, //公会ID不存在
        guildExist = 32, //公会名已存在
        roleLevelNot20 = 33, //角色等级不足20级
        roleLevelNot25 = 34, //角色等级不足25级
        haveJoinGuild = 35, //角色已被公会创建或者已加入
        gemInsufficient = 36, //创建所需钻石不足
        goldInsufficient = 37, //创建所需金币不足
        guildUpLevelError = 38, //公会升级所需公会活动点不足
        noChairman = 39, //公会目前没有公会长
        chairmanNoExit = 40,//请先指派下一任公会长再退会
        promotionError = 41,//该成员职位已是副会长
        viceChairmanPromotionError = 42,//副会长已满
        demotionError = 43, //只有公会长才能降职
        memberDemotionError = 44,//对会员职务不足
        makeOverError = 45,//只有公会长才能禅让
        exitGuildError = 46,//公会长不能退出公会
        kickOutError = 47,//职位不足不能进行操作
        DonationError = 48, //捐献角色不存在
        modifyGuildAnnouncementError = 49,//权限不足
        modifyAutoJoinError = 50,//权限不足
        guildFull = 51, //公会人数已满
        endPage = 52,//已经是最后一页
        notInGuild = 53, //没有对应的公会
        Itisblessing = 54, //已经祝福
        nozhufutime = 55, //没有祝福时间
        nozhufucontribution = 56, // 没有祝福贡献值
        noDonationCount =57,    //没有捐献次数
        no24HoursAddGuild =58,    //加入公会不足24小时
        rewardLevelFull =59,    //公会任务已经完成
        stepnotcomplete =60,    //步骤未完成
        /// <summary>
        /// viceChairmanFull 61 and viceChairmanPromotionError 42 carry similar meanings under
        /// different numbers, so check both.
        /// </summary>
        viceChairmanFull =61,   //副会长人数已达上限
        chairmanPromotionError =62,   //禅让对象必须是副会长

        guildShopLevelMax=63, //公会商城已经是满级
        updateActivePointError =64, //公会活动点不足
        guildSigned =65, //公会已经签到 ，不能再签
        nomorereward =66,//公会
        guildGoldInsufficient =67, //公会钱不够
        guildNoSign =68, //公会没有签到不能进入
        guildShopUpLevelError=69, //公会商店升级不需要扣公会钱
        guildmissionwardgeterror=70,//公会挑战已完成
        chairmanDemotionError = 71,//公会会长不能被降级

        guildCombatNotOpen=72,//公会战已经结束
        guildCombatEndPage=73,//公会战最后一页
        guildCombatNoCount=74,//公会战挑战次数为0

        guildSkillUpLevelMax=75,//技能满级
        guildSkillNotID=76,//技能ID为空
        guildSkillRoleNotSkill=77,//公会角色没有技能
        guildSkillUpLevelError=78,//公会技能升级扣除公会成员贡献值
        guildSkillOpenError= 79, //创建技能失败
        guildSkillOpenNoGold = 80, //创建技能 金币不足
        guildSkillUpLevelNoGold = 81 , //升级技能 金币不足

        guildLevelInsufficient = 82, //创建所需公会等级不足
    }

    /// <summary>
    /// 事件方法名
    /// </summary>
    public enum GuildEventEnum : byte
    {
        /// <summary>
        /// Event codes are sent as bytes and must match the server; values run 0 to 71 without
        /// gaps.
        /// </summary>
        CreateGuild = 0, //创建公会
        JoinGuild = 1, //加入公会
        SeachGuildList = 2,//搜索公会列表
        CheckGuildName = 3,//检测公会名是否已存
        GuildUpLevel = 4,//公会升级
        Promotion = 5,//晋升
        Demotion = 6,//降职
        MakeOver = 7,//会长禅让
        ExitGuild = 8,//退出公会
        KickOut = 9,//踢出成员
        GuildChat = 10,//公会聊天
        LoadGuildChatRecord = 11,//公会加载聊天记录
        GetGuildMemberList = 12,//获取公会成员列表
        SeachIDGuild = 13,//根据公会ID获取公会对象列表
        Donation = 14,//公会捐献
        ModifyGuildAnnouncement = 15,//更改公会公告
        ModifyAutoJoinGuild = 16,//更改自动加入公会
        GetGuildRanking = 17,//获取公会排行榜

        ZhufuChat = 18,//开始祝福
        UseZhuFu = 19,//使用祝福
        GetZhuFuInfo = 20,//获取祝福信息
        GetZhuFuContribution = 21,//获取祝福点

        UpdateMissionState = 22,//更新公会任务状态
        UpMissionReward = 23,//提升奖励等级
        GetGuildActiveInfo = 24,//获取公会任务信息
        GetMissionReward = 25,//领取对应奖励
        GetGuildShopItem = 26,//获取公会商店物品
        UpLevelGuildShop = 27,//升级公会商店

        GetMissionFinalReward = 28,//获取进度奖励
        SendGuildInfoMessage = 29,//发送公会变动消息
        GiftDonation = 30,//公会捐献礼包
        GiftGold = 31,//领取金币礼包
        GiftExp = 32,//领取经验礼包
        GetIsSign =33,//获取是否签到
        Sign = 34,//签到
        GetSignCount =35,//获取签到数量
        GetGuildShopRefresh = 36,//获取公会商店刷新
        BuyShop =37,//购买
        GetGiftState = 38,//获取礼包状态
        GiftReceive =39,//公会补助发放
        completeguildmission =40,//获取公会任务
        UpdateActivePoint =41,//更新公会活动点
        UpdateDuty = 42, //更新公会任命
        GuildBroadCast = 43, //发送公会广播
        UpdateGuildGold = 44, //公会刷新金币
        GetGuildCombatOpenUI =45, //打开公会战界面

        GetGuildCombatRankAndScore =46, //获取公会战Rank和Score
        GuildCombatStart =47, //开始公会战 战斗
        GetGuildCombatMemberList=48,//获取公会战成员列表
        SetGuildCombatHistory=49, //记录战斗战报
        GetGuildCombatHistoryList=50,//获取战报
        GuildCombatSettlement=51, //公会战结算
        GetGuildCombatList=52,//获取对手公会列表
        GetGuildCombatDayGift =53, //领取天冠军礼物
        GetGuildCombatSeasonGift =54, //领取赛季冠军礼物
        GetRoleCombatRankList= 55,//公会战角色排行榜
        OpenSkill=56,         //开启技能
        UpLevelSkill=57,         //升级技能  
        GuildSkillTimeEnd=58,         //公会技能时间到期

        UpdateGuildContribution=59, //更新公会成员贡献值
        GetGuildSkill=60, //获取公会成员公会技能

        ClearLostCombatCount=61, //每天清除连输次数
        RefreshGetGuildCombatList=62,   //刷新影响列表
        CopyGetGuildMemberList = 63,    //查看对方公会的成员

        GetGuildCastleList = 64,    //查看天魔城排行    
        SetFangshouRole = 65,       //设置守城人物上阵
        GetGuildCastleGift = 66,    //领取天魔城奖励
        GetFangshouRoleList = 67,   //获取守城人物列表
        IsOpenGuildCastle = 68,   //天魔城是否开启
        GetDiJingShop = 69,   //获取地精商人
        BuyDiJingShop = 70,   //购买地精商人
        ClearDiJingShop = 71,   //清空地精商人
    }

    /// <summary>
    /// 包解析
    /// </summary>
    public enum GuildParameters : byte
    {
        /// <summary>
        /// returnCode is key 0; replies read it before any other field.
        /// </summary>
        returnCode = 0,//方法请求结果代码
        guildName = 1,//公会名称
        guildID = 2,//公会ID
        serverID = 3,//服务器ID
        addPeople = 4,//新增加工会人数
        maxPeople = 5,//公会人数上限
        guildExp = 6,//公会经验值
        createRole = 7,//组会评论人角色名
        chairman = 8,//公会长
        gold = 9, //公会金币值
        gem = 10,  //公会钻石值
        viceChairmanPeople =11,//副会长人数
        autoJoinCombat = 12,//是否自动报名公会战
        announcement = 13,//公会公告
        duty = 14,//角色职务
        memberID = 15,//会员id
        contribution = 16,//公会贡献
        page = 17,//页数
        guildList = 18,//公会对象列表
        guildMemberList = 19,//公会成员列表

        createTime = 20,//创建公会
        guildChat = 21,//公会聊天
        recordList = 22,//聊天记录
        guildShopItemList = 23,//公会商城物品
        memberName = 24,//公会角色名
        oldMemberID = 25,//原公会角色ID

        guildgold =26,//公会金币或者公会钻石
        zhufuroleid =27, //祝福角色Guid
        Itisblessing =28,//祝福角色上线中
        gamepoint =29, //增加贡献度等  涉及到的表
        zhufutime =30, //祝福时间     涉及到的表
        zhufucontribution =31, //祝福贡献度 ，
        roleID = 32, //角色ID
        roleName =33,//角色名字
        roleLevel =34,//角色等级
        offlineTime =35,//离线时间
        isOnline =36,//是否在线
        missionId =37, //任务Id
        missionTarget =38, //任务目标
        missionRewardLv =39, //任务目标
        missionStep =40, //任务步骤
        GetGuildActiveInfo =41,
        missionCompleteCount =42, //  
        shopLevel =43, //商店等级
        activePoint =44, // 活动点
        SignCount =45,//公会签到的数量
        missionfinalreward =46,

        GuildInfoType =47,//公会信息
        GuildInfoValue =48,//公会信息
        GuildInfoAdd =49,//公会信息

        ShopRefreshTime = 50, //商店刷新时间（秒）
        ShopRefreshTimeMin = 51, //商店刷新时间（分）
        guildRefreshCount = 52,  //公会商店刷新次数
        isSign =53,
        guildSignGift =54,
        guildActiveGift =55,

        missionwardstatus=56,
        ItemID=57,
        donationCount=58,
        isZhuFu=59,
        chatchannel=60,
        dayContribution=61,
        allContribution=62,
        dayActivePoint=63,
        allActivePoint=64,

        guildCombatScore =65, // 公会战总分
        guildCombatRank = 66,  //公会战名次
        roleCombatScore = 67,  //个人战总分
        roleCombatRank = 68,  //个人战名次
        /// <summary>
        /// From here members have no explicit value and continue from 68, so toRoleID is 69,
        /// toGuildName 70 and toRoleName 71; inserting or removing a member shifts every later key
        /// off the server's numbering.
        /// </summary>
        toRoleID,   // 对手角色ID
        toGuildName,    // 对手公会名
        toRoleName, // 对手角色名

        isWin,  // 战报输赢
        guildCombatHistoryList, // 公会战战报列表
        guildCombatList,    // 公会战公会列表
        pageCount,  // 总页数
        GetGuildCombatOpenUI,    // 打开公会战界面
        toGuildID,  //  对手公会ID
        giftPercent,    //  礼物百分比
        giftID, // 礼物ID   
        guildCombatRanking, // 公会战主界面打开次数


        isGetWeekGuildCombatGift, //是否领取天冠军礼物
        isGetDayGuildCombatGift, //是否领取赛季冠军礼物
        isCombat, //是否已挑战
        roleCombatList,//角色排名列表 

        openHour, // 击杀精英参数
        openMin, // 击杀精英参数 
        endHour, // 击杀精英参数
        endMin, // 击杀精英参数 

        memberRank, //成员职务ID
        skillID, //技能ID

        guildCombatCount,//公会挑战次数
        skillType,//技能类型
        skillTime,//技能时间

        upSkillID,//升级技能ID
        returnSpendContribution,//返回 升级技能消耗的贡献
        skillLevel,//技能等级
        moneyType,//货币类型
        guildSkillList,//公会技能列表
        winCount, // 胜场数
        /// <summary>
        /// Per the existing comment, 1 means the win streak was ended and 0 means it was not.
        /// </summary>
        isVictoryBreak, // 是否终结连胜  knvictorybreak 1 代表终结连胜，0 代表否
        CurrentScore, // 当前人员此战中分数
        HitScore, // 命中得分.
        WinningStreakScore, // 连胜奖励得分
        Sex, // 性别
        RoleType, // 类型
        recoverWinCount, // 回复连胜
        isDayActivePointGift, // 是否可以领取活动点礼物
        dayActivePointGiftID, // 活动点礼物ID


        lastDayActivePoint,//上次活动点     
        kuangid, // 地精商人会客厅编号
        /// <summary>
        /// By implicit counting from 68, battlePow ends up near the byte limit, so watch that it
        /// stays under 256.
        /// </summary>
        battlePow, // 战斗力
    }

    /// <summary>
    /// 公会职位
    /// </summary>
    public enum dutyTypeEnum : byte
    {
        //		会长=2
        //		副会长=1
        //		普通成员=0

        chairman = 2, //会长
        viceChairman = 1,//副会长
        member = 0,//普通
    }

    /// <summary>
    /// 公会任务类型
    /// </summary>
    public enum GuildMissionType : byte
    {
        /// <summary>
        /// Mission types start at 1; 0 is not a mission type.
        /// </summary>
        CompleteCopy=1,	    // 1	副本推荐章节
        KillMonster=2,		// 2	杀怪
        Collect=3,		    // 3	采集
        Buy=4,		        // 4	购买 
        DoPk=5,	            // 5	进行pk次数
        DoSoulCatch=6,		// 6	灵魂捕捉
        DoUpSoul=7,		    // 7	进行魂石升级
        DoRefreshEuip=8,	// 8	工坊刷金红装备
        DoRefreshFuwen=9,	// 9	工坊刷新符纹
        DoExchangeGold=10,	// 10	进行金币兑换
        DoCombineGem=11,	// 11	进行宝石合成
        DoEnterCopy=12,		// 12	参与副本挑战
        ShilianWave=13,		// 13	试炼波数
        DoRobChestPiece = 14, //宝箱夺宝次数
        
    }
}
