// The start's entry point: reads the settings, boots the player and feeds it the host's commands
// from standard input or a file (stands in for the Unity player executable).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityPlayer
{
    public static class Program
    {
        /// <summary>Settings: `--key=value` on the command line, over `key=value` lines of the file given by --settings.
        /// Keys: resources (src/Resources), data, persistent, configserver (base url; empty: the start serves it on 127.0.0.1), script (a command file),
        /// framems (real milliseconds a frame, default 33), autoanswer (false: the server stand-ins leave operations to `reply`),
        /// scene (the first scene: the game's own by default, GM or Robot for the tool scenes).</summary>
        public static Dictionary<string, string> ReadSettings(string[] args)
        {
            var s = new Dictionary<string, string>();
            var cmd = new Dictionary<string, string>();
            foreach (string a in args)
            {
                if (!a.StartsWith("--") || a.IndexOf('=') < 0) continue;
                cmd[a.Substring(2, a.IndexOf('=') - 2)] = a.Substring(a.IndexOf('=') + 1);
            }
            if (cmd.ContainsKey("settings"))
                foreach (string line in File.ReadAllLines(cmd["settings"]))
                    if (line.Contains("=") && !line.TrimStart().StartsWith("#"))
                        s[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            foreach (var kv in cmd) s[kv.Key] = kv.Value;

            if (!s.ContainsKey("resources")) s["resources"] = FindResources();
            string home = Path.Combine(Path.GetTempPath(), "unityplayer");
            if (!s.ContainsKey("data")) s["data"] = Path.Combine(home, "data");
            if (!s.ContainsKey("persistent")) s["persistent"] = Path.Combine(home, "persistent");
            return s;
        }

        static string FindResources()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "src", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            throw new DirectoryNotFoundException("src/Resources not found; give --resources=FOLDER");
        }

        public static int Main(string[] args)
        {
            var settings = ReadSettings(args);
            using (var player = new Player(settings, Console.Out))
            {
                player.Boot();
                TextReader input = settings.ContainsKey("script") ? new StreamReader(settings["script"]) : Console.In;
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    try
                    {
                        if (!player.Execute(line)) break;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                }
            }
            return 0;
        }
    }
}
