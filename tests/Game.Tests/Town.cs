using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// The start driven as the README's town flow does it: terms, config, a console login, the role
/// screen's enter button and the server's ENTER_GAME reply with a new level-1 role in no guild.
/// The jobs' tests go on from the town with the console's lines.
/// </summary>
public sealed class Town : IDisposable
{
    /// <summary>
    /// The role's data as ENTER_GAME carries it at key 3 (Hero.SetLoginData): a new level-1 role
    /// in no guild (74 = -1).
    /// </summary>
    public const string Role = "3={0=1L,1=knight,2=1,3=0,4=1,5=0,6=0,7=0,8=0,9=0,10=0,11=0,14=0,15=0,16=0,17=0,18=0,19=0,22=0,23=0,24=0,25=0,26=0,27=0,28=0,29=0,30=0,31=0,32=0,33=0,34=0,"
        + "35={1=0,2=0,3=0,4=0,6=0,7=0},37={0=0,1=0,2=0,3=0,4=0,5=0,6=0},38={0=0},40=0,41=0,43=0,45=0,50=0,51=0,59=0,74=-1,75=,76=0,77=0,81={},82={},83={},84=0}";

    /// <summary>The console lines of the README's flow from the first scene to the town.</summary>
    public static readonly string[] Flow =
    {
        "frames 3", "click btn_Agreen", "frames 250", "click btn_AccountManger", "type passUserNameInput knight",
        "type passPassWordInput secret", "click btn_passOk", "frames 60", "reply 179 rc=0 0=uid 1=7 2=0b", "frames 100",
        "reply 248 rc=1", "frames 60", "reply 247 0=1L 1=knight 2=1 3=0 4=1", "frames 250",
        "click btn_st", "frames 60", "reply 231 1=zhucheng 254=3 " + Role, "frames 250",
    };

    public readonly UnityPlayer.Player Player;
    readonly StringWriter m_Output = new StringWriter();
    readonly Dictionary<byte, int> m_Answered = new Dictionary<byte, int>();

    /// <summary>Boots the start in a fresh home (the console answers the servers) and runs the lines before the town.</summary>
    public Town(params string[] before)
    {
        string home = Path.Combine(Path.GetTempPath(), "towntest-" + Guid.NewGuid().ToString("N"));
        NewProcess();
        // The same draws each run (hits, crits, drops), so that a run shows what the last one did.
        UnityEngine.Random.seed = 1;
        EngineHost.Reset();
        ForgetTheDead();
        LocalServers.Reset();
        // Frames of an earlier test's UI root, gone with its engine, stay subscribed to the hero's attributes.
        Hero.onAttrDataChanged = null;
        var settings = UnityPlayer.Program.ReadSettings(new[] { "--data=" + Path.Combine(home, "data"), "--persistent=" + Path.Combine(home, "persistent"), "--framems=2", "--autoanswer=false" });
        Player = new UnityPlayer.Player(settings, m_Output);
        Player.Boot();
        Answer(before);
    }

