// The start: does Unity's part (loads the first scene, builds each scene the code loads, runs frames)
// and reads the host's input, one command a line. It stands in for the Unity player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ExitGames.Client.Photon;
using UnityEngine;

namespace UnityPlayer
{
    public class Player : IDisposable
    {
        public readonly Dictionary<string, string> Settings;
        public ConfigServer ConfigServer { get; private set; }
        TextWriter m_Out;

        public Player(Dictionary<string, string> settings, TextWriter output)
        {
            Settings = settings;
            m_Out = output;
        }

        /// <summary>Points the engine at the data folders, starts the config server and builds the first scene.</summary>
        public void Boot()
        {
            string resources = Settings["resources"];
            EngineHost.ResourcesPath = resources;
            EngineHost.PersistentDataPath = Settings["persistent"];
            EngineHost.DataPath = Settings["data"];
            Directory.CreateDirectory(EngineHost.PersistentDataPath);
            Scenes.WriteBundles(Path.Combine(EngineHost.DataPath, "BundlesScene"));

            string configUrl;
            if (!Settings.TryGetValue("configserver", out configUrl) || configUrl == "")
            {
                ConfigServer = new ConfigServer(Path.Combine(resources, "Config"), m_Out);
                configUrl = ConfigServer.Url;
            }
            ResourceLoadingManager.url = configUrl;

            string auto;
            if (Settings.TryGetValue("autoanswer", out auto)) LocalServers.AutoAnswer = bool.Parse(auto);
            EngineHost.SceneBuilder = Scenes.Build;
            string first;
            Scenes.Build(Settings.TryGetValue("scene", out first) ? first : Scenes.First);
        }

        /// <summary>Runs one host command; false on quit.</summary>
        public bool Execute(string line)
        {
            string[] words = Split(line);
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            switch (words[0])
            {
                case "frames":
                    int n = words.Length > 1 ? int.Parse(words[1]) : 1;
                    for (int i = 0; i < n; i++) Frame();
                    break;
                case "click":
                    UICamera.Tap(Find(words[1]));
                    Frame();
                    break;
                case "touch":
                    // A touch on a world object (a role model): the mouse goes down and comes up at its place on the screen.
                    EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(Find(words[1]).transform.position));
                    EngineHost.SetMouseButton(0, true);
                    Frame();
                    EngineHost.SetMouseButton(0, false);
                    Frame();
                    break;
                case "type":
                    // text into an input; on a drop-down list, the item picked
                    GameObject typed = Find(words[1]);
                    string text = string.Join(" ", words.Skip(2)).Trim('"');
                    if (typed.GetComponent<UIInput>() != null) typed.GetComponent<UIInput>().text = text;
                    else typed.GetComponent<UIPopupList>().selection = text;
                    break;
                case "gui":
                    EngineHost.PressGuiButton(string.Join(" ", words.Skip(1)));
                    Frame();
                    break;
                case "field":
                    EngineHost.TypeGuiField(int.Parse(words[1]), string.Join(" ", words.Skip(2)).Trim('"'));
                    Frame();
                    break;
                case "screen":
                    Screen(m_Out);
                    break;
                case "reply":
                    short rc = 0;
                    var reply = Parameters(words.Skip(2), ref rc);
                    LocalServers.Respond(byte.Parse(words[1]), rc, reply);
                    break;
                case "event":
                    short unused = 0;
                    LocalServers.RaiseEvent(byte.Parse(words[1]), Parameters(words.Skip(2), ref unused));
                    break;
                case "drop":
                    LocalServers.Drop((StatusCode)Enum.Parse(typeof(StatusCode), words[1]));
                    break;
                case "quit":
                    return false;
                default:
                    m_Out.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>One frame, paced in real time (setting framems, default 33) so downloads and servers keep up as on a device.</summary>
        void Frame()
        {
            EngineHost.RunFrame();
            string ms;
            Thread.Sleep(Settings.TryGetValue("framems", out ms) ? int.Parse(ms) : 33);
        }

        /// <summary>The object at a full path (Root/child/...), else the one active object whose path ends with it; PATH#N: the Nth of the active objects whose paths end so (list rows of one name).</summary>
        public static GameObject Find(string path)
        {
            var all = new List<KeyValuePair<string, GameObject>>();
            foreach (GameObject root in EngineHost.Roots()) Walk(root.transform, root.name, all, false);
            int hash = path.LastIndexOf('#'), nth = 1;
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth)) path = path.Substring(0, hash);
            else nth = 1;
            foreach (var p in all) if (p.Key == path) return p.Value;
            foreach (var p in all) if (p.Value.activeInHierarchy && (p.Key.EndsWith("/" + path)) && --nth == 0) return p.Value;
            throw new ArgumentException("no object at " + path);
        }

