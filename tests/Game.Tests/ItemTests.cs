/*
 * Tests item handling against a six-row item table built in memory. The constructor resets the
 * engine, loads that table through the registered item-config callback and prepares a level-10
 * hero with an empty bag. Each test then creates items by table uid and adds them to the bag. The
 * tests check what an item takes from its row, the debug menu's create command, bag sorting,
 * equipping by drag and drop with its attack bonus, and selling with its refusals. The state they
 * share lives in static members such as Hero.MyHero and UIItemSlot.mDraggedItem, so every test
 * depends on the constructor's resets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The item jobs offline (GameMode not MODE_NET): an item of the item table into the bag, sorting
/// the bag, equipping, selling, and the sales the hero refuses.
/// </summary>
[Collection("Engine")]
public class ItemTests
{
    /// <summary>
    /// Header of the item table; Table() writes it as both the first and the third row, and its
    /// column order fixes the indices Table() fills.
    /// </summary>
    const string Columns = "uid,name,type,numberOfStack,quality,TypeString,iconName,eqpartID,dropPrefab,EQslot,limitrole,itemprice,limitlevel,needStr,needDex,needInt,needSta,atkValue,defValue,critical,dodge,HpValue,MpValue,ExtraAtkMin,ExtraAtkMax,ExtraHPMin,ExtraHPMax,AllRes,FireRes,ColdRes,LightRes,PoisonRes,itemLevel,SkillID,actionID,Consumable,Broadcast,Socket,LearnSkillID,EffectTime,ExistTime,CreateRule,Detail,description,SellType";

    /// <summary>
    /// One type per column of Columns, 45 in all; int[] cells such as atkValue hold colon-separated
    /// values, e.g. "50:60".
    /// </summary>
    const string Types = "int,string,int,int,int,string,string,int,int,int,int,int,int,int,int,int,int,int[],int[],int[],int[],int[],int[],int,int,int,int,int[],int[],int[],int[],int[],int,int,int,int,int,int,int,int,int,int,string,string,int";

    // uid, name, type, stack, quality, EQslot, limitrole, price, limitlevel, atkValue, defValue, Socket
    static readonly string[][] s_Items =
    {
        new[] { "101001", "item_sword", "1", "1", "3", "1", "7", "120", "5", "50:60", "", "1" },
        new[] { "102001", "item_helm", "1", "1", "2", "2", "7", "80", "1", "", "30", "0" },
        new[] { "120001", "item_ore", "12", "20", "1", "0", "0", "5", "1", "", "", "0" },
        new[] { "150001", "item_gift", "5", "1", "4", "0", "0", "300", "1", "", "", "0" },
        new[] { "190001", "item_quest", "0", "1", "0", "0", "0", "10", "1", "", "", "0" },
        new[] { "104001", "item_gem", "4", "10", "2", "0", "0", "40", "1", "", "", "0" },
    };

    /// <summary>
    /// Builds the CSV text that the itemconfig callback parses in the constructor.
    /// </summary>
    static string Table()
    {
        string text = Columns + "\n" + Types + "\n" + Columns + "\n";
        foreach (string[] v in s_Items)
        {
            // Spreads each short row over 45 cells: entries 0-4 go to uid..quality, 5-8 to
            // EQslot..limitlevel, 9-10 to atkValue and defValue, and 11 to Socket (cell 37).
            string[] cols = new string[45];
            cols[0] = v[0]; cols[1] = v[1]; cols[2] = v[2]; cols[3] = v[3]; cols[4] = v[4];
            cols[9] = v[5]; cols[10] = v[6]; cols[11] = v[7]; cols[12] = v[8];
            cols[17] = v[9]; cols[18] = v[10]; cols[37] = v[11];
            // Cells left null are written as empty by string.Join, so every row keeps 45 columns.
            text += string.Join(",", cols) + "\n";
        }
        return text;
    }

    /// <summary>
    /// xUnit makes a new instance for each fact, so this setup runs before every test.
    /// </summary>
    public ItemTests()
    {
        EngineHost.Reset();
        Game.Instance.m_GameMode = GameMode.MODE_SIGNLE;
        GameConfig.Instance.Start();
        // The item table as the boot hands it over from Config.data.
        ResourceLoadingManager.s_Buff.Last(cb => cb.name == "itemconfig").onConfigLoaded("itemconfig", Table());
        VIP.dic[0] = new VIP();

        Hero.HeroRecycle();
        Hero hero = Hero.MyHero;
        hero.myRoleData = new RoleDataRaw();
        hero.myRoleData.RoleType = 1;
        hero.myRoleData.Level = 10;
        // What the HUD and GameLogicController listen with in the game.
        Hero.onAttrDataChanged = delegate(Hero.E_ATTR_DATA type) { };
        hero.onSetAttrWithEffect = delegate(Hero.AttrEventArg arg) { };
        // Removal by uid goes to the bag, so a sale takes the item out of BackpackItems.
        hero.onDeleteItemByUID = hero.HeroBackpack.DeleteItemByUID;
        // The dragged item is static, so a drag left over from an earlier test would otherwise
        // reach OnDrop.
        UIItemSlot.mDraggedItem = null;
        UIItemSlot.mDraggedItemOldPosition = null;
    }

    /// <summary>
    /// Fails the test at once if the bag refuses the new item.
    /// </summary>
    static InvGameItem AddFromTable(int nID)
    {
        InvGameItem item = InvGameItem.createNewItem(nID);
        Assert.True(InvGameItem.AddItemToPack(item));
        return item;
    }

    [Fact]
    public void TableItemGoesToTheBagWithItsNameAndQuality()
    {
        InvGameItem item = AddFromTable(101001);

        Assert.Same(item, Hero.MyHero.HeroBackpack.GetItemByIndex(0));
        Assert.Equal("item_sword", item.name);
        Assert.Equal(3, item.ItemQuality);
        // Quality 3 from the sword's row gives this colour.
        Assert.Equal("890b88", item.ItemColorHex);
        // Socket 1 in the row gives one socket place.
        Assert.Single(item.mSocket);
        // A uid that is not in the table gives no item.
        Assert.Null(InvGameItem.createNewItem(999999));
    }

    [Fact]
    public void DebugMenuCreatesTheItemInTheBag()
    {
        GameObject go = new GameObject("DebugMenu");
        GameUIDebugMenu menu = go.AddComponent<GameUIDebugMenu>();
        menu.mItemUID = new GameObject("uid").AddComponent<UILabel>();
        menu.mResult = new GameObject("result").AddComponent<UILabel>();

        menu.mItemUID.text = "120001";
        menu.CreateItem();
        Assert.Equal("Create Item 120001 OK", menu.mResult.text);
        Assert.Equal("item_ore", Hero.MyHero.HeroBackpack.GetItemByIndex(0).name);

        menu.mItemUID.text = "999999";
        menu.CreateItem();
        Assert.Equal("Error Item UID", menu.mResult.text);
        // The refused uid adds nothing, so only the ore is in the bag.
        Assert.Single(Hero.MyHero.myRoleData.BackpackItems);
    }

    [Fact]
    public void TheBagSortsByTableId()
    {
        AddFromTable(120001);
        AddFromTable(102001);
        AddFromTable(101001);
        AddFromTable(120001);

        HeroBackpack bag = Hero.MyHero.HeroBackpack;
        // Before sorting, the bag keeps the order in which items were added.
        Assert.Equal(120001, (int)bag.GetItemByIndex(0).baseItem.uid);
        // Both ore adds are counted, and after sorting they still fill two places, so they are not
        // merged into one stack.
        Assert.Equal(2, Hero.MyHero.ItemNumInPack(120001));

        bag.SortItems();
        // Sorting goes up by table uid: 101001, 102001, 120001, 120001, then nothing at index 4.
        Assert.Equal(101001, (int)bag.GetItemByIndex(0).baseItem.uid);
        Assert.Equal(102001, (int)bag.GetItemByIndex(1).baseItem.uid);
        Assert.Equal(120001, (int)bag.GetItemByIndex(2).baseItem.uid);
        Assert.Equal(120001, (int)bag.GetItemByIndex(3).baseItem.uid);
        Assert.Null(bag.GetItemByIndex(4));
    }

    [Fact]
    public void EquippingWearsTheItemAndAddsItsTableAttack()
    {
        InvGameItem sword = AddFromTable(101001);
        Assert.True(Hero.MyHero.TestToEquip(sword, false));
        // TestToEquip only checks; attack stays 0 until the sword is worn.
        Assert.Equal(0, Hero.MyHero.AttrData.GetHeroAttack());

        UIEquipmentSlot slot = new GameObject("slot").AddComponent<UIEquipmentSlot>();
        // The slot says Head, yet the sword is found in the weapon place below, so the drop places
        // it by the item's own slot.
        slot.slot = ItemBase.Slot.Head;
        UIItemSlot.mDraggedItem = Hero.MyHero.HeroBackpack.PickupItemByIndex(0);
        slot.OnDrop(null);

        // A successful drop clears the dragged item and leaves the bag empty.
        Assert.Null(UIItemSlot.mDraggedItem);
        Assert.Same(sword, Hero.MyHero.myRoleData.Equipments[(int)ItemBase.Slot.Weapon - 1]);
        Assert.Empty(Hero.MyHero.myRoleData.BackpackItems);
        // 50 is the first value of the sword's atkValue "50:60".
        Assert.Equal(50, Hero.MyHero.AttrData.GetHeroAttack());

        // An upgrade level reads the next value of the table's column.
        sword.m_nItemUpgradeLevel = 1;
        // Upgrade level 1 reads index 1 of "50:60", which is 60.
        Assert.Equal(60, Hero.MyHero.AttrData.GetHeroAttack());
    }

    [Fact]
    public void EquipmentAboveTheHerosLevelIsNotWorn()
    {
        // Level 3 is below the sword's limitlevel of 5.
        Hero.MyHero.myRoleData.Level = 3;
        InvGameItem sword = AddFromTable(101001);
        Assert.False(Hero.MyHero.TestToEquip(sword, false));

        UIEquipmentSlot slot = new GameObject("slot").AddComponent<UIEquipmentSlot>();
        UIItemSlot.mDraggedItem = Hero.MyHero.HeroBackpack.PickupItemByIndex(0);
        slot.OnDrop(null);

        // The drop is refused, so nothing is worn and no attack is added.
        Assert.Null(Hero.MyHero.myRoleData.Equipments[0]);
        Assert.Equal(0, Hero.MyHero.AttrData.GetHeroAttack());
    }

    [Fact]
    public void SellingAddsThePriceToTheGold()
    {
        Hero.MyHero.myRoleData.Gold = 1000;
        InvGameItem helm = AddFromTable(102001);

        Hero.MyHero.SellItem(helm);

        // 1000 plus the helm's itemprice of 80 gives 1080.
        Assert.Equal(1080, Hero.MyHero.Gold);
        Assert.Empty(Hero.MyHero.myRoleData.BackpackItems);
    }

    [Fact]
    public void ItemsOfTypes0And5AndSocketedEquipmentAreNotSold()
    {
        Hero.MyHero.myRoleData.Gold = 1000;
        InvGameItem quest = AddFromTable(190001);
        InvGameItem gift = AddFromTable(150001);
        InvGameItem sword = AddFromTable(101001);
        // The gem is created but never added to the bag; filling the sword's single socket is what
        // blocks its sale.
        sword.mSocket[0] = InvGameItem.createNewItem(104001);

        Hero.MyHero.SellItem(quest);
        Hero.MyHero.SellItem(gift);
        Hero.MyHero.SellItem(sword);

        // None of the three sells: the gold is unchanged and all three items stay in the bag.
        Assert.Equal(1000, Hero.MyHero.Gold);
        Assert.Equal(3, Hero.MyHero.myRoleData.BackpackItems.Count);
    }
}
