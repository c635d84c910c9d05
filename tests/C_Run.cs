/*
 * Helpers shared by the tests. f_Player starts Player.dll as a child process with LANG, the prefs
 * file and the microphone WAV set in its environment, writes the semicolon-separated commands one
 * per line, and returns everything it printed. f_Scene, f_Press, f_Release and f_Wait drive the
 * Engine stub in this process at 60 frames per second, and f_Line and f_Count read printed output.
 * The in-process helpers share the Engine's static scene and the tests set environment variables,
 * so the assembly turns off parallel test runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the player as a user does, on typed commands, or drives the engine in this process.
/// </summary>
public static class C_Run
{
    public static string f_NewPrefs()
    {
        // A fresh GUID in the name keeps each caller's saved preferences apart from every other
        // test's.
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    }

    public static string f_Player(string commands, string prefs = null, string lang = "en_US.UTF-8", string wav = "")
    {
        ProcessStartInfo _start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        _start.Environment["LANG"] = lang;
        // Without a path, each run gets its own new file; passing one path to several runs lets
        // later launches see the earlier ones.
        _start.Environment["PLAYERPREFS_FILE"] = prefs ?? f_NewPrefs();
        _start.Environment["MICROPHONE_WAV"] = wav;
        using (Process _p = Process.Start(_start))
        {
            // All commands are written at once and stdin is closed, so the player reaches end of
            // input after the last command; ReadToEnd then collects output until the player closes
            // it.
            _p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            _p.StandardInput.Close();
            string _output = _p.StandardOutput.ReadToEnd();
            _p.WaitForExit();
            return _output;
        }
    }

    /// <summary>
    /// The line that the last "state" printed for the named object.
    /// </summary>
    public static string f_Line(string output, string name)
    {
        string _found = null;
        foreach (string _line in output.Split('\n'))
        {
            // The last match wins, so the line comes from the latest state dump. The result is
            // null if no line names the object.
            if (_line.StartsWith("  " + name + " at "))
            {
                _found = _line;
            }
        }
        return _found;
    }

    public static int f_Count(string output, string text)
    {
        // n non-overlapping occurrences split the text into n + 1 pieces; for example "a-b-c"
        // split on "-" gives 3 pieces, so the count is 2.
        return output.Split(text).Length - 1;
    }

    /// <summary>
    /// Empties the engine's scene in this process and makes it with the given builder.
    /// </summary>
    public static void f_Scene(Action<int> build, int index = 0)
    {
        // The builder is set before LoadLevel so the new level is built by it.
        Engine.f_BuildScene = build;
        Application.LoadLevel(index);
        Engine.f_LoadPending();
    }

    public static GameObject f_Press(string name)
    {
        GameObject _object = Engine.f_Objects().First(o => o.name == name);
        // The object's position is turned into a screen point through Camera.main, so a camera
        // tagged MainCamera must exist. One frame then runs so behaviours see the press.
        Engine.f_Press(Camera.main.WorldToScreenPoint(_object.transform.position));
        Engine.f_Frame();
        return _object;
    }

    public static void f_Release()
    {
        Engine.f_Release();
        Engine.f_Frame();
    }

    public static void f_Wait(float seconds)
    {
        // Frames are 1/60 s long, and the count is rounded: 0.4 s gives 24 frames and 1/60 s gives
        // one.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.f_Frame();
        }
    }
}
