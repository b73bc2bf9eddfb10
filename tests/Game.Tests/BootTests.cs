/*
 * Boots the Unity player from a fresh copy of the resources in a temp directory, optionally edited
 * first, and returns what its commands printed. One test checks that agreeing to the terms loads
 * the config and reaches the login scene; the other checks that a changed version in LoginInfo.csv
 * leads to the new-version window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

/// <summary>
/// The boot job through the start: the first scene, the terms' Agree button, the config download
/// from the start's server, the version check and the login screen.
/// </summary>
[Collection("Engine")]
public class BootTests
{
    /// <summary>Boots the player on a copy of the resources (changed by edit), runs the commands and returns what `screen` printed.</summary>
    static string Boot(Action<string> edit, params string[] commands)
    {
        // A new home for each boot, so one test's data, persistent files and edited resources
        // never reach another.
        string home = Path.Combine(Path.GetTempPath(), "boottest-" + Guid.NewGuid().ToString("N"));
        string resources = Path.Combine(home, "Resources");
        Copy(UnityPlayer.Program.ReadSettings(new string[0])["resources"], resources);
        edit(resources);
        // Engine and servers are reset before the player is built, since both are process-wide.
        EngineHost.Reset();
        LocalServers.Reset();
        var settings = UnityPlayer.Program.ReadSettings(new[] { "--resources=" + resources, "--data=" + Path.Combine(home, "data"), "--persistent=" + Path.Combine(home, "persistent"), "--framems=2" });
        var output = new StringWriter();
        using (var player = new UnityPlayer.Player(settings, output))
        {
            player.Boot();
            // Commands run while the player is alive; the output is read after it has been
            // disposed.
            foreach (string c in commands) player.Execute(c);
        }
        return output.ToString();
    }

    static void Copy(string from, string to)
    {
        // Subdirectories first, then the root, so every file's target directory exists before
        // File.Copy. Paths are mapped by replacing the source prefix.
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to));
    }

    [Fact]
    public void AgreeingLoadsTheConfigAndShowsTheLoginScreenWithTheServerOfTheTable()
    {
        string screen = Boot(r => { }, "frames 3", "click btn_Agreen", "frames 250", "screen");
        Assert.Contains("ID_LOGIN_FRAME/loginRoot/lb_ServerName: Local", screen);
        Assert.Equal("RealLogin", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("LicenseAgreed"));
    }

    [Fact]
    public void AVersionMismatchInLoginInfoShowsTheNewVersionWindowInstead()
    {
        // Only the version row changes, from 201 to 202, so the mismatch alone decides what shows.
        string screen = Boot(r => File.WriteAllText(Path.Combine(r, "Config", "LoginInfo.csv"),
            File.ReadAllText(Path.Combine(r, "Config", "LoginInfo.csv")).Replace("Verison,201", "Verison,202")),
            "frames 3", "click btn_Agreen", "frames 250", "screen");
        Assert.Equal(ResourceLoadingManager.STATUS.NEW, ResourceLoadingManager.s_Status);
        Assert.DoesNotContain("ID_LOGIN_FRAME", screen);
        Assert.Contains("gui: " + ResourceLoadingManager.s_buttonTip, screen);
    }
}
