using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

/// <summary>
/// The login job through Game: account server Auth reply, game server connect and auth, the auth
/// result branches, and the role list. The servers are answered as the console would.
/// </summary>
[Collection("Engine")]
public class LoginTests : IDisposable
{
    static bool s_Init = false;
    static List<MPETypes> s_MPEvents = new List<MPETypes>();

    public LoginTests()
    {
        EngineHost.Reset();
        EngineHost.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LoginTests");
        System.IO.Directory.CreateDirectory(EngineHost.PersistentDataPath);
        LocalServers.Reset();
        LocalServers.AutoAnswer = false;
        Game.Instance.Disconnect();
        PlatAccountPeer.Instance.DisconnectAll();
        MultiplayManager.Instance.ClearEvent();
        // The workers of the last test leave within a pass.
        for (int i = 0; i < 200 && (Game.exitUpdate || PlatAccountPeer.PlatexitUpdate); i++)
        {
            Thread.Sleep(5);
        }
        if (!s_Init)
        {
            s_Init = true;
            GameSceneManager.instance.Init();
            MultiplayManager.Instance.onMPEvent += delegate(MPEventArgs args) { s_MPEvents.Add(args.Type); };
        }
        s_MPEvents.Clear();
        Game.Instance.Init();
        // The LoginInfo table as the boot hands it over from Config.data.
        LoginInfo.Instance.Init();
        ResourceLoadingManager.s_Buff.Last(cb => cb.name == "LoginInfo").onConfigLoaded("LoginInfo", "Key,Value\nstring,string\nkey,value\nRIP,127.0.0.1:4530\n");
        ServerConfig server = new ServerConfig();
        server.name = "local";
        server.m_serverid = 1;
        server.IP = "127.0.0.1";
        server.port = 5055;
        ServerConfig.dic["1"] = server;
        UIServer.ChooseServer = "1";
        new GameObject("Bundles").AddComponent<BundlesController>();
        EngineHost.RunFrame();
    }

    /// <summary>
    /// Leaves no server choice, server entry, link or pending scene change behind for the other
    /// tests.
    /// </summary>
    public void Dispose()
    {
        Game.Instance.Disconnect();
        PlatAccountPeer.Instance.DisconnectAll();
        ServerConfig.dic.Remove("1");
        UIServer.ChooseServer = null;
        Game.Instance.m_GameMode = GameMode.MODE_SIGNLE;
        // The scene change asked for is not carried out here.
        GameSceneManager.s_LoadScene = false;
        GameSceneManager.sNextScene = null;
    }

    static void Pump(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            PlatAccountPeer.Instance.UpdatePlatAccountPeer_Event();
            Game.Instance.UpdateEvent();
            Thread.Sleep(5);
        }
    }

    static Dictionary<byte, object> Sent(string app, byte op)
    {
        lock (LocalServers.Received)
        {
            foreach (var r in LocalServers.Received)
            {
                if (r.app == app && r.opCode == op)
                    return r.parameters;
            }
        }
        return null;
    }

    /// <summary>
    /// ApplyLogin → account server Auth OK → the game server gets the account (op 248).
    /// </summary>
    static Dictionary<byte, object> LoginToGameServer()
    {
        Game.Instance.Account = "tester";
        Game.Instance.Passwod = "secret";
        SKBonjour.ApplyLogin();
        Pump(() => Sent("LoginServer", 179) != null);
        Assert.NotNull(Sent("LoginServer", 179));
        LocalServers.Respond(179, 0, new Dictionary<byte, object> { { 0, "uid" }, { 1, 7 }, { 2, (byte)0 } });
        Pump(() => Sent(Game.AppName, (byte)E_OP_TYPE.AUTH_ACCOUNT) != null);
        return Sent(Game.AppName, (byte)E_OP_TYPE.AUTH_ACCOUNT);
    }

    [Fact]
    public void LoginReachesRoleCreationOrRole()
    {
        Dictionary<byte, object> auth = LoginToGameServer();
        Assert.NotNull(auth);
        Assert.Equal("tester", auth[0]);
        Assert.Equal("secret", auth[1]);
        Assert.True(Game.Instance.Connected);

        LocalServers.Respond((byte)E_OP_TYPE.AUTH_ACCOUNT, 1, new Dictionary<byte, object>());
        Pump(() => Sent(Game.AppName, (byte)E_OP_TYPE.GET_ROLE_INFO) != null);
        Assert.NotNull(Sent(Game.AppName, (byte)E_OP_TYPE.GET_ROLE_INFO));

        // No role: role creation.
        LocalServers.Respond((byte)E_OP_TYPE.GET_ROLE_INFO, 0, new Dictionary<byte, object>());
        Pump(() => s_MPEvents.Contains(MPETypes.ROLE_INFO_NONE));
        Assert.Contains(MPETypes.ROLE_INFO_NONE, s_MPEvents);

        // A role: shown in its scene when the login screen goes on (LoginFrame calls StarGame_Enter).
        LocalServers.Respond((byte)E_OP_TYPE.GET_ROLE_INFO, 0, new Dictionary<byte, object> { { 0, 5L }, { 1, "hero" }, { 2, 1 }, { 3, 0 }, { 4, 10 } });
        Pump(() => s_MPEvents.Contains(MPETypes.GET_ROLE_INFOR));
        Assert.Equal("hero", Hero.MyHero.RoleLoginData.Name);
        Assert.Equal(10, Hero.MyHero.RoleLoginData.Level);
        Game.Instance.StarGame_Enter();
        Assert.Equal("dl_xr_b", GameSceneManager.sNextScene);
    }

    void AuthRefused(short code, Dictionary<byte, object> reply)
    {
        Assert.NotNull(LoginToGameServer());
        LocalServers.Respond((byte)E_OP_TYPE.AUTH_ACCOUNT, code, reply);
        Pump(() => !Game.Instance.Connected);
        Assert.False(Game.Instance.Connected);
        Assert.Null(Sent(Game.AppName, (byte)E_OP_TYPE.GET_ROLE_INFO));
    }

    [Fact]
    public void BannedAccountIsDisconnected()
    {
        AuthRefused(0, new Dictionary<byte, object> { { 1, 30 } });
    }

    [Fact]
    public void FullServerIsDisconnected()
    {
        AuthRefused(3, new Dictionary<byte, object>());
    }

    [Fact]
    public void AlreadyLoggedInIsDisconnected()
    {
        AuthRefused(2, new Dictionary<byte, object>());
    }

    [Fact]
    public void EmptyPasswordIsNotSent()
    {
        Game.Instance.Account = "tester";
        Game.Instance.Passwod = string.Empty;
        // The code sends the player to the publisher's login screen instead; that SDK (a device
        // service) is absent here, so what it does is not part of this test.
        Record.Exception(() => SKBonjour.ApplyLogin());
        int n = 0;
        Pump(() => ++n > 40);
        Assert.Null(Sent("LoginServer", 179));
        Assert.Null(PlatAccountPeer.Instance.peer);
    }
}
