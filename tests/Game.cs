/*
 * Starts example.dll under dotnet with its persistent data path, through
 * UNITY_PERSISTENT_DATA_PATH, set to a save folder, feeds the script one command per line and
 * always ends it with quit. Standard output is cut into screens at each "--" line and flattened;
 * standard error becomes Log. Temporary folders stay in a static list until Clean deletes them,
 * and parallel tests are off for the assembly, so runs happen one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the built example in its own process with a command script (commands split by ';').
// Screens are the `show` outputs, each line flattened to "root/.../name what-it-shows".
public class Game
{
    public string[] Screens;
    public string Log;
    public string Dir;

    static readonly List<string> dirs = new List<string>();

    // A temporary save folder, removed by Clean when the test is done with it.
    public static string NewDir()
    {
        var dir = Directory.CreateTempSubdirectory("pg").FullName;
        dirs.Add(dir);
        return dir;
    }

    public static void Clean()
    {
        foreach (var dir in dirs) Directory.Delete(dir, true);
        dirs.Clear();
    }

    public static Game Run(string script, string dir = null, string args = "")
    {
        var g = new Game { Dir = dir ?? NewDir() };
        var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\" " + args)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        psi.Environment["UNITY_PERSISTENT_DATA_PATH"] = g.Dir;
        using (var p = Process.Start(psi))
        {
            // Standard error is drained in the background while standard output is read, so
            // neither pipe can fill and stall the child.
            var err = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(script.Replace(";", "\n") + "\nquit\n");
            p.StandardInput.Close();
            var screens = p.StandardOutput.ReadToEnd().Split("--\n");
            p.WaitForExit();
            g.Log = err.Result;
            // Text after the last separator is not a screen and is dropped.
            g.Screens = screens.Take(screens.Length - 1).Select(Flat).ToArray();
        }
        return g;
    }

    public string this[int i] { get { return Screens[i]; } }
    public string Last { get { return Screens[Screens.Length - 1]; } }

    static string Flat(string screen)
    {
        var path = new List<string>();
        var lines = new List<string>();
        foreach (var line in screen.Split('\n').Where(l => l.Trim() != ""))
        {
            // Two leading spaces per level: for "a" then "  b x", depth 1 trims the path to [a]
            // and the line becomes "a/b x".
            int depth = (line.Length - line.TrimStart().Length) / 2;
            var text = line.Trim();
            int cut = text.IndexOf(' ');
            path.RemoveRange(Math.Min(depth, path.Count), path.Count - Math.Min(depth, path.Count));
            path.Add(cut < 0 ? text : text.Substring(0, cut));
            lines.Add(string.Join("/", path) + (cut < 0 ? "" : text.Substring(cut)));
        }
        return string.Join("\n", lines) + "\n";
    }
}
