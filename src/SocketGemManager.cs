/*
 * Handles inlaying gems into equipment sockets, combining gems and converting them, all through
 * one lazily created shared manager, plus a serializable soul-stone record that maps its level to
 * stat and experience values. Insert, pull-out and combine send a request through
 * NetLogic.CostMoneyAndOther with an operation code when Game.Instance.NetWorkOk() is true, and
 * show the onShaLou indicator if one is set. When the network is not OK, insert and pull-out edit
 * equip.mSocket directly and fire onChangeEqGems, which Init wires to Hero.MyHero.UpdateAttrData.
 * Combine results arriving as game events reach listeners through onCombine. Replace fills
 * gemConvertItems for the conversion window, and m_HeroGemPack builds the hero's gem pack on first
 * access with its UID lookup pointing back here.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SocketGemManager
{
    public delegate void OnChangeEquipGems();

    public delegate void OnConvertSuccess();

    public delegate void OnEquipItem();

    public delegate void OnUnEquipItem();

    public delegate void VoidDeleage();

    public delegate void onUnEquipMergeSlot();
    /// <summary>
    /// Created on first use by CreateInstance and kept for the rest of the run.
    /// </summary>
    private static SocketGemManager mInstance;

    public int needConvertItemNum;


    public InvGameItem needConvertGem = new InvGameItem();


    //替换的物品
    public InvGameItem[] gemConvertItems = new InvGameItem[23];

    //选择的物品
    public InvGameItem selectedItem = new InvGameItem();
    public int selectedType;

    /// <summary>
    /// Stays -1 until Replace records the slot of the gem being converted.
    /// </summary>
    public int NeedSlot = -1;


    //window Convert temporary
    public InvGameItem tempConvertGem = new InvGameItem();

    public OnChangeEquipGems onChangeEqGems;
    public OnUnEquipItem onUnEquipItem;
    public OnEquipItem onEquipItem;

    public OnConvertSuccess onConvertSuccess;

    public onUnEquipMergeSlot OnUnEquipMergeSlot;

    public VoidDeleage onCombine;

    private readonly int[,] stoneID =
    {
        {401001, 401002, 401003, 401004, 401005, 401006, 401007, 401008, 401009},
        {402001, 402002, 402003, 402004, 402005, 402006, 402007, 402008, 402009},
        {403001, 403002, 403003, 403004, 403005, 403006, 403007, 403008, 403009},
        {404001, 404002, 404003, 404004, 404005, 404006, 404007, 404008, 404009},
        {405001, 405002, 405003, 405004, 405005, 405006, 405007, 405008, 405009},
        {406001, 406002, 406003, 406004, 406005, 406006, 406007, 406008, 406009},
        {407001, 407002, 407003, 407004, 407005, 407006, 407007, 407008, 407009},
        {408001, 408002, 408003, 408004, 408005, 408006, 408007, 408008, 408009},
        {409001, 409002, 409003, 409004, 409005, 409006, 409007, 409008, 409009},
        {410001, 410002, 410003, 410004, 410005, 410006, 410007, 410008, 410009},
        {411001, 411002, 411003, 411004, 411005, 411006, 411007, 411008, 411009},
        {412001, 412002, 412003, 412004, 412005, 412006, 412007, 412008, 412009},
    };

    /// <summary>
    /// Init runs first, so UpdateAttrData is already subscribed before game events can arrive;
    /// Hero.MyHero and Game.Instance must both exist when the manager is first accessed.
    /// </summary>
    public SocketGemManager()
    {
        Init();
        Game.Instance.onGameEvent += OnGameEventHander;
    }

    public static SocketGemManager MySocketGemManager
    {
        get
        {
            // Creating on every get means callers never receive null.
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new SocketGemManager();
        }
    }

    private void Init()
    {
        onChangeEqGems += Hero.MyHero.UpdateAttrData;
    }

    public bool IsCanDrop(ref InvGameItem equip, int nSlot)
    {
        // nSlot must be within the bounds of equip.mSocket; true means that socket holds no gem.
        if (equip.mSocket[nSlot] == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// true  在站位装备里没有物品
    /// </summary>
    public bool IsCanDrop(ref InvGameItem equip)
    {
        // Scans every socket, including ones past m_CurSocketNum, and returns true at the first
        // empty one; it returns false only when all sockets are filled.
        foreach (InvGameItem item in equip.mSocket)
        {
            if (item == null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 装备能否插入宝石
    /// </summary>
    public bool IsCanInsertGem(InvGameItem equip, InvGameItem gem)
    {
        // Only the first m_CurSocketNum sockets count as open; a filled socket with the same gem
        // m_Index rejects the gem at once, even if an empty socket exists.
        var emptySlotNum = 0;
        for (var i = 0; i < equip.m_CurSocketNum; ++i)
        {
            if (equip.mSocket[i] != null)
            {
                if (equip.mSocket[i].mGemAttr.m_Index == gem.mGemAttr.m_Index)
                {
                    UIFontEffectManager.AddFontEffect("SameGemType");
                    return false;
                }
            }
            else
            {
                emptySlotNum += 1;
            }
        }

        // Example: 4 sockets with 2 open and both filled gives PlsOpenSocket; 4 open and all
        // filled gives NotEnoughSocket.
        if (emptySlotNum == 0)
        {
            if (equip.m_CurSocketNum < equip.mSocket.Length)
            {
                UIFontEffectManager.AddFontEffect("PlsOpenSocket");
                return false;
            }
            UIFontEffectManager.AddFontEffect("NotEnoughSocket");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Offline-style insert into a chosen slot: there is no network request, and the gem is placed
    /// only if that exact slot is empty, even when validation passed because of another empty
    /// socket.
    /// </summary>
    public bool InsertGem(ref InvGameItem equip, int nSlot, InvGameItem gem)
    {
        if (!IsCanInsertGem(equip, gem))
        {
            return false;
        }
        if (equip.mSocket[nSlot] == null)
        {
            // A new single item is built from the gem's uid, so one gem is moved from the backpack
            // stack rather than the whole stack object.
            var mgem = InvGameItem.createNewItem((int) gem.baseItem.uid, 1);
            mgem.m_ItemNum = 1;
            equip.mSocket[nSlot] = mgem;
            Hero.MyHero.HeroBackpack.RemoveStackItemByItem(gem, 1);
            onChangeEqGems();
            return true;
        }
        return false;
    }

    public bool InsertGem(ref InvGameItem equip, InvGameItem gem)
    {
        if (!IsCanInsertGem(equip, gem))
        {
            return false;
        }

        // The sound plays before the search, once validation has passed.
        Hero.PlaySound(208);

        // Because IsCanInsertGem passed only with an empty open socket, the first null found from
        // index 0 is at or before that socket, so it lies among the open sockets.
        for (var i = 0; i < equip.mSocket.Length; ++i)
        {
            if (equip.mSocket[i] == null)
            {
                if (Game.Instance.NetWorkOk())
                {
                    // Operation 10 with the equipment and gem UIDs; the socket and backpack are
                    // not touched here, and true is returned once the request is sent.
                    NetLogic.Instance.CostMoneyAndOther(10, equip.ItemUID, gem.ItemUID);
                    if (GlobalTools.Instance.onShaLou != null)
                    {
                        GlobalTools.Instance.onShaLou(true);
                    }
                }
                else
                {
                    var mgem = InvGameItem.createNewItem((int) gem.baseItem.uid, 1);
                    mgem.m_ItemNum = 1;
                    equip.mSocket[i] = mgem;
                    Hero.MyHero.HeroBackpack.RemoveStackItemByItem(gem, 1);
                    onChangeEqGems();
                }
                return true;
            }
        }
        return false;
    }

    public InvGameItem PullOutGem(ref InvGameItem equip, int nSlot)
    {
        // The old gem is read before any change so it can be returned on the direct path.
        var VarGem = equip.mSocket[nSlot];
        // Online with a gem present, operation 11 is sent with the slot index and null is
        // returned, leaving the socket as it is; otherwise, including an empty slot, the slot is
        // cleared, the change event fires and the previous content is returned.
        if (equip.mSocket[nSlot] != null && Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(11, equip.ItemUID, nSlot);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }

            return null;
        }
        equip.mSocket[nSlot] = null;
        onChangeEqGems();
        return VarGem;
    }

    public InvGameItem GemAfterCombine(InvGameItem gem)
    {
        // Returns a fresh item of the AfterCombine id; a null gem or a uid missing from the stone
        // table yields null.
        if (gem != null && InlaidStones.dic.ContainsKey(gem.baseItem.uid))
        {
            return InvGameItem.createNewItem(InlaidStones.dic[gem.baseItem.uid].AfterCombine);
        }
        return null;
    }

    public int GetCombineCost(InvGameItem gem, int nNum)
    {
        // Unlike GetCombineNeedNum there is no ContainsKey check, so the gem's uid must be in the
        // table. Cost is NeedGold times nNum, for example 500 gold and 3 combines gives 1500; a
        // stone with no combine result costs 0.
        if (InlaidStones.dic[gem.baseItem.uid].AfterCombine != 0)
        {
            return InlaidStones.dic[gem.baseItem.uid].NeedGold*nNum;
        }
        return 0;
    }

    public int GetCombineNeedNum(InvGameItem gem)
    {
        // Returns 0 both for unknown stones and for stones whose AfterCombine is 0, so 0 means the
        // gem cannot be combined.
        if (!InlaidStones.dic.ContainsKey(gem.baseItem.uid))
        {
            return 0;
        }
        if (InlaidStones.dic[gem.baseItem.uid].AfterCombine != 0)
        {
            return InlaidStones.dic[gem.baseItem.uid].CombineNum;
        }
        return 0;
    }

    public void CombineGems(ref InvGameItem gem, int nNum)
    {
        // Requires a free backpack slot for the gem's type and enough gold for nNum combines
        // before anything is sent.
        if (Hero.MyHero.EmptySlot((int) gem.baseItem.type) == 0)
        {
            UIFontEffectManager.AddFontEffect("backpackFull");
            return;
        }
        var cost = GetCombineCost(gem, nNum);
        if (Hero.MyHero.Gold < cost)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney");
            return;
        }

        // Type IT_INLAIDSTONE2 uses operation 37 and other gems use 12, both with the gem UID and
        // count; when the network is not OK, nothing further happens after the checks.
        if (Game.Instance.NetWorkOk())
        {
            if (gem.baseItem.type == ItemTypes.IT_INLAIDSTONE2)
            {
                NetLogic.Instance.CostMoneyAndOther(37, gem.ItemUID, nNum);
            }
            else
            {
                NetLogic.Instance.CostMoneyAndOther(12, gem.ItemUID, nNum);
            }
            return;
        }
    }

    /// <summary>
    ///     事件监听
    /// </summary>
    /// <param Args="args"></param>
    private void OnGameEventHander(GameEventArgs args)
    {
        // Null event arguments are ignored.
        if (args == null)
        {
            return;
        }

        var gameEvent = args.Type;
        switch (gameEvent)
        {
            // Only the combine event is handled; onCombine has no default subscriber, so it is
            // checked for null.
            case GameETypes.SocketGem_OnCombine: //! 接受 合成物品
                if (onCombine != null)
                {
                    onCombine();
                }
                break;
        }
    }

    /// <summary>
    /// 寻找宝石数据
    /// </summary>
    /// <returns></returns>
    public List<InvGameItem> FindGemItemById()
    {
        var gemlist = new List<InvGameItem>();
        // Gives null rather than an empty list when the backpack is null or empty, so callers must
        // test for null as GetGemPackItemByUID does.
        if (Hero.MyHero.myRoleData.BackpackItems == null || Hero.MyHero.myRoleData.BackpackItems.Count == 0)
        {
            return null;
        }

        foreach (InvGameItem item in Hero.MyHero.myRoleData.BackpackItems)
        {
            // Only IT_INLAIDSTONE items are collected, so IT_INLAIDSTONE2 gems are not included.
            if (item.baseItem.type == ItemTypes.IT_INLAIDSTONE)
            {
                gemlist.Add(item);
            }
        }
        return gemlist;
    }

    public InvGameItem GetGemPackItemByUID(int uID)
    {
        // Linear search over the backpack gems by ItemUID; returns null when none match.
        var gemlist = FindGemItemById();
        if (gemlist == null)
        {
            return null;
        }
        foreach (InvGameItem item in gemlist)
        {
            if (item == null)
            {
                continue;
            }
            if (item.ItemUID == uID)
            {
                return item;
            }
        }
        return null;
    }

    public HeroBasePack m_HeroGemPack
    {
        get
        {
            // The pack is stored on the hero, so it is built once per hero with the IT_INLAIDSTONE
            // type, the values 4 and 5, and m_GemItems as its item list, and its UID lookup is
            // hooked at that time.
            if (Hero.MyHero.HeroGemPack == null)
            {
                Hero.MyHero.HeroGemPack = new HeroBasePack(ItemTypes.IT_INLAIDSTONE, 4, 5, m_GemItems);
                Hero.MyHero.HeroGemPack.mGetItemByUID += GetGemPackItemByUID;
            }
            return Hero.MyHero.HeroGemPack;
        }
    }

    /// <summary>
    /// 储存宝石 数据
    /// </summary>
    public List<InvGameItem> m_GemItems = new List<InvGameItem>();

    public void Replace(InvGameItem item, int slot)
    {
        // The source gem's uid must be in InlaidStones.dic, since its Quality and AttrType are
        // read without a check.
        needConvertGem = item;
        NeedSlot = slot;
        int quality = InlaidStones.dic[item.baseItem.uid].Quality;
        int attr = InlaidStones.dic[item.baseItem.uid].AttrType;
        // Every stone of the same Quality is placed at its AttrType index. Example: a source of
        // quality 3 and attribute 2 fills each quality-3 slot, and index 2 is marked isSameAttr;
        // if two entries share a quality and attribute, the one iterated later overwrites the
        // earlier one.
        foreach (var kvp in InlaidStones.dic)
        {
            if (kvp.Value.Quality == quality)
            {
                if (kvp.Value.AttrType != attr)
                {
                    gemConvertItems[kvp.Value.AttrType] = (InvGameItem.createNewItem(kvp.Value.StoneID));
                    gemConvertItems[kvp.Value.AttrType].isSameAttr = false;
                }
                else
                {
                    gemConvertItems[kvp.Value.AttrType] = InvGameItem.createNewItem(kvp.Value.StoneID);
                    gemConvertItems[kvp.Value.AttrType].isSameAttr = true;
                }
            }
        }
        // Requires GemConversionFrame.MyGemConversionFrame to exist; add and subtract become
        // clickable while convert is disabled, and Gray is called with true only for the convert
        // sprite.
        GemConversionFrame.MyGemConversionFrame.btn_Add.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        GemConversionFrame.MyGemConversionFrame.btn_sub.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        GemConversionFrame.MyGemConversionFrame.btn_convert.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        GemConversionFrame.Gray(GemConversionFrame.MyGemConversionFrame.sp_btnadd, false);
        GemConversionFrame.Gray(GemConversionFrame.MyGemConversionFrame.sp_btnsub, false);
        GemConversionFrame.Gray(GemConversionFrame.MyGemConversionFrame.sp_btnconvert, true);
    }
}

/// <summary>
/// m_SoulAttr is left null by the constructor, so every member except ItemColor needs it assigned
/// before use.
/// </summary>
[Serializable]
public class SoulStone
{
    public int m_nLevel;
    public int m_nExp;
    public SoulStoneAttr m_SoulAttr;

    public SoulStone()
    {
        m_nLevel = 0;
        m_nExp = 0;
    }

    public string szdColor
    {
        get
        {
            // Returns a hex colour string without a leading mark, with the same colours ItemColor
            // uses; qualities outside 0 to 4 give ffffff.
            switch (m_SoulAttr.Quality)
            {
                case 2: //蓝色
                    return "027b99";
                case 3: //紫色
                    return "890b88";
                case 4: //桔色
                    return "fe9b00";
                case 1: //绿色
                    return "00ff00";
                case 0: //红色
                    return "ff0000";
                default:
                    return "ffffff";
            }
        }
    }

    public Color ItemColor
    {
        get
        {
            // White is kept when m_SoulAttr is null or the quality is outside 0 to 4; the known
            // qualities use the szdColor values with ff alpha appended.
            Color color = Color.white;
            if (m_SoulAttr != null)
            {
                switch (m_SoulAttr.Quality)
                {
                    case 2:
                        color = NGUIMath.HexToColor(0x027B99ff);
                        break;
                    case 3:
                        color = NGUIMath.HexToColor(0x890B88ff);
                        break;
                    case 4:
                        color = NGUIMath.HexToColor(0xfe9b00ff);
                        break;
                    case 1:
                        color = NGUIMath.HexToColor(0x00ff00ff);
                        break;
                    case 0:
                        color = NGUIMath.HexToColor(0xff0000ff);
                        break;
                }
            }
            return color;
        }
    }

    public int MaxExp
    {
        // Same value LvUpExp gives from level 11 upward.
        get { return m_SoulAttr.Exp12; }
    }

    public ObscuredInt m_AddNum
    {
        get
        {
            // Level 1 reads BaseNum and levels 2 to 12 read Num02 to Num12; any other level,
            // including the constructor's 0, gives -1 without touching m_SoulAttr.
            var f = 0.0f;

            switch (m_nLevel)
            {
                case 1:
                    f = m_SoulAttr.BaseNum;
                    break;
                case 2:
                    f = m_SoulAttr.Num02;
                    break;
                case 3:
                    f = m_SoulAttr.Num03;
                    break;
                case 4:
                    f = m_SoulAttr.Num04;
                    break;
                case 5:
                    f = m_SoulAttr.Num05;
                    break;
                case 6:
                    f = m_SoulAttr.Num06;
                    break;
                case 7:
                    f = m_SoulAttr.Num07;
                    break;
                case 8:
                    f = m_SoulAttr.Num08;
                    break;
                case 9:
                    f = m_SoulAttr.Num09;
                    break;
                case 10:
                    f = m_SoulAttr.Num10;
                    break;
                case 11:
                    f = m_SoulAttr.Num11;
                    break;
                case 12:
                    f = m_SoulAttr.Num12;
                    break;
                default:
                    f = -1;
                    break;
            }
            // The float is truncated toward zero before wrapping, for example 12.7 becomes 12.
            var var = (ObscuredInt) (int) f;
            return var;
        }
    }

    public int LvUpExp
    {
        get
        {
            // At level n the experience for the next level, Exp(n+1), is returned, for example
            // level 3 gives Exp04; level 11 and every other level, including 0, give Exp12.
            switch (m_nLevel)
            {
                case 1:
                    return m_SoulAttr.Exp02;
                case 2:
                    return m_SoulAttr.Exp03;
                case 3:
                    return m_SoulAttr.Exp04;
                case 4:
                    return m_SoulAttr.Exp05;
                case 5:
                    return m_SoulAttr.Exp06;
                case 6:
                    return m_SoulAttr.Exp07;
                case 7:
                    return m_SoulAttr.Exp08;
                case 8:
                    return m_SoulAttr.Exp09;
                case 9:
                    return m_SoulAttr.Exp10;
                case 10:
                    return m_SoulAttr.Exp11;
                case 11:
                    return m_SoulAttr.Exp12;
                default:
                    return m_SoulAttr.Exp12;
            }
        }
    }

    public int GetNextAddNum()
    {
        // Reads the value for the next level, so level 0 gives BaseNum; at level 12 or above it
        // returns 0 rather than the -1 that m_AddNum uses, and values are truncated to int.
        switch (m_nLevel + 1)
        {
            case 1:
                return (int) m_SoulAttr.BaseNum;
            case 2:
                return (int) m_SoulAttr.Num02;
            case 3:
                return (int) m_SoulAttr.Num03;
            case 4:
                return (int) m_SoulAttr.Num04;
            case 5:
                return (int) m_SoulAttr.Num05;
            case 6:
                return (int) m_SoulAttr.Num06;
            case 7:
                return (int) m_SoulAttr.Num07;
            case 8:
                return (int) m_SoulAttr.Num08;
            case 9:
                return (int) m_SoulAttr.Num09;
            case 10:
                return (int) m_SoulAttr.Num10;
            case 11:
                return (int) m_SoulAttr.Num11;
            case 12:
                return (int) m_SoulAttr.Num12;

            default:
                return 0;
        }
    }
}