        static void Walk(Transform t, string path, List<KeyValuePair<string, GameObject>> into, bool activeOnly)
        {
            if (activeOnly && !t.gameObject.activeInHierarchy) return;
            into.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                Walk(c, path + "/" + c.name, into, activeOnly);
            }
        }

        /// <summary>The display: each active UI object with its label text or sprite name (a disabled widget is not drawn).</summary>
        public static void Screen(TextWriter output)
        {
            var shown = new List<KeyValuePair<string, GameObject>>();
            foreach (GameObject root in EngineHost.Roots()) Walk(root.transform, root.name, shown, true);
            foreach (var p in shown)
            {
                GameObject go = p.Value;
                UILabel label = go.GetComponent<UILabel>();
                UISprite sprite = go.GetComponent<UISprite>();
                UICheckbox check = go.GetComponent<UICheckbox>();
                // A disabled widget is not drawn.
                if (label != null) { if (label.enabled) output.WriteLine(p.Key + ": " + label.text); }
                else if (check != null) output.WriteLine(p.Key + (check.isChecked ? " [x]" : " [ ]"));
                else if (sprite != null) { if (sprite.enabled) output.WriteLine(p.Key + " [" + sprite.spriteName + "]"); }
                else if (go.GetComponent<IFrame>() != null || go.GetComponent<UIEventListener>() != null) output.WriteLine(p.Key);
            }
            foreach (string text in EngineHost.GuiShown) output.WriteLine("gui: " + text);
        }

        /// <summary>key=value words as Photon parameters: 5 is an int, 5b a byte, 5s a short, 5L a long, 1.5f a float, true/false a bool, {k=v,…} a table, [v,…] an array, else a string. rc=N sets the return code.</summary>
        static Dictionary<byte, object> Parameters(IEnumerable<string> words, ref short returnCode)
        {
            var parameters = new Dictionary<byte, object>();
            foreach (string w in words)
            {
                int eq = w.IndexOf('=');
                string key = w.Substring(0, eq), v = w.Substring(eq + 1);
                if (key == "rc") { returnCode = short.Parse(v); continue; }
                parameters[byte.Parse(key)] = Value(v);
            }
            return parameters;
        }

        static object Value(string v)
        {
            if (v.StartsWith("{") && v.EndsWith("}")) return Table(v.Substring(1, v.Length - 2));
            if (v.StartsWith("[") && v.EndsWith("]")) return Array(v.Substring(1, v.Length - 2));
            var inv = CultureInfo.InvariantCulture;
            int i; long l; float f; bool b;
            if (int.TryParse(v, NumberStyles.Integer, inv, out i)) return i;
            if (v.Length > 1)
            {
                string num = v.Substring(0, v.Length - 1);
                switch (v[v.Length - 1])
                {
                    case 'b': if (byte.TryParse(num, NumberStyles.Integer, inv, out byte by)) return by; break;
                    case 's': if (short.TryParse(num, NumberStyles.Integer, inv, out short s)) return s; break;
                    case 'L': if (long.TryParse(num, NumberStyles.Integer, inv, out l)) return l; break;
                    case 'f': if (float.TryParse(num, NumberStyles.Float, inv, out f)) return f; break;
                }
            }
            if (bool.TryParse(v, out b)) return b;
            return v.Trim('"');
        }

        /// <summary>[v,v,…] as an array of the first value's type (int[], float[], …); [] is an empty int[].</summary>
        static System.Array Array(string body)
        {
            object[] items = body.Length == 0 ? new object[0] : body.Split(',').Select(Value).ToArray();
            System.Array array = System.Array.CreateInstance(items.Length > 0 ? items[0].GetType() : typeof(int), items.Length);
            for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
            return array;
        }

        /// <summary>{key=value,key=value} as a Photon Hashtable with byte keys (5i= or past 255 an int key); values as for parameters, tables nest; a "quoted" value may hold commas.</summary>
        static ExitGames.Client.Photon.Hashtable Table(string body)
        {
            var table = new ExitGames.Client.Photon.Hashtable();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i <= body.Length; i++)
            {
                if (i < body.Length && body[i] == '"') quoted = !quoted;
                else if (quoted) continue;
                else if (i < body.Length && (body[i] == '{' || body[i] == '[')) depth++;
                else if (i < body.Length && (body[i] == '}' || body[i] == ']')) depth--;
                else if (i == body.Length || (body[i] == ',' && depth == 0))
                {
                    string item = body.Substring(start, i - start).Trim();
                    start = i + 1;
                    if (item.Length == 0) continue;
                    int eq = item.IndexOf('=');
                    string key = item.Substring(0, eq);
                    // 0i= or a key past a byte's range (a copy id, say) is an int key, else a byte one
                    table[key.EndsWith("i") ? (object)int.Parse(key.TrimEnd('i')) : byte.TryParse(key, out byte k) ? (object)k : int.Parse(key)] = Value(item.Substring(eq + 1));
                }
            }
            return table;
        }

        static string[] Split(string line)
        {
            var words = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i])) { i++; continue; }
                int start = i;
                bool quoted = false;
                while (i < line.Length && (quoted || !char.IsWhiteSpace(line[i])))
                {
                    if (line[i] == '"') quoted = !quoted;
                    i++;
                }
                words.Add(line.Substring(start, i - start));
            }
            return words.ToArray();
        }

        public void Dispose()
        {
            if (ConfigServer != null) ConfigServer.Dispose();
        }
    }
}
