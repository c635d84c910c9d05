/*
 * Each main menu test launches the player with a script that waits 1.5 seconds for the menu, then
 * taps buttons, sends keys or prints state. The checks read the printed log and, where a prefs
 * path is passed, the saved preferences file, which can be shared between runs so that a later
 * launch sees the earlier ones. f_Alpha reads the alpha figure from a state line and is used by
 * C_GameTests too. The rate-panel test drives the engine in this process instead, so it can read a
 * button's scale while a press is held.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's jobs, run from the player on typed commands.
/// </summary>
public class C_MenuTests
{
    private const string k_Menu = "wait 1.5;";
    private const string k_LevelSelect = k_Menu + "tap Play;wait 2;";

    public static float f_Alpha(string line)
    {
        // Takes the text that starts 7 characters after " alpha " (the marker's length) and runs
        // up to the next space, then parses it in the invariant culture so the decimal point does
        // not depend on the locale.
        string _alpha = line.Substring(line.IndexOf(" alpha ") + 7).Split(' ')[0];
        return float.Parse(_alpha, CultureInfo.InvariantCulture);
    }

    [Fact]
    public void f_BootSetsUpTheServicesCountsTheLaunchAndLiftsTheFade()
    {
        string _prefs = C_Run.f_NewPrefs();
        string _out = C_Run.f_Player(k_Menu + "state", _prefs);
        foreach (string _call in new string[] { "GAB.f_Track_Session True", "GAB.f_Track_ScreenMain", "f_BillingInit",
            "f_ServiceInit", "f_ServiceStart", "f_InterInit", "f_BannerInit", "f_InterLoad: loaded" })
        {
            // Each service call must be made exactly once during boot.
            Assert.Equal(1, C_Run.f_Count(_out, _call));
        }
        // The first launch on a fresh prefs file stores a launch count of 1.
        Assert.Contains("RateUs=1", File.ReadAllLines(_prefs));
        // By the time of the state line the fade's alpha has dropped below zero and its blocking
        // collider is off.
        Assert.True(f_Alpha(C_Run.f_Line(_out, "Fade")) < 0);
        Assert.EndsWith("collider off", C_Run.f_Line(_out, "Fade"));
    }

    [Fact]
    public void f_PlayOpensTheLevelSelectAndMenuClosesIt()
    {
        string _out = C_Run.f_Player(k_LevelSelect + "state");
        // In the level select Back and Rate sit at x -11.33 and 11.33; back in the menu Back
        // returns to -8.33.
        Assert.StartsWith("  Back at (-11.33, 4.00", C_Run.f_Line(_out, "Back"));
        Assert.StartsWith("  Rate at (11.33, 4.00", C_Run.f_Line(_out, "Rate"));
        Assert.True(f_Alpha(C_Run.f_Line(_out, "Play")) <= 0);
        Assert.EndsWith("collider off", C_Run.f_Line(_out, "Play"));
        Assert.True(f_Alpha(C_Run.f_Line(_out, "LevelSet")) >= 1);
        Assert.EndsWith("collider on", C_Run.f_Line(_out, "Rabit"));
        Assert.Contains("f_BannerPosition: DownCenter\nManagerGoogle.f_BannerHide: banner hidden", _out);
        Assert.Contains("f_BannerShow: banner shown at DownCenter\nstate", _out);

        _out = C_Run.f_Player(k_LevelSelect + "tap Menu;wait 2;state");
        Assert.StartsWith("  Back at (-8.33, 4.00", C_Run.f_Line(_out, "Back"));
        Assert.True(f_Alpha(C_Run.f_Line(_out, "Play")) >= 1);
        Assert.EndsWith("collider on", C_Run.f_Line(_out, "Play"));
        Assert.True(f_Alpha(C_Run.f_Line(_out, "LevelSet")) <= 0);
        Assert.EndsWith("collider off", C_Run.f_Line(_out, "Rabit"));
        Assert.Contains("f_BannerShow: banner shown at TopCenter\nstate", _out);
        // The theme plays again on the return to the menu, giving two plays in this run.
        Assert.Equal(2, C_Run.f_Count(_out, "play theme"));
    }

    [Fact]
    public void f_SoundSwitchesTheVolumeOffAndOn()
    {
        // Splitting on "state at" puts the first state dump in element 1 and the second in element
        // 2; element 0 holds the output before any state.
        string[] _states = C_Run.f_Player(k_Menu + "tap Sound;state;tap Sound;state").Split("state at");
        Assert.Contains("volume 0\n", _states[1]);
        Assert.Contains("sprite soundOff", C_Run.f_Line(_states[1], "Sound"));
        Assert.Contains("volume 1\n", _states[2]);
        Assert.Contains("sprite soundOn", C_Run.f_Line(_states[2], "Sound"));
    }

    [Fact]
    public void f_MoneyRateAndSiteOpenTheirPages()
    {
        string _prefs = C_Run.f_NewPrefs();
        string _out = C_Run.f_Player(k_Menu + "tap Money;tap Rate;tap Site", _prefs);
        Assert.Contains("OpenURL market://details?id=com.example.phonepro", _out);
        // Tapping Rate stores 666 under RateButton, the value that C_RuleTests checks after
        // f_IsWillRate.
        Assert.Contains("RateButton=666", File.ReadAllLines(_prefs));
        Assert.Contains("ManagerGoogle.f_AssessYourGoogle", _out);
        Assert.Contains("ManagerGoogle.f_AssessYourSite", _out);
    }

    [Fact]
    public void f_BackShowsTheRatePanelOnTheSecondLaunchOnlyAndEscapeQuits()
    {
        string _prefs = C_Run.f_NewPrefs();
        string _first = C_Run.f_Player(k_Menu + "tap Back;wait 2;state", _prefs);
        Assert.Contains("GAB.f_Track_Session False\nApplication.Quit", _first);
        // On the first launch Back quits at once, so the later state command prints nothing.
        Assert.DoesNotContain("state at", _first);

        // Reusing the prefs file makes this the second launch, and the Russian locale selects the
        // rateRUS sound and the label text checked below.
        string _second = C_Run.f_Player(k_Menu + "tap Back;wait 2;state", _prefs, "ru_RU.UTF-8");
        Assert.StartsWith("  RateUs at (0.00, 0.00", C_Run.f_Line(_second, "RateUs"));
        Assert.Contains("play rateRUS", _second);
        Assert.Contains("Тебе Понравилась игра?!", C_Run.f_Line(_second, "RateLabel0"));
        Assert.EndsWith("collider on", C_Run.f_Line(_second, "RateOk"));
        Assert.DoesNotContain("Application.Quit", _second);

        // A third launch on the same file quits on Back again, and Escape quits even on a first
        // launch.
        Assert.Contains("Application.Quit", C_Run.f_Player(k_Menu + "tap Back", _prefs));
        Assert.Contains("Application.Quit", C_Run.f_Player(k_Menu + "key Escape"));
    }

    [Fact]
    public void f_RatePanelOkShrinksWhilePressedAndOpensTheStoreAndExitQuits()
    {
        string _prefs = C_Run.f_NewPrefs();
        // RateUs=1 is stored, so the boot below counts as the second launch and Back opens the
        // rate panel.
        File.WriteAllText(_prefs, "RateUs=1\n");
        // The variable is set in this process, because this scene runs here rather than in a
        // player process.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefs);
        TextWriter _console = Console.Out;
        StringWriter _out = new StringWriter();
        Console.SetOut(_out);
        C_Run.f_Scene(C_Scenes.f_Build, 1);
        C_Run.f_Wait(1.5f);
        C_Run.f_Press("Back");
        C_Run.f_Release();
        C_Run.f_Wait(2);
        GameObject _ok = C_Run.f_Press("RateOk");
        // While it is held, RateOk is scaled to 0.93 and has already opened the store page.
        Assert.Equal(0.93f, _ok.transform.localScale.x);
        Assert.Contains("OpenURL market://details?id=", _out.ToString());
        C_Run.f_Release();
        Assert.Equal(1, _ok.transform.localScale.x);
        // Releasing restores the scale without quitting; only RateExit quits.
        Assert.DoesNotContain("Application.Quit", _out.ToString());
        C_Run.f_Press("RateExit");
        // The console is restored before the last assertion, so a failure does not leave output
        // captured for later tests.
        Console.SetOut(_console);
        Assert.Contains("Application.Quit", _out.ToString());
    }
}
