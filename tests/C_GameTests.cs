/*
 * Most tests start the player process with a command script that opens the level select, taps a
 * character and waits, then check the printed log for the order of sounds, animator parameters and
 * ad calls, and for the objects' final state. The fade (C_Zatemnenie) and buttonScale tests
 * instead build an empty scene in this process with C_Run.f_Scene and step it with f_Wait, so
 * their checks depend on frame counts at 60 frames per second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Calling a character and its game scene, run from the player on typed commands; then
/// C_Zatemnenie's and buttonScale's calls that no scene makes.
/// </summary>
public class C_GameTests
{
    /// <summary>
    /// Also used by the voice tests. It waits for the menu, opens the level select, taps Rabit and
    /// allows 9 seconds for dialling and the scene load; callers append further commands.
    /// </summary>
    public const string k_Call = "wait 1.5;tap Play;wait 2;tap Rabit;wait 9;";

    [Fact]
    public void f_TappingACharacterDialsThenLoadsItsScene()
    {
        string _out = C_Run.f_Player("wait 1.5;tap Play;wait 2;tap Panda;wait 9;state");
        // Dialling starts where the theme stops, and the checks below order every later event
        // against this position.
        int _dial = _out.IndexOf("stop theme");
        Assert.True(_dial > 0);
        Assert.Contains("Phone animator ma_Phone = True", _out);
        string[] _numbers = _out.Split('\n').Where(l => l.StartsWith("play number")).ToArray();
        // There are seven number lines, none printed twice.
        Assert.Equal(7, _numbers.Distinct().Count());
        Assert.Equal(7, _numbers.Length);
        Assert.True(_out.IndexOf("play number") > _dial);
        Assert.Equal(2, C_Run.f_Count(_out, "play gudok"));
        Assert.True(_out.LastIndexOf("play number") < _out.IndexOf("play gudok"));
        // The character picks up only after both ringing lines, which come after the last number.
        Assert.True(_out.LastIndexOf("play gudok") < _out.IndexOf("Panda animator pickUp = True"));
        Assert.StartsWith("  Panda at (0.00, 0.00", C_Run.f_Line(_out, "Panda"));
        // Only the tapped character's scene is loaded, so no state line names Rabit.
        Assert.Null(C_Run.f_Line(_out, "Rabit"));
    }

    [Fact]
    public void f_TheGameSceneStartsWithTheBannerUpAndThePhonePickedUp()
    {
        string _out = C_Run.f_Player(k_Call + "state");
        // Only the output after the last ringing line is searched, which is the game scene's part
        // of the log.
        string _scene = _out.Substring(_out.LastIndexOf("play gudok"));
        Assert.Contains("f_BannerPosition: TopCenter", _scene);
        Assert.Contains("Rabit animator pickUp = True", _scene);
        Assert.NotNull(C_Run.f_Line(_out, "Handset"));
        Assert.StartsWith("  Rabit at (0.00, 0.00", C_Run.f_Line(_out, "Rabit"));
    }

    [Fact]
    public void f_TappingTheCharacterMakesItLaugh()
    {
        string _out = C_Run.f_Player(k_Call + "tap Rabit;wait 1.5");
        string _laugh = _out.Substring(_out.IndexOf("Rabit animator laug = True"));
        // The laugh sound, laugh0 or laugh1, must be the very next line after the parameter turns
        // true.
        Assert.Matches("^Rabit animator laug = True\nplay laugh[01] ", _laugh);
        Assert.Contains("Rabit animator laug = False", _laugh);
    }

    [Fact]
    public void f_HangingUpReturnsToTheLevelSelectWithAnInterstitialOnlyAfterNinetySeconds()
    {
        string _out = C_Run.f_Player(k_Call + "tap Menu;wait 3;state");
        string _end = _out.Substring(_out.IndexOf("Rabit animator speakOff = True"));
        // speakOff is cleared before the banner moves to the bottom.
        Assert.True(_end.IndexOf("Rabit animator speakOff = False") < _end.IndexOf("f_BannerPosition: DownCenter"));
        Assert.Contains("f_BannerPosition: DownCenter\nManagerGoogle.f_BannerHide: banner hidden", _end);
        // This run lasts 1.5 + 2 + 9 + 3 = 15.5 seconds, so no interstitial is due yet.
        Assert.DoesNotContain("f_InterShow", _out);
        Assert.Contains("f_BannerShow: banner shown at DownCenter", _end);
        Assert.StartsWith("  Back at (-11.33, 4.00", C_Run.f_Line(_out, "Back"));
        Assert.EndsWith("collider off", C_Run.f_Line(_out, "Play"));
        Assert.EndsWith("collider on", C_Run.f_Line(_out, "Rabit"));
        Assert.True(C_MenuTests.f_Alpha(C_Run.f_Line(_out, "LevelSet")) >= 1);
        // Billing is set up once per run, even though the level select opens a second time.
        Assert.Equal(1, C_Run.f_Count(_out, "f_BillingInit"));

        // 1.5 + 2 + 9 + 80 = 92.5 seconds have passed when Escape hangs up, which is past the
        // ninety-second gap, so an interstitial is shown.
        _out = C_Run.f_Player(k_Call + "wait 80;key Escape;wait 3;state");
        Assert.Contains("f_InterShow: interstitial shown", _out);
        Assert.EndsWith("collider off", C_Run.f_Line(_out, "Play"));
    }

    /// <summary>
    /// Builds a bare fade object in a fresh empty scene. It has a sprite at the given alpha, a
    /// collider that starts off, and alfa set to 2, which the timings in the tests below are
    /// checked against.
    /// </summary>
    private static C_Zatemnenie f_Fade(float alpha)
    {
        C_Run.f_Scene(i => { });
        GameObject _fade = new GameObject("Fade");
        C_Zatemnenie _z = _fade.AddComponent<C_Zatemnenie>();
        _z.msr_spriterend = _fade.AddComponent<SpriteRenderer>();
        _z.msr_spriterend.color = new Color(0, 0, 0, alpha);
        _z.ms_BoxColl = _fade.AddComponent<BoxCollider>();
        _z.ms_BoxColl.enabled = false;
        _z.alfa = 2;
        return _z;
    }

    [Fact]
    public void f_FadeSwapsTwoObjectsWhileDarkThenSetsDarkEnd()
    {
        C_Zatemnenie _z = f_Fade(0);
        GameObject _current = new GameObject("Current");
        GameObject _next = new GameObject("Next");
        _next.SetActive(false);
        _z.f_zatemnenie(_current, _next);
        // The collider turns on at once, so taps are blocked while the fade runs.
        Assert.True(_z.ms_BoxColl.enabled);
        // Nothing is swapped at 24 frames; by 42 frames the current object is off and the next one
        // is on.
        C_Run.f_Wait(0.4f);
        Assert.True(_current.activeSelf);
        C_Run.f_Wait(0.3f);
        Assert.False(_current.activeSelf);
        Assert.True(_next.activeSelf);
        // darkEnd is a static flag. It is still false just after the swap and true by 78 frames,
        // when the collider is off again.
        Assert.False(C_Zatemnenie.darkEnd);
        C_Run.f_Wait(0.6f);
        Assert.True(C_Zatemnenie.darkEnd);
        Assert.False(_z.ms_BoxColl.enabled);
    }

    [Fact]
    public void f_EndLevelFadesOutThenLoadsTheLevel()
    {
        C_Zatemnenie _z = f_Fade(0);
        int _loaded = -1;
        // Records the level index that the fade asks to load instead of building a scene.
        Engine.f_BuildScene = i => _loaded = i;
        _z.f_EndLvl(4);
        C_Run.f_Wait(0.4f);
        // The level is not loaded at 24 frames, and level 4 is loaded by 36 frames.
        Assert.Equal(-1, _loaded);
        C_Run.f_Wait(0.2f);
        Assert.Equal(4, _loaded);
    }

    [Fact]
    public void f_SetBoxCollOnSwitchesTheBlockingCollider()
    {
        C_Zatemnenie _z = f_Fade(1);
        _z.f_SetBoxCollOn(true);
        Assert.True(_z.ms_BoxColl.enabled);
        _z.f_SetBoxCollOn(false);
        Assert.False(_z.ms_BoxColl.enabled);
    }

    [Fact]
    public void f_ButtonClickShrinksForThirteenHundredths()
    {
        C_Run.f_Scene(i => { });
        buttonScale _button = new GameObject("Button").AddComponent<buttonScale>();
        // One frame runs before the click.
        C_Run.f_Wait(1 / 60f);
        _button.buttonClick();
        Assert.Equal(0.93f, _button.transform.localScale.x);
        C_Run.f_Wait(0.1f);
        // The scale is still 0.93 six frames after the click and back to 1 after nine frames, so
        // it returns between 0.1 and 0.15 seconds.
        Assert.Equal(0.93f, _button.transform.localScale.x);
        C_Run.f_Wait(0.05f);
        Assert.Equal(1, _button.transform.localScale.x);
    }
}
