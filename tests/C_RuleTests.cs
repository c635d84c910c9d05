/*
 * Rule tests that call game classes directly in this process. They cover the launch counter and
 * rate flag kept in the prefs file named by PLAYERPREFS_FILE, the ninety-second gap between
 * interstitials, the language picked from LANG, and where c_border places an object for a camera
 * of orthographic size 5 on the stub's 800 by 480 screen.
 */
using System;
using System.IO;
using Ralvoro;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that need no scene, through the game's own code.
/// </summary>
public class C_RuleTests
{
    [Fact]
    public void f_LaunchCountStartsAtOneAndTheRateButtonMarksRated()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", C_Run.f_NewPrefs());
        C_RateUs.f_setStartRate();
        Assert.Equal(1, C_RateUs.f_GetKey(C_RateUs.k_Rate));
        C_RateUs.f_setStartRate();
        Assert.Equal(2, C_RateUs.f_GetKey(C_RateUs.k_Rate));
        // The rate-button key reads -1 until f_IsWillRate stores 666.
        Assert.Equal(-1, C_RateUs.f_GetKey(C_RateUs.k_RateButton));
        C_RateUs.f_IsWillRate();
        Assert.Equal(666, C_RateUs.f_GetKey(C_RateUs.k_RateButton));
    }

    [Fact]
    public void f_InterstitialWaitsNinetySecondsThenResetsTheTimer()
    {
        C_Run.f_Scene(i => { });
        ManagerGoogle.f_InterInit();
        ManagerGoogle.f_InterLoad();
        // The timer starts now. 89 seconds (5340 frames) is too early; after 91 seconds the
        // interstitial shows and m_Time is reset to the current time.
        C_MainMenu.m_Time = Time.time;
        TextWriter _console = Console.Out;
        StringWriter _out = new StringWriter();
        Console.SetOut(_out);
        C_Run.f_Wait(89);
        C_MainMenu.f_StartInter();
        Assert.DoesNotContain("interstitial shown", _out.ToString());
        C_Run.f_Wait(2);
        C_MainMenu.f_StartInter();
        Console.SetOut(_console);
        Assert.Contains("interstitial shown", _out.ToString());
        Assert.Equal(Time.time, C_MainMenu.m_Time);
    }

    [Theory]
    [InlineData("fr_FR.UTF-8", C_Enums.Local.FRA)]
    [InlineData("de_DE.UTF-8", C_Enums.Local.ENG)]
    [InlineData("ja_JP.UTF-8", C_Enums.Local.ENG)]
    public void f_LocaleFollowsTheSystemLanguage(string lang, C_Enums.Local locale)
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        Assert.Equal(locale, C_Locale.f_GetLang());
    }

    [Fact]
    public void f_BorderPlacesEachSideOnTheScreenEdges()
    {
        C_Run.f_Scene(i => { new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10); });
        GameObject _delta = new GameObject("Delta");
        _delta.transform.position = new Vector3(1, 0, 0);
        // Half the visible width, (800 / 480) × 5 ≈ 8.333 units, is the screen edge for a camera
        // centred on x 0.
        float _edge = 800 / 480f * 5;
        // Each case gives a side and the x and y expected after f_Start. The off-scene sides sit 2
        // units beyond the edge, and z must keep the starting value of 1.
        foreach (var _case in new (c_border.borderSide, float, float)[] {
            (c_border.borderSide.left, -_edge, 2), (c_border.borderSide.right, _edge, 2), (c_border.borderSide.center, -_edge, -5),
            (c_border.borderSide.leftOffScene, -_edge - 2, 2), (c_border.borderSide.rightOffScene, _edge + 2, 2) })
        {
            c_border _border = new GameObject(_case.Item1.ToString()).AddComponent<c_border>();
            _border.transform.position = new Vector3(3, 2, 1);
            _border.me_side = _case.Item1;
            _border.delta = _delta;
            _border.f_Start();
            Assert.Equal(_case.Item2, _border.transform.position.x, 3);
            Assert.Equal(_case.Item3, _border.transform.position.y, 3);
            Assert.Equal(1, _border.transform.position.z);
        }
    }
}
