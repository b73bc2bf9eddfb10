using UnityEngine;
using System.Collections.Generic;

#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public class SinglePetInfo
{
    public int                 PetId;
    public int Quality
    {
        get
        {
            // Returns 0 for ids missing from PetConfig.
            if (PetConfig.dic.ContainsKey(PetId))
                return PetConfig.dic[PetId].nQuality;
            return 0;
        }
    }
    public Dictionary<int, int> m_ConditionValue   = new Dictionary<int, int>();        // 满足条件
    public bool m_bIsCanCombine     = false;    // 是否可合成
    public int  m_nCurrentPiece     = 0;        // 拥有碎片数
    public int  m_nNeedPiece        = 0;        // 合成所需碎片
    public int  m_PetName           = 0;        // 宠物名称

}
#endif

public class PetManager
{
    static PetManager mInstance;

    public static PetManager MyPetManager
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
            mInstance = new PetManager();
        }
    }

    /// <summary>
    /// 创建新宠物（配置表中不存在则返回 null）
    /// </summary>
    public static SinglePet CreateNewPet(int Petid, int level = 1)
    {
        if (PetConfig.dic.ContainsKey(Petid))
        {
            // Sets fields on the m_Info object that SinglePet creates, rather than replacing it.
            // Returns null for ids not in PetConfig.
            return new SinglePet() { m_Info = { m_nPetID = Petid, m_nLevel = level } };
        }
        return null;
    }

    //宠物战斗血条

    public Health petHealth;

    //宠物是否出场
    public bool petApear;

    public short m_PetNetUID;

    #region UI 回调函数

    public delegate void voidDelgate();
    public delegate void boolDelgate(bool dead);
    public delegate void intDelgate(int id);

    public voidDelgate onOpenPetUI;                     // 打开宠物界面
    public voidDelgate onRefreshPetQualifications;      // 刷新资质信息
    public voidDelgate onCoverPetQualifications;        // 覆盖新资质信息
    public voidDelgate onRefreshPetClass;               // 刷新宠物阶级信息
    public voidDelgate onRefreshPetProx;                // 刷新亲和度
    public voidDelgate onPetProxCri;                    // 亲和度暴击
    public voidDelgate onRefreshPetOutOrInside;         // 刷新宠物出战或者回携带状态
    public voidDelgate onRefreshPetName;                // 刷新宠物的名称
    public voidDelgate onRefreshPetList;                // 刷新宠物列表
    public voidDelgate onOtherPetInfo;                  // 查看他人宠物信息
    public voidDelgate onOtherPetInfoWithoutRole;      // 查看宠物信息(没有角色)
    public voidDelgate onOpenPetGuardUI;		        // 打开宠物守护界面

    public voidDelgate onRefreshPetGuardUI;            //刷新守护宠物界面

    public intDelgate onRefreshPetAttr;                 // 刷新宠物属性（参数为宠物资质天赋）

    public boolDelgate onPetBack;                       // 宠物回复响应  

    #endregion

    

    #region 使用界面

    public SinglePet EquippedPet;

    /// <summary>
    /// 请求服务器打开宠物界面
    /// </summary>
    public void ApplyOpenPetUI()
    {
        // The hourglass is shown whether or not the request was sent.
        if (Game.Instance.NetWorkOk())
        {
            Game.Instance.GetPetInfo();
        }
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(true);
    }

    public InvGameItem GetPetSkillItemByUID(int uID)
    {
        foreach (var item in Hero.MyHero.myRoleData.m_PetSkillItems)
        {
            if (item == null)
                continue;
            if (item.ItemUID == uID)
                return item;
        }
        return null;
    }

    

    InvGameItem m_ProximityItem;                                // 亲和度物品
    InvGameItem m_QualificationItem;                            // 潜能物品
    public InvGameItem ProximityItem
    {
        get
        {
            if (m_ProximityItem == null)
            {
                // Coefficient index 0 is the affinity item and index 1 the qualification item. The
                // item objects are cached, but pack counts are re-read on every access.
                var id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_ProxNQua, 0);
                m_ProximityItem = InvGameItem.createNewItem(id);
            }
            return m_ProximityItem;
        }
    }

    public int ProximityItemNumInPack
    {
        get
        {
            var id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_ProxNQua, 0);
            return Hero.MyHero.HeroBackpack.CountItemNum(id);
        }
    }

    public InvGameItem QualificationItem
    {
        get
        {
            if (m_QualificationItem == null)
            {
                var id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_ProxNQua , 1);
                m_QualificationItem = InvGameItem.createNewItem(id);
            }
            return m_QualificationItem;
        }
    }

    public int QualificationItemNumInPack
    {
        get
        {
            var id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_ProxNQua, 1);
            return Hero.MyHero.HeroBackpack.CountItemNum(id);
        }
    }

    public int FeedingItemNumInPack
    {
        get
        {
            var id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_MakeClassUseItem, 1);
            return Hero.MyHero.HeroBackpack.CountItemNum(id);
        }
    }

    public int m_nLeftIndex
    {
        get { return LeftIndex; }
        set 
        { 
            LeftIndex = value;
            // -1 clears the side. Any other value must be a valid index into m_Pets, and it stores
            // that slot's current pet reference.
            if (value != -1)
                m_LeftPet = Hero.MyHero.myRoleData.m_Pets[value];
            else
                m_LeftPet = null;
        }
    }

    public int m_nRightIndex
    {
        get { return RightIndex; }
        set 
        { 
            RightIndex = value;
            if (value != -1)
                m_RightPet = Hero.MyHero.myRoleData.m_Pets[value];
            else
                m_RightPet = null;
        }
    }

    int LeftIndex = -1;
    int RightIndex = -1;

    #endregion

 

    #region 传承界面

    public voidDelgate onFinishInherit;                 // 完成一次传承

    public SinglePet m_LeftPet;                         // 传承界面——左边物品（存档：主要宠物----替换为子宠物）
    public SinglePet m_RightPet;                        // 传承界面——右边物品（存档：被传承宠物----保持不变）

    /// <summary>
    /// 是否可以传承
    /// </summary>
    public bool m_bIsCanInherit
    {
        get
        {
            // 左右都不为空
            if (m_LeftPet == null || m_RightPet == null)
                return false;

            // 右边等级小于左边等级
            if (m_LeftPet.m_Info.m_nLevel <= m_RightPet.m_Info.m_nLevel)
                return false;

            return true;
        }
    }

    public bool IsCanInherit(bool perfect = false)
    {
        if (m_LeftPet == null || m_RightPet == null)
        {
            //宠物传承信息：左右边不能都为空
            UIFontEffectManager.AddFontEffect("PetInheritNull");
            return false;
        }

        // Slot 0 of m_Pets holds the main pet. It is compared by reference, not by UID.
        if (m_LeftPet == Hero.MyHero.myRoleData.m_Pets[0])
        {
            //宠物传承信息：主宠物不能参与传承
            UIFontEffectManager.AddFontEffect("PetInheritMain");
            return false;
        }

        // Any pet bound to a guard type is refused. This reuses the main pet tip text.
        if (m_LeftPet.m_EquipType != PetEquipType.PetEQ_Null)
        {
            //宠物传承信息：守护宠物不能参与传承
            UIFontEffectManager.AddFontEffect("PetInheritMain");
            return false;
        }
        

        // 右边等级小于左边等级
        if (m_LeftPet.m_Info.m_nLevel <= m_RightPet.m_Info.m_nLevel)
        {
            //宠物传承信息：左边的等级必须大于右边
            UIFontEffectManager.AddFontEffect("PetInheritLevel");
            return false;
        }

        // The left pet's quality may equal the right pet's but not exceed it.
        if (m_LeftPet.m_Info.m_nQuality > m_RightPet.m_Info.m_nQuality)
        {
            //宠物传承信息：左边的品质不能高于右边
            UIFontEffectManager.AddFontEffect("PetInheritQuality");
            return false;
        }

        // 完美传承 钻石不够
        if(perfect && Hero.MyHero.Gem < PetInheritCost(perfect))
        {
            // 没有钻石
            ExchangeManager.MyExchangeManager.OnGemLack();
            return false;
        }

        return true;
    }

    /// <summary>
    /// 完美传承/普通传承所需钻石
    /// </summary>
    public int PetInheritCost(bool isPerfect)
    {
        // GameDefine_Pet_InheritPet coefficients: index 0 is the normal cost, 1 the normal chance,
        // 2 the perfect cost, and 3 the perfect chance.
        if (isPerfect)
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_InheritPet, 2);
        return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_InheritPet, 0);
    }

    /// <summary>
    /// 成功几率
    /// </summary>
    public int PetInheritChance(bool isPerfect)
    {
        if (isPerfect)
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_InheritPet, 3);
        return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_InheritPet, 1);
    }

    /// <summary>
    /// 宠物栏空位数量
    /// </summary>
    public int PetSlotEmptyNum()
    {
        var num = 0;
        for (int i = 0; i < Hero.MyHero.myRoleData.m_Pets.Length; i++)
        {
            if (Hero.MyHero.myRoleData.m_Pets[i] == null)
                num++;
        }
        return num;
    }

    /// <summary>
    /// 宠物栏增加宠物
    /// </summary>
    public void AddPet(SinglePet pet)
    {
        for (int i = 0; i < Hero.MyHero.myRoleData.m_Pets.Length; i++)
        {
            if (Hero.MyHero.myRoleData.m_Pets[i] == null)
            {
                Hero.MyHero.myRoleData.m_Pets[i] = pet;
                break;
            }
        }
    }

    /// <summary>
    /// 往传承界面放置物品
    /// </summary>
    public void PutPetIn(int index)
    {
        // The first pick goes to the left side. Later picks go to the right, except when the index
        // equals the left one.
        if (m_LeftPet == null)
        {
            m_nLeftIndex = index;
        }
        else
        {
            if (index != LeftIndex)
                m_nRightIndex = index;
        }
    }

    public void PutPetIn(SinglePet pet, bool left = true)
    {
        if (left)
        {
            m_LeftPet = pet;

            // The same pet may not sit on both sides. The new pick is undone and a tip is shown.
            if (pet != null && m_RightPet != null && pet == m_RightPet)
            {
                m_LeftPet = null;
                UIFontEffectManager.AddFontEffect("SamePetTip");
            }
        }
        else
        {
            m_RightPet = pet;

            if(pet != null && m_LeftPet != null && pet == m_LeftPet)
            {
                m_RightPet = null;
                UIFontEffectManager.AddFontEffect("SamePetTip");
            }
        }
    }

    /// <summary>
    /// 请求服务器传承  [perfect 0普通------1完美]
    /// </summary>
    public void ApplyInherit(byte perfect)
    {
        if (IsCanInherit(perfect == 1))
        {
            //弹出对话框，确认传承
            var param = new object[]{perfect,m_LeftPet.m_nPetUID,m_RightPet.m_nPetUID};
            MessageBox.Show("tip", "PetInheritTip", null, param, OnInheritOK);
        }
    }

    public void OnInheritOK(object[] p)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_inherite((byte)p[0],(int)p[1],(int)p[2]);
        }

        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(true);
    }

    #endregion

    #region 祭献界面

    public SinglePet        m_PetBeAscrificed;          // 被祭献宠物
    public voidDelgate      onRefreshPetSacrificeUI;    // 刷新被祭献宠物

    /// <summary>
    /// 请求服务器祭献
    /// </summary>
    /// <param name="petuids">祭品数组</param>
    public void ApplySacrifice(int[] petuids)
    {
        // Order matters to OnSacrificeOK: target UID first, then the offering UID array.
        var param = new object[] { m_PetBeAscrificed.m_nPetUID, petuids };
        MessageBox.Show("tip", "PetSacrificeTip", null, param, OnSacrificeOK);
    }

    public void OnSacrificeOK(object[] p)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_Sacrifice((int)p[0],(int[])p[1]);
        }
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(true);
    }

    #endregion

    #region 技能相关

    public InvGameItem                  petSkillSlot;                    // 宠物技能槽物品
    public HeroBasePack m_HeroPetSkillPack
    {
        get
        {
            // Built on first use over the role data's own m_PetSkillItems list, so both views
            // share the same items. The UID lookup is hooked only once, at creation.
            if (Hero.MyHero.HeroPetSkillPack == null)
            {
                // 宠物技能书存储背包
                Hero.MyHero.HeroPetSkillPack = new HeroBasePack(
                    4,
                    4,
                    5,
                    Hero.MyHero.myRoleData.m_PetSkillItems
                    );
                Hero.MyHero.HeroPetSkillPack.mGetItemByUID += GetPetSkillItemByUID;
            }
            return Hero.MyHero.HeroPetSkillPack;
        }
    }
    public List<InvGameItem> m_PetSkillItems
    {
        get { return Hero.MyHero.myRoleData.m_PetSkillItems; }
        set{ Hero.MyHero.myRoleData.m_PetSkillItems = value; }
    }

    InvGameItem m_PetSkillSlotItem;

    /// <summary>
    /// 宠物技能槽物品
    /// </summary>
    public InvGameItem PetSkillSlotItem
    {
        get
        {
            if (m_PetSkillSlotItem == null)
            {
                int id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_SkillSlot, 0);
                m_PetSkillSlotItem = InvGameItem.createNewItem(id);
            }
            return m_PetSkillSlotItem;
        }

    }

    /// <summary>
    /// 宠物技能槽购买物品
    /// </summary>
    public int PetSkillSlotItemBuyId
    {
        get
        {
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_SkillSlot, 1);
        }
    }

    /// <summary>
    /// 宠物技能槽物品数量
    /// </summary>
    public int PetSkillSlotItemInPack
    {
        get
        {
            int id = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_SkillSlot, 0);
            return Hero.MyHero.HeroBackpack.CountItemNum(id);
        }
    }

    /// <summary>
    /// 开启宠物技能槽所需物品数量
    /// </summary>
    public int PetSkillSlotNeedNum
    {
        get
        {
            // GameDefine_Pet_SkillSlot index 0 is the slot item id and index 1 is the buy id. The
            // cost for the next slot sits at opened+1, so with 2 slots open the cost comes from
            // index 3.
            return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_SkillSlot, Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot+1);
        }
    }

    string GetColorByItemNum()
    {
        var itemnum = MyPetManager.PetSkillSlotItemInPack;
        var needitemnum = MyPetManager.PetSkillSlotNeedNum;
        // The tag is red when the pack holds fewer items than needed, otherwise green. The closing
        // "[-]" is appended after the needed count in the message.
        return itemnum - needitemnum < 0 ? "[ff0000]" : "[00ff00]";
    }

    public void ApplyOpenPetSkillSlot()
    {
        // 开启提示
        var itemnum = MyPetManager.PetSkillSlotItemInPack;
        var needitemnum = MyPetManager.PetSkillSlotNeedNum;
        MessageBox.Show(
            "tip",
            "OpenPetSkillHoleDes",
            new string[] { Localization.instance.Get(MyPetManager.PetSkillSlotItem.name), GetColorByItemNum() + " " + MyPetManager.PetSkillSlotItemInPack.ToString(), MyPetManager.PetSkillSlotNeedNum.ToString() + "[-]" },
            null,
            OnOpenPetSkillSlotOk,
            null,
            true
            );
    }

    void OnOpenPetSkillSlotOk(object[] args)
    {
        // Counts are re-read at confirm time, since the pack may have changed while the box was
        // open.
        if (MyPetManager.PetSkillSlotItemInPack < MyPetManager.PetSkillSlotNeedNum)
        {
            // 没钱买
            BuyItemFrame.BuyItemID = MyPetManager.PetSkillSlotItemBuyId;
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_openskillslot();
        }
        
        if (GlobalTools.Instance.onShaLou != null)
            GlobalTools.Instance.onShaLou(true);
    }

    /// <summary>
    /// 请求服务器宠物技能栏打开情况
    /// </summary>
    public void ApplyPetSkillItems()
    {
        // Here the hourglass is shown only when the request is actually sent.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_GetPetSkillItem();
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
        
    }

    /// <summary>
    /// 宠物技能栏当前可放置位置（-1 表示无可放）
    /// </summary>
    public int HeroEmptyPetSkillSlot
    {
        get
        {
            for (int i = 0; i < Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot; i++)
            {
                if (Hero.MyHero.myRoleData.m_PetSkill[i] == null)
                {
                    return i;
                }
            }

            return -1;
        }
    }

    /// <summary>
    /// 服务器宠物技能栏可放置栏（-1 表示技能栏已满）
    /// </summary>
    public int CanEquip(InvGameItem item)
    {
        // Scans one slot past the opened count. It returns the first slot holding a book with the
        // same eqpartID, so the new book replaces it, or else the first empty slot. It returns -1
        // only when every scanned slot holds a book of a different part.
        for (int i = 0; i < Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot + 1; i++)
        {
            if (Hero.MyHero.myRoleData.m_PetSkill[i] != null)
            {
                if (Hero.MyHero.myRoleData.m_PetSkill[i].baseItem.eqpartID == item.baseItem.eqpartID)
                    return i;
            }
            else
                return i;
        }
        return -1;
    }

    public bool IsCanEquipSkill(InvGameItem item)
    {
        // Only opened slots are checked. The result is false when a book of the same eqpartID is
        // already equipped, and true when no opened slot holds a matching book, including when
        // none are open.
        for (int i = 0; i < Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot; i++)
        {
            if (Hero.MyHero.myRoleData.m_PetSkill[i] == null)
                continue;
            if (Hero.MyHero.myRoleData.m_PetSkill[i].baseItem.eqpartID == item.baseItem.eqpartID)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 请求服务器装备技能書
    /// </summary>
    public void EquipSkill(InvGameItem item)
    {
        int index = CanEquip(item);
        //判断技能书类型
        if ((int)item.baseItem.eqpartID > -1)
        {
            if (index > -1)
            {
                if (Game.Instance.NetWorkOk())
                {
                    NetLogic.Instance.PetOperate_skilloperate(1, item.ItemUID);
                }
            }
            else
            {
                //当前技能栏已满
                UIFontEffectManager.AddFontEffect("PetSkillSlotFull");
            }
        }        
        else
        {
            //无法装备的技能书
            UIFontEffectManager.AddFontEffect("CantEquipBook");
        }
    }

    /// <summary>
    /// 请求服务器卸载技能書
    /// </summary>
    public void UnequipSkill(int index)
    {
        // An index equal to m_nOpenedPetSkillSlot passes this check. Only larger indices are
        // dropped.
        if (index > Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot)
            return;
        if (Hero.MyHero.myRoleData.m_PetSkill[index] != null)
        {
            if (Game.Instance.NetWorkOk())
            {
                NetLogic.Instance.PetOperate_skilloperate(0, Hero.MyHero.myRoleData.m_PetSkill[index].ItemUID);
            }
        }
    }

    /// <summary>
    /// 处理装备技能回包
    /// </summary>
    public void HandleEqSkillReturn(int pos,int guid)
    {
        // A pos of -1 means unequip, and the book is found by its guid. Any other pos means the
        // book with that guid moves from the skill pack into slot pos.
        if (pos == -1)
        {
            // 卸载技能
            for (int i = 0; i < Hero.MyHero.myRoleData.m_PetSkill.Length; i++)
            {
                if (Hero.MyHero.myRoleData.m_PetSkill[i] == null)
                    continue;
                if (Hero.MyHero.myRoleData.m_PetSkill[i].ItemUID == guid)
                {
                    if (Hero.MyHero.HeroPetSkillPack != null)
                    {
                        // The book goes back into the pack only when the pack already exists. It
                        // is still cleared from the slot either way.
                        Hero.MyHero.HeroPetSkillPack.AddItem(Hero.MyHero.myRoleData.m_PetSkill[i]);
                    }
                    // Books whose skill config nType is 3 feed the hero's attributes through
                    // onAttrCallback. Unequip removes exactly the handler that equip added, so the
                    // two must stay paired.
                    if ((int)Hero.MyHero.myRoleData.m_PetSkill[i].mPetSkill.m_SkillConfig.nType == 3)
                        Hero.MyHero.AttrData.onAttrCallback -= Hero.MyHero.myRoleData.m_PetSkill[i].GetAttrData;

                    UIFontEffectManager.AddFontEffect("UnEquipTip", new string[] { "[" + Hero.MyHero.myRoleData.m_PetSkill[i].ItemColorHex + "]" + Localization.instance.Get(Hero.MyHero.myRoleData.m_PetSkill[i].name) + "[-]" });
                    Hero.MyHero.myRoleData.m_PetSkill[i] = null;
                    break;
                }
            }
        }
        else
        {
            //已装备背包中的技能
            InvGameItem petskillbook = Hero.MyHero.HeroPetSkillPack.GetPackItemByGuid(guid);

            // The slot is filled before the book is deleted from the pack, so the same instance
            // ends up owned by the slot.
            Hero.MyHero.myRoleData.m_PetSkill[pos] = petskillbook;
            if ((int)Hero.MyHero.myRoleData.m_PetSkill[pos].mPetSkill.m_SkillConfig.nType == 3)
                Hero.MyHero.AttrData.onAttrCallback += Hero.MyHero.myRoleData.m_PetSkill[pos].GetAttrData;
            Hero.MyHero.HeroPetSkillPack.DeleteItemByUID(guid);

            UIFontEffectManager.AddFontEffect("EquipTip", new string[] { "[" + Hero.MyHero.myRoleData.m_PetSkill[pos].ItemColorHex + "]" + Localization.instance.Get(Hero.MyHero.myRoleData.m_PetSkill[pos].name) + "[-]" });
        }

        // The main frame attributes refresh after both equip and unequip, since type 3 books
        // change them.
        Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr, null);

        if (onRefreshPetSkill != null)
            onRefreshPetSkill();
    }

    /// <summary>
    /// 宠物技能切换回调函数
    /// </summary>
    public voidDelgate onRefreshPetSkill;

    // 宠物技能攻击力
    public int m_nPetSkillPower;

    public void ApplyUpSkill(int skilluid, int[] uids)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_upskill(skilluid, uids);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
        
    }

    /// <summary>
    /// 计算技能书可获得的经验
    /// </summary>
    public int CanGetExp(List<InvGameItem> books)
    {
        // A null list gives 0. Books without mPetSkill add nothing.
        int exp = 0;
        if (books != null)
        {
            foreach (var book in books)
            {
                if (book.mPetSkill != null)
                    exp += book.mPetSkill.m_nCanGetExp;
            }
        }
        return exp;
    }

    #endregion

    #region 宠物碎片界面

    public int  m_PetAllPiece;                              // 宠物碎片总量
    public SAFEINT m_PetPiece = new SAFEINT();                              // 宠物碎片

    public voidDelgate onOpenPetPieceUI;                    // 打开宠物碎片界面
    public voidDelgate onRefreshPetPieceUI;                 // 刷新宠物碎片界面
    public Dictionary<int, SinglePetInfo> m_AllPetInfo = new Dictionary<int, SinglePetInfo>();     // 宠物图谱信息

    /// <summary>
    /// 请求服务器获取宠物碎片信息
    /// </summary>
    public void ApplyOpenPetPieceUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_GetPetPiece();            
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
        
    }

    /// <summary>
    /// 请求服务器合成宠物
    /// </summary>
    public void ApplyCombinePet(int id)
    {
        if (!PetConfig.dic.ContainsKey(id))
            return;
        if (m_AllPetInfo.ContainsKey(id))
        {
            // When pieces are short but m_bIsCanCombine is set, a different confirmation
            // ("PetCombineUsingSp") is shown. Both confirmations send the same request through
            // OnCombinePetOk.
            if (m_AllPetInfo[id].m_nCurrentPiece < m_AllPetInfo[id].m_nNeedPiece && m_AllPetInfo[id].m_bIsCanCombine)
            {
                var param = new object[] {id};
                //确认 是否合成
                MessageBox.Show("tip", "PetCombineUsingSp",
                    new string[] { "[" + InvGameItem.GetItemColorHex(PetConfig.dic[id].nQuality) + "]" + Localization.instance.Get(m_AllPetInfo[id].m_PetName) + "[-]" },
                    param, OnCombinePetOk, null, true);
                return;
            }
            else if (!m_AllPetInfo[id].m_bIsCanCombine)
            {
                UIFontEffectManager.AddFontEffect("PetCombineLack"); 
                return;
            }
        }
        else
            return;

        // Reached only when the pet has enough pieces.
        if (Game.Instance.NetWorkOk())
        {
            var param = new object[] { id };
            //确认 是否合成
            MessageBox.Show("tip", "PetCombine",
                new string[] { "[" + InvGameItem.GetItemColorHex(PetConfig.dic[id].nQuality) + "]" + Localization.instance.Get(m_AllPetInfo[id].m_PetName) + "[-]" },
                param, OnCombinePetOk, null, true);
        }
    }

    void OnCombinePetOk(object[] args)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_CombinePet((int)args[0]);            
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
        
    }

    /// <summary>
    /// 排序方式：品质 -> 宠物Id
    /// </summary>
    public static int Sort(SinglePetInfo a, SinglePetInfo b)
    {
        // Orders by ascending Quality, then by ascending PetId. Quality is 0 for ids missing from
        // PetConfig, so those sort first.
        if (a.Quality != b.Quality)
            return a.Quality < b.Quality ? -1 : 1;
        
        // Never returns 0. Ids come from dictionary keys and are distinct, so equal pairs only
        // arise when an entry is compared with itself.
        return a.PetId < b.PetId ? -1 : 1;
    }

    #endregion

    #region 宠物守护界面

    /// <summary>
    /// 请求服务器打开宠物守护界面
    /// </summary>
    public void OpenPetGuardUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_OpenPetGuardUI();
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
    }

    /// <summary>
    /// 请求服务器将防守类型绑定在宠物上
    /// </summary>
    public void EquipGuardPet(PetEquipType type, int petuid)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.PetOperate_EquipGuardPet(type, petuid);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
    }

    /// <summary>
    /// 请求服务器取消防守类型与某只宠物的绑定
    /// </summary>
    public void UnEquipGuardPet(int petuid)
    {
        if (Game.Instance.NetWorkOk())
        {
            // Unbinding sends the same request as binding, with PetEQ_Null as the type.
            NetLogic.Instance.PetOperate_EquipGuardPet(PetEquipType.PetEQ_Null, petuid);
            if (GlobalTools.Instance.onShaLou != null)
                GlobalTools.Instance.onShaLou(true);
        }
    }

    /// <summary>
    /// 判断守护圣域是否已经被激活
    /// </summary>
    public bool GuardSlotOpened(PetEquipType type)
    {
        // m_GuardPetSlot is indexed by the enum value minus one. Passing PetEQ_Null gives an index
        // one below the value of the first real type.
        return Hero.MyHero.myRoleData.m_GuardPetSlot[(int)type - 1];
    }

    /// <summary>
    /// 返回已经绑定了相应防守类型的宠物
    /// </summary>
    public SinglePet EquippedGuardPet(PetEquipType type)
    {
        foreach (var pet in Hero.MyHero.myRoleData.m_Pets)
        {
            // PetEQ_Null never matches, so asking for it always returns null instead of an
            // unassigned pet.
            if (pet != null && type == pet.m_EquipType && type != PetEquipType.PetEQ_Null)
                return pet;
        }
        return null;
    }

    #endregion

    #region 功能接口

    /// <summary>
    /// 可以使用的宠物列表
    /// </summary>
    public List<SinglePet> PetList
    {
        get
        {
            var pets = new List<SinglePet>();
            for (int i = 0; i < Hero.MyHero.myRoleData.m_Pets.Length; i++)
            {
                // Unlike the lists below, this one starts at slot 0 and so includes the main pet.
                if (Hero.MyHero.myRoleData.m_Pets[i] != null && Hero.MyHero.myRoleData.m_Pets[i].m_EquipType == PetEquipType.PetEQ_Null)
                {
                    pets.Add(Hero.MyHero.myRoleData.m_Pets[i]);
                }
            }
            return pets;
        }
    }

    /// <summary>
    /// 可以被祭的宠物列表（未上阵且不是被祭者）
    /// </summary>
    public List<SinglePet> PetCanSacrifice
    {
        get
        {
            List<SinglePet> pets = new List<SinglePet>();
            // Starts at 1, so slot 0 (the main pet, per the inherit rules) is never offered as an
            // offering.
            for (int i = 1; i < Hero.MyHero.myRoleData.m_Pets.Length; i++)
            {
                // Requires m_PetBeAscrificed to be set. It is dereferenced for every non-null,
                // unequipped pet.
                if (Hero.MyHero.myRoleData.m_Pets[i] != null && Hero.MyHero.myRoleData.m_Pets[i].m_EquipType== PetEquipType.PetEQ_Null && Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID != m_PetBeAscrificed.m_nPetUID)
                {
                    pets.Add(Hero.MyHero.myRoleData.m_Pets[i]);
                }
            }
               
            return pets;
        }
    }

    /// <summary>
    /// 可以装备的宠物列表（未上阵的）
    /// </summary>
    public List<SinglePet> PetCanEquip
    {
        get
        {
            List<SinglePet> pets = new List<SinglePet>();
            // Starts at 1 as well, so the pet in slot 0 is never offered for guard duty.
            for (int i = 1; i < Hero.MyHero.myRoleData.m_Pets.Length; i++)
            {
                if (Hero.MyHero.myRoleData.m_Pets[i] != null && Hero.MyHero.myRoleData.m_Pets[i].m_EquipType == PetEquipType.PetEQ_Null)
                {
                    pets.Add(Hero.MyHero.myRoleData.m_Pets[i]);
                }
            }

            return pets;
        }
    }

    public void Init()
    {
        CSVHelper.CsvHelper.onCSVLoaded += OnCSVLoadeded;
    }

    void OnCSVLoadeded(string name)
    {
        // onCSVLoaded fires for every table. Only names containing "PetConfig" rebuild the atlas.
        if (!name.Contains("PetConfig"))
            return;

        List<SinglePetInfo> list = new List<SinglePetInfo>();
        // 遍历整个宠物配置表
        foreach (var id in PetConfig.dic.Keys)
        {
            // Only pets with a positive nNeedPiece can be made from fragments, so only they appear
            // in the fragment atlas.
            if (PetConfig.dic[id].nNeedPiece > 0)
            {
                SinglePetInfo info = new SinglePetInfo();
                info.PetId = id;
                list.Add(info);
            }
        }

        // 排序
        if (list.Count > 1)
            list.Sort(Sort);

        // 存储主表
        foreach (var info in list)
        {
            // Indexer assignment overwrites entries, so a second PetConfig load replaces existing
            // info objects instead of throwing on duplicate keys. Existing entries for ids no
            // longer in the config are kept.
            m_AllPetInfo[info.PetId] = info;
        }
    }

	#endregion

}
