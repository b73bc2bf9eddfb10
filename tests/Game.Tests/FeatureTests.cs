/*
 * Drives the client's guild, pet and recharge features against LocalServers, whose Received log
 * the tests read. The constructor rebuilds the shared static state before each test, connects the
 * game link and empties Received. Each test then calls client code, pumps both peers with Pump
 * until an expected request or effect shows, and reads requests back through Sent and its filters,
 * or feeds replies with Respond and RaiseEvent. The Engine collection keeps these tests from
 * running in parallel with others that share that static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ExitGames.Client.Photon;
using Lite.Guild;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The feature jobs against the server stand-ins: founding a guild and the guild list (GuildManager),
/// a pet's rename and feed (SinglePet, NetLogic, GlobalTools' pet reply), and a recharge
/// (PaymentManager, PlatAccountPeer.PayFor, the SDK's recharge), with the local checks they rest on.
/// </summary>
[Collection("Engine")]
public class FeatureTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every fact and clears
    /// the UI, config rows, server state and hero a previous test may have left behind.
    /// </summary>
    public FeatureTests()
    {
        EngineHost.Reset();
        string dir = AppContext.BaseDirectory;
        // Walks up from the test binary's folder until a src/Resources folder appears; if no
        // ancestor has one, GetDirectoryName ends at null and Path.Combine throws.
        while (!Directory.Exists(Path.Combine(dir, "src", "Resources")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        EngineHost.ResourcesPath = Path.Combine(dir, "src", "Resources");
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "FeatureTests");
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        GameSceneManager.s_LoadScene = false;
        UICamera.CanTouch = true;
        MessageBox.ClearAll();
        UIManager.Instance.Enable = true;
        CommonUIManager.Instance.HideAll(true);
        CommonUIManager.Instance.GoBackFrame.Clear();
        LocalServers.Reset();
        LocalServers.AutoAnswer = false;
        Game.Instance.Disconnect();
        PlatAccountPeer.Instance.DisconnectAll();
        // Waits at most 200 rounds of 5 ms, about one second, for both exit flags to clear after
        // the disconnects above, so the new connection does not overlap the old one's shutdown.
        for (int i = 0; i < 200 && (Game.exitUpdate || PlatAccountPeer.PlatexitUpdate); i++)
        {
            Thread.Sleep(5);
        }
        PaymentManager.IsPay = false;
        // With no guild cost row, founding is not held back by level, gem or gold;
        // FoundingAsksTheLevelGemAndGoldOfGameDefine adds its own row.
        GameDefine.dic.Remove((int)GameDefineNum.GameDefine_Guild);
        VIP.dic[0] = new VIP();
        new GameObject("SceneDefine").AddComponent<SceneDefine>();

        Hero.HeroRecycle();
        Hero.MyHero.myRoleData = new RoleDataRaw();
        Hero.MyHero.myRoleData.RoleType = 1;
        Hero.MyHero.myRoleData.Level = 30;
        // The low 32 bits hold 261 and the high part is 1; the recharge test expects 261 as the
        // first field of the PayFor request.
        Hero.MyHero.myRoleData.RoleID = (1L << 32) | 261;
        Hero.MyHero.myRoleData.Gem = 100;
        Hero.MyHero.RoleLoginData.guildID = -1;

        // In the game: the game server link is up.
        Game.Instance.m_GameMode = GameMode.MODE_NET;
        Game.Instance.GameServerID = 1;
        Game.Instance.GameServerIP = "127.0.0.1:5055";
        Game.Instance.Connect(false);
        Pump(() => Game.Instance.Connected);
        Assert.True(Game.Instance.NetWorkOk());
        // Emptied under the same lock Sent takes, so the connect traffic never counts toward a
        // test's requests.
        lock (LocalServers.Received)
        {
            LocalServers.Received.Clear();
        }
    }

    /// <summary>
    /// Runs up to 600 rounds of 5 ms, about three seconds, servicing the account peer and the game
    /// peer each round; it returns quietly on timeout, so callers assert afterwards and a stall
    /// shows as a failed assertion.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            PlatAccountPeer.Instance.UpdatePlatAccountPeer_Event();
            Game.Instance.UpdateEvent();
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Copies the matching parameter dictionaries into a new list while holding the lock, so
    /// callers can walk the result after it is released.
    /// </summary>
    static List<Dictionary<byte, object>> Sent(string app, byte op)
    {
        lock (LocalServers.Received)
        {
            return LocalServers.Received.Where(r => r.app == app && r.opCode == op).Select(r => r.parameters).ToList();
        }
    }

    static List<Dictionary<byte, object>> GuildRequests(GuildEventEnum ev)
    {
        return Sent(Game.AppName, OpCode.Raise_Guild_CustomOpCode)
            .Where(p => Convert.ToByte(p[(byte)OpCustomParamCode.EventKey]) == (byte)ev).ToList();
    }

    static T Frame<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        T frame = go.AddComponent<T>();
        EngineHost.FillPlaceholders(go);
        return frame;
    }

    #region 公会
    /// <summary>
    /// Static, so StringFilterSystem.Init runs once per process even though every test gets a new
    /// instance; the filter table itself is loaded again each time.
    /// </summary>
    static bool s_Filter = false;

    CreateGuildFrame CreateFrame()
    {
        // The word filter that typed text goes through, as the boot hands its table over.
        if (!s_Filter)
        {
            s_Filter = true;
            StringFilterSystem.instance.Init();
        }
        StringFilter.load();
        // Last takes the most recently registered StringFilter entry, which the load call just
        // above is expected to have added, and hands it a table whose only word is badword under
        // the usual three header rows.
        ResourceLoadingManager.s_Buff.Last(cb => cb.name == "StringFilter").onConfigLoaded("StringFilter", "ID,m_FitlerString\nint,string\nID,m_FitlerString\n1,badword\n");
        CreateGuildFrame frame = Frame<CreateGuildFrame>("ID_CREATE_GUILD_FRAME");
        EngineHost.RunFrame();
        return frame;
    }

    [Fact]
    public void CreatingAGuildWithANameSendsTheCreateRequest()
    {
        CreateGuildFrame frame = CreateFrame();
        // Spaces on both sides, which the sent name is expected to lose: Knights goes out.
        frame.in_UnionName.text = "  Knights ";
        UICamera.Tap(frame.btn_OK.gameObject);
        Pump(() => GuildRequests(GuildEventEnum.CreateGuild).Count > 0);

        List<Dictionary<byte, object>> sent = GuildRequests(GuildEventEnum.CreateGuild);
        Assert.Single(sent);
        Assert.Equal("Knights", sent[0][(byte)OpCustomParamCode.Name]);
    }

    [Fact]
    public void AnEmptyOrOneLetterGuildNameIsRefused()
    {
        CreateGuildFrame frame = CreateFrame();
        frame.in_UnionName.text = "   ";
        UICamera.Tap(frame.btn_OK.gameObject);
        frame.in_UnionName.text = "K";
        UICamera.Tap(frame.btn_OK.gameObject);
        int n = 0;
        // ++n > 20 first holds on the 21st call, so any request gets about 20 rounds to appear
        // before the check that none came.
        Pump(() => ++n > 20);
        Assert.Empty(GuildRequests(GuildEventEnum.CreateGuild));
    }

    [Fact]
    public void FoundingAsksTheLevelGemAndGoldOfGameDefine()
    {
        // Num holds 40, 500 and 1000, read as level, gem and gold. Traced: at level 30 the first
        // try fails; level 40 with 100 gems fails; 500 gems with gold not yet set fails; once gold
        // is 1000 exactly one request goes out.
        GameDefine cost = new GameDefine();
        cost.Num = new float[] { 40, 500, 1000 };
        GameDefine.dic[(int)GameDefineNum.GameDefine_Guild] = cost;

        GuildManager.Instance.CreateGuild("Knights");
        Hero.MyHero.myRoleData.Level = 40;
        GuildManager.Instance.CreateGuild("Knights");
        Hero.MyHero.myRoleData.Gem = 500;
        GuildManager.Instance.CreateGuild("Knights");
        int n = 0;
        Pump(() => ++n > 20);
        Assert.Empty(GuildRequests(GuildEventEnum.CreateGuild));

        Hero.MyHero.myRoleData.Gold = 1000;
        GuildManager.Instance.CreateGuild("Knights");
        Pump(() => GuildRequests(GuildEventEnum.CreateGuild).Count > 0);
        Assert.Single(GuildRequests(GuildEventEnum.CreateGuild));
    }

    [Fact]
    public void AGuildListReplyShowsInTheGuildListFrame()
    {
        // The level row whose Guildpeople of 30 gives the capacity in the 12/30 member label, with
        // the 12 taken from addPeople in the reply.
        GuildConfig level = new GuildConfig();
        level.GuildID = 1;
        level.GuildExp = 1000;
        level.Guildpeople = 30;
        GuildConfig.dic[1] = level;

        // The list frame of the UI root, with its guild rows.
        CommonUIManager cm = CommonUIManager.Instance;
        // Taken before the request so Pump can wait on its bActive once the reply arrives.
        GuildListFrame frame = (GuildListFrame)cm.GetFrame(ID_FRAME.ID_GUILD_LIST_FRAME);

        GuildManager.Instance.GetGuildList(0);
        Pump(() => GuildRequests(GuildEventEnum.SeachGuildList).Count > 0);
        Assert.Equal(0, GuildRequests(GuildEventEnum.SeachGuildList)[0][(byte)OpGuildOpParam.PageCount]);

        // The server's answer (Game hands the guild operation's reply to GuildManager).
        Hashtable knights = new Hashtable();
        knights[(byte)GuildParameters.guildID] = 7;
        knights[(byte)GuildParameters.guildName] = "Knights";
        knights[(byte)GuildParameters.addPeople] = 12;
        knights[(byte)GuildParameters.chairman] = "Arthur";
        knights[(byte)GuildParameters.guildExp] = 300;
        Hashtable list = new Hashtable();
        list[0] = knights;
        OperationResponse reply = new OperationResponse();
        reply.OperationCode = OpCode.Raise_Guild_CustomOpCode;
        reply.Parameters = new Dictionary<byte, object>
        {
            { (byte)OpCustomParamCode.EventKey, (byte)GuildEventEnum.SeachGuildList },
            { (byte)GuildParameters.returnCode, (byte)guildReturnCodeEnum.succeed },
            { (byte)GuildParameters.guildList, list },
        };
        // Only the Parameters of reply are used here.
        LocalServers.Respond(OpCode.Raise_Guild_CustomOpCode, 0, reply.Parameters);
        Pump(() => frame.bActive);

        Assert.True(frame.bActive);
        Assert.Equal("Knights", GuildManager.Instance.dic_GuildList[7].m_guildName);
        // One guild in the reply: the first row shows and the second stays hidden.
        Assert.True(frame.items[0].gameObject.activeSelf);
        Assert.False(frame.items[1].gameObject.activeSelf);
        Assert.Equal("Knights", frame.items[0].lab_UnionName.text);
        Assert.Equal("12/30", frame.items[0].lab_UnionNum.text);
        Assert.Equal("Arthur", frame.items[0].lab_ChairmanName.text);
    }

    [Fact]
    public void AGuildErrorReplyChangesNoList()
    {
        GuildManager.Instance.dic_GuildList.Clear();
        OperationResponse reply = new OperationResponse();
        reply.OperationCode = OpCode.Raise_Guild_CustomOpCode;
        reply.Parameters = new Dictionary<byte, object>
        {
            { (byte)OpCustomParamCode.EventKey, (byte)GuildEventEnum.SeachGuildList },
            { (byte)GuildParameters.returnCode, (byte)guildReturnCodeEnum.endPage },
            { (byte)GuildParameters.guildList, new Hashtable { { 0, new Hashtable { { (byte)GuildParameters.guildID, 7 } } } } },
        };
        // Called directly rather than through the network; the test expects a return code of
        // endPage instead of succeed to leave the list in the reply unread, so the cleared
        // dictionary stays empty, and UpdateEvent lets anything the handler queued run first.
        GuildManager.Instance.OnGuildResponse(reply);
        Game.Instance.UpdateEvent();
        Assert.Empty(GuildManager.Instance.dic_GuildList);
    }
    #endregion

    #region 宠物
    SinglePet MyPet()
    {
        // Pet slot 0 gets UID 55 and the name Old, so requests and replies carrying 55 refer to
        // this pet.
        SinglePet pet = new SinglePet();
        pet.m_nPetUID = 55;
        pet.m_Name = "Old";
        pet.m_Master = Hero.MyHero.m_Controller;
        Hero.MyHero.myRoleData.m_Pets[0] = pet;
        // The scene's usePhoton hands the server's events on to GlobalTools (from OnEnable; the
        // scene itself is not started here).
        new GameObject("usePhoton").AddComponent<usePhoton>();
        return pet;
    }

    /// <summary>
    /// The events the client raised with that code (Lite's RaiseEvent operation 253: the code at
    /// 244, the data at 245).
    /// </summary>
    static List<Hashtable> Raised(byte code)
    {
        return Sent(Game.AppName, 253).Where(p => Convert.ToByte(p[244]) == code).Select(p => (Hashtable)p[245]).ToList();
    }

    static Hashtable PetRequest(PetOperateEvent ev)
    {
        // Returns null until such an event has been raised, which is what the Pump conditions
        // below wait on.
        return Raised(OpCode.Rasie_PetData).FirstOrDefault(p => Convert.ToByte(p[OpParam.PetData_OperateType]) == (byte)ev);
    }

    static void PetReply(Hashtable message)
    {
        // The pet message (Constants.EV_PET_MESSAGE, 245): the sender at 254, the message at 245.
        Dictionary<byte, object> ev = new Dictionary<byte, object>();
        ev[254] = 0;
        ev[245] = message;
        LocalServers.RaiseEvent(245, ev);
    }

    [Fact]
    public void ARenameSendsItsRequestAndTheReplyRenamesThePet()
    {
        SinglePet pet = MyPet();
        // The empty name goes first; the Single check below expects it to send nothing, leaving
        // only the Rex request.
        pet.ApplyChangeName(string.Empty);
        pet.ApplyChangeName("Rex");
        Pump(() => PetRequest(PetOperateEvent.UpdateName) != null);

        Hashtable sent = PetRequest(PetOperateEvent.UpdateName);
        Assert.NotNull(sent);
        Assert.Equal(55, sent[OpParam.PetData_OperateParam]);
        Assert.Equal("Rex", sent[OpParam.PetData_OperateParam2]);
        Assert.Single(Raised(OpCode.Rasie_PetData));

        // The reply carries the pet UID 55 under key 1 and the new name under key 2.
        PetReply(new Hashtable { { (byte)0, (byte)0 }, { (byte)1, 55 }, { (byte)2, "Rex" } });
        Pump(() => pet.m_Name == "Rex");
        Assert.Equal("Rex", pet.m_Name);
    }

    [Fact]
    public void AFeedSendsItsRequestAndTheReplyRaisesThePet()
    {
        SinglePet pet = MyPet();
        // Item 901 for pet 55; the request carries the item as OperateParam and the pet as
        // OperateParam3.
        NetLogic.Instance.PetOperate_useitemtopet(901, 1, pet.m_nPetUID);
        Pump(() => PetRequest(PetOperateEvent.UseItem) != null);

        Hashtable sent = PetRequest(PetOperateEvent.UseItem);
        Assert.NotNull(sent);
        Assert.Equal(901, sent[OpParam.PetData_OperateParam]);
        Assert.Equal(55, sent[OpParam.PetData_OperateParam3]);

        // Traced against the checks: the pet is UID 55 under key 5, and the reply is expected to
        // leave it at level 3 with 40 experience.
        PetReply(new Hashtable { { (byte)0, (byte)2 }, { (byte)1, true }, { (byte)2, 3 }, { (byte)3, 40 }, { (byte)4, 40 }, { (byte)5, 55 } });
        Pump(() => pet.m_Info.m_nExp == 40);
        Assert.Equal(40, pet.m_Info.m_nExp);
        Assert.Equal(3, pet.Level);
    }
    #endregion

    #region 充值
    [Fact]
    public void ARechargeReachesPayForAndTheSdkWhichLeavesItUnpaid()
    {
        PayConfig pack = new PayConfig();
        pack.Id = 3;
        // MoneyCost is kept in hundredths: 499 comes back from GetMoneyCost as 4.99.
        pack.MoneyCost = 499;
        pack.GemGet = 50;
        pack.NorthernAmericaProductID = "gems_50";
        PayConfig.dic[3] = pack;
        LoginInfo.Instance.Init();
        ResourceLoadingManager.s_Buff.Last(cb => cb.name == "LoginInfo").onConfigLoaded("LoginInfo", "Key,Value\nstring,string\nkey,value\nRIP,127.0.0.1:4530\n");
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<SKCameraController>();
        EngineHost.RunFrame();
        Assert.Equal(4.99f, PaymentManager.MyPayManager.GetMoneyCost(3));
        Assert.Equal(50, PaymentManager.MyPayManager.GetGemGet(3));

        // IsPay turns true at the first call and blocks the second, so exactly one PayFor request
        // reaches LoginServer under code 6.
        PaymentManager.MyPayManager.ApplyPay(3);
        Assert.True(PaymentManager.IsPay);
        // A second tap while the first waits sends nothing more.
        PaymentManager.MyPayManager.ApplyPay(3);
        Pump(() => Sent("LoginServer", 6).Count > 0);

        List<Dictionary<byte, object>> payFor = Sent("LoginServer", 6);
        Assert.Single(payFor);
        Assert.Equal(261, payFor[0][0]);
        Assert.Equal((byte)1, payFor[0][1]);
        Assert.Equal(3, payFor[0][2]);

        // The account server's order; the recharge goes on to the publisher SDK.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // The SDK's recharge writes to the console, so output is captured to find the product ID
        // between ## marks; the finally restores the real console even if pumping throws.
        Console.SetOut(log);
        try
        {
            LocalServers.Respond(6, 0, new Dictionary<byte, object>
            {
                { 0, 7 }, { 1, 3 }, { 2, "order-1" }, { (byte)3, (byte)1 }, { 4, "" }, { 5, "" }, { 6, "" }, { 7, "" },
            });
            Pump(() => !PaymentManager.IsPay);
            for (int i = 0; i < 10; i++)
            {
                EngineHost.RunFrame();
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.False(PaymentManager.IsPay);
        Assert.Contains("##gems_50##", log.ToString());
        // Nothing is credited here: the gems stay as they were.
        Assert.Equal(100, Hero.MyHero.Gem);
    }

    [Fact]
    public void AnUnknownPackIsNotBought()
    {
        // Pack 999 has no PayConfig row, so IsPay stays false and no account peer is opened.
        PaymentManager.MyPayManager.ApplyPay(999);
        Assert.False(PaymentManager.IsPay);
        Assert.Null(PlatAccountPeer.Instance.peer);
    }
    #endregion
}