    /// <summary>
    /// Runs console lines as Run does, each `reply OP` once the client has sent OP once more than
    /// this town has answered (the login's peers and the game's worker send at their own pace, as a
    /// person at the console waits for the request too).
    /// </summary>
    public string Answer(params string[] lines)
    {
        m_Output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            if (line.StartsWith("reply "))
            {
                byte op = byte.Parse(line.Split(' ')[1]);
                int answered;
                m_Answered.TryGetValue(op, out answered);
                for (int i = 0; i < 600 && Count(op) <= answered; i++) Player.Execute("frames 1");
                m_Answered[op] = answered + 1;
            }
            Player.Execute(line);
        }
        return m_Output.ToString();
    }

    /// <summary>A town reached by the README's flow.</summary>
    public static Town Enter()
    {
        return new Town(Flow);
    }

    /// <summary>
    /// What an earlier start in this process left in the game's statics that a new process starts
    /// without: its way back to login, whose scene load its engine never ran (and the touches that a
    /// switch holds back); a duel that its test left unfinished; the kept prefabs
    /// (the network loop among them) marked made; the links of its login and their workers; the
    /// events queued for the scene manager; the requests queued to be sent.
    /// </summary>
    public static void NewProcess()
    {
        GameSceneManager.s_LoadScene = false;
        PrefabManager.m_int = false;
        // a scene switch, or a drag, that the earlier start left half done holds back the world's touches
        UICamera.CanTouch = true;
        UICamera.s_Draging = false;
        // a duel left unfinished holds back the world's touches (TouchController) until it ends, and its
        // opponents would join the next controlled fight's
        ArenaManager.MyArenaManager.Clean();
        ArenaManager.MyArenaManager.m_MultiOpponents.Clear();
        Game.Instance.Disconnect();
        PlatAccountPeer.Instance.DisconnectAll();
        for (int i = 0; i < 200 && (Game.exitUpdate || PlatAccountPeer.PlatexitUpdate); i++) Thread.Sleep(5);
        MultiplayManager.Instance.ClearEvent();
        RaiseEventData stale;
        do EventDataQueue.Instance.DeRaiseData(out stale); while (stale != null);
    }

    /// <summary>
    /// The handlers that an earlier start's objects (its frames, gone with its engine) left on the
    /// game's events: a frame that never woke gets no OnDestroy to take them off, as in Unity, and
    /// a dead handler that throws would stop the live ones after it.
    /// </summary>
    static void ForgetTheDead()
    {
        foreach (Type type in typeof(Game).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsLiteral) continue;
                object value = field.GetValue(null);
                if (value is Delegate) field.SetValue(null, Living((Delegate)value));
                else if (value != null && value.GetType().Assembly == type.Assembly && !(value is UnityEngine.Object))
                    foreach (FieldInfo member in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (member.GetValue(value) is Delegate) member.SetValue(value, Living((Delegate)member.GetValue(value)));
            }
        }
    }

    static Delegate Living(Delegate handlers)
    {
        return handlers.GetInvocationList().Where(h => !(h.Target is UnityEngine.Object) || (UnityEngine.Object)h.Target != null).Aggregate((Delegate)null, Delegate.Combine);
    }

    /// <summary>Runs console lines; returns what they printed (`screen`'s display).</summary>
    public string Run(params string[] lines)
    {
        m_Output.GetStringBuilder().Clear();
        foreach (string line in lines) Player.Execute(line);
        return m_Output.ToString();
    }

    /// <summary>How many times the server stand-in received the operation.</summary>
    public static int Count(byte opCode)
    {
        lock (LocalServers.Received)
        {
            return LocalServers.Received.Count(r => r.opCode == opCode);
        }
    }

    /// <summary>How many events of that code the client raised (Lite's operation 253, the code at key 244).</summary>
    public static int RaisedCount(byte code)
    {
        lock (LocalServers.Received)
        {
            return LocalServers.Received.Count(r => r.opCode == 253 && Convert.ToByte(r.parameters[244]) == code);
        }
    }

    /// <summary>Whether the client raised an event of that code (with its table at key 245 matching, when given).</summary>
    public static bool Raised(byte code, Func<Hashtable, bool> match = null)
    {
        return Sent(253, p => Convert.ToByte(p[244]) == code && (match == null || match((Hashtable)p[245])));
    }

    /// <summary>Whether the server stand-in received the operation (with the parameter key → value, when given).</summary>
    public static bool Sent(byte opCode, Func<System.Collections.Generic.Dictionary<byte, object>, bool> match = null)
    {
        lock (LocalServers.Received)
        {
            return LocalServers.Received.Exists(r => r.opCode == opCode && (match == null || match(r.parameters)));
        }
    }

    public void Dispose()
    {
        Player.Dispose();
        Game.Instance.GoLogin(false);
        PlatAccountPeer.Instance.DisconnectAll();
        NewProcess();
    }
}
