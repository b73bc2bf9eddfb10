namespace Lite.Angell
{
    /// <summary>
    /// Success is 1, not 0, so a default 0 reads as neither success nor a known error.
    /// </summary>
    public enum AngellReturnCode : byte
    {
        succeed = 1,    //成功
        NoCombatCount = 2,          //没有战斗次数
        CombatCountFull = 3,    //战斗次数已满
        NoGem = 4,    //钻石不足       
        NoTimeEnd = 5,          //未到刷新时间
        NoBuyItemID = 6,    //购买栏没有该道具
        NoSearchRoleID = 7,    //找不到对应角色ID
        NoGold = 8,    //金币不足 
        NoMoney = 9, // 点券不足
    }

    /// <summary>
    /// 事件code端口
    /// </summary>
    public enum AngellRequestCode : byte
    {
        /// <summary>
        /// Request codes start at 3; each must match the server's byte.
        /// </summary>
        Angell_GetRole = 3,     //根据角色ID获取角色
        Angell_GetCount = 4,    //取得挑战次数
        Angell_BuyCount = 5,    //购买挑战次数
        Angell_ResetTime = 6,   //重置冷却时间
        Angell_CombatEnd = 7,   //战报记录
        Angell_OpenUI = 8,      //打开UI
        AngellShop_OpenUI = 9,      //打开UI
        AngellShop_Refresh = 10,      //刷新ShopItem
        AngellShop_Buy = 11,      //购买Item
        BaoXiangShop_Buy = 12,      //购买礼包
    }

    /// <summary>
    /// 所有包解析
    /// </summary>
    public enum AngellParameters : byte
    {
        /// <summary>
        /// Parameter keys are byte dictionary keys in messages and must match the server.
        /// </summary>
        RequestCodeType = 1,    //请求事件code
        ReturnCode = 2, //返回请求是否成功
        BuyItemID = 3,  //请求购买的栏ID
        ResidueSeconds = 4,     //冷却时间剩余秒数
        CombatCount = 5,      //战斗次数
        RoleID = 6,      //角色ID
        CombatRoleID = 7,      //战报角色ID
        GiftID = 8,      //礼包ID
        ShopItemList = 9,      //ShopItemList
        IsWin = 10,      //战报胜负
        BuyCombatCount = 11,      //购买战斗次数
        ShopRefreshCount = 12,  //商店刷新次数
        MoneyType = 13, //货币类型    
    }
}
