/*
 * Turns a scene index into live objects in place of scene files. Small helpers make a positioned,
 * tagged object and give it a sprite, a box collider or a silent clip. The scene builders use them
 * to lay out the boot screen, the menu or one character's game, then hand what they made to the
 * fields of that scene's behaviours. Engine.f_LoadPending calls f_Build and runs Awake only after
 * it returns, so every field set here is in place before any behaviour first runs. The host's tap
 * command finds objects by the names given here, so renaming one changes the command that presses
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene in code, as Unity would load it from the scene files, with blank placeholder
/// art: a sprite is a name, a clip is silence of a set length. The screen spans x -8.33 to 8.33
/// and y -5 to 5; a smaller z is nearer the camera.
/// </summary>
public static class C_Scenes
{
    /// <summary>
    /// Index 0 is the boot scene, 1 the menu, and each higher index a game scene whose type is
    /// index minus 2: index 4 builds GameType value 2.
    /// </summary>
    public static void f_Build(int index)
    {
        if (index == 0)
        {
            // The boot scene is one object at the origin whose only behaviour is
            // C_StartManagerGoogle; no camera is made for it.
            f_Object("Boot", 0, 0, 0).AddComponent<C_StartManagerGoogle>();
        }
        else if (index == 1)
        {
            f_Menu();
        }
        else
        {
            f_Game((C_Enums.GameType)(index - 2));
        }
    }

    /// <summary>
    /// Every object goes through here, so each gets a world position and a tag; Untagged is the tag
    /// Unity gives a new object.
    /// </summary>
    private static GameObject f_Object(string name, float x, float y, float z, string tag = "Untagged")
    {
        GameObject _o = new GameObject(name);
        _o.transform.position = new Vector3(x, y, z);
        _o.tag = tag;
        return _o;
    }

    /// <summary>
    /// The sprite stands for art by name only; the colour is white, so only alpha changes how it
    /// shows, and alpha 0 hides an object that stays active.
    /// </summary>
    private static SpriteRenderer f_Sprite(GameObject o, string sprite, float alpha = 1)
    {
        SpriteRenderer _s = o.AddComponent<SpriteRenderer>();
        _s.sprite = new Sprite(sprite);
        _s.color = new Color(1, 1, 1, alpha);
        return _s;
    }

    /// <summary>
    /// The depth is always 1; width and height are in world units, so 17 by 10 covers the whole
    /// 16.66 by 10 screen.
    /// </summary>
    private static BoxCollider f_Box(GameObject o, float width, float height, bool enabled = true)
    {
        BoxCollider _box = o.AddComponent<BoxCollider>();
        _box.size = new Vector3(width, height, 1);
        _box.enabled = enabled;
        return _box;
    }

    /// <summary>
    /// A mono clip at 44100 samples a second, its length truncated to whole samples: 0.5 seconds
    /// gives 22050 samples of silence.
    /// </summary>
    private static AudioClip f_Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
    }

    /// <summary>
    /// At z -10 the camera is in front of every object built here, all of which have z -5 or more.
    /// The MainCamera tag is what Camera.main looks up, and the host uses it to turn a tapped
    /// object's position into a screen point.
    /// </summary>
    private static void f_Camera()
    {
        f_Object("Main Camera", 0, 0, -10, "MainCamera").AddComponent<Camera>();
    }

    /// <summary>
    /// Each button is tagged menu, shows a sprite named as the object, sits at z 0 with a 2 by 1.5
    /// collider, and carries the given button type.
    /// </summary>
    private static GameObject f_Button(string name, float x, float y, C_Enums.ButtonType type)
    {
        GameObject _o = f_Object(name, x, y, 0, "menu");
        f_Sprite(_o, name);
        f_Box(_o, 2, 1.5f);
        _o.AddComponent<C_ButtonType>().me_ButtonType = type;
        return _o;
    }

    private static void f_Menu()
    {
        f_Camera();
        GameObject _menu = f_Object("MainMenu", 0, 0, 0);
        C_MainMenu _main = _menu.AddComponent<C_MainMenu>();
        _menu.AddComponent<AudioSource>();
        C_Move _move = _main.mc_Move = _menu.AddComponent<C_Move>();

        // The fade sits at z -5, nearer the camera than the buttons at z 0, and its screen-wide
        // collider lies over theirs.
        GameObject _fade = f_Object("Fade", 0, 0, -5);
        _main.mc_Zatemnenie = _fade.AddComponent<C_Zatemnenie>();
        _main.mc_Zatemnenie.msr_spriterend = f_Sprite(_fade, "black");
        _main.mc_Zatemnenie.ms_BoxColl = f_Box(_fade, 17, 10);
        _main.mc_Zatemnenie.alfa = 1;
        _move.ms_Dark = _fade;

        GameObject _play = f_Button("Play", 0, -1, C_Enums.ButtonType.ePlay);
        _move.m_Play = _play.GetComponent<SpriteRenderer>();
        _move.m_leftButton = f_Button("Back", -7, 4, C_Enums.ButtonType.eBack);
        _move.m_RightButton = f_Button("Rate", 7, 4, C_Enums.ButtonType.eRate);
        _move.m_Pro = f_Button("Money", 0, 4, C_Enums.ButtonType.eMoney);
        f_Button("Site", -7, -4, C_Enums.ButtonType.eOBTAVEL);
        GameObject _sound = f_Button("Sound", 7, -4, C_Enums.ButtonType.eSound);
        _main.mc_SoundCheck = _sound.AddComponent<C_SoundCheck>();
        _main.mc_SoundCheck.ms_SpriteRenderer = _sound.GetComponent<SpriteRenderer>();
        // The chained assignment shows soundOn from the start and keeps that same sprite in ms_On;
        // soundOff is made but not shown.
        _main.mc_SoundCheck.ms_On = _main.mc_SoundCheck.ms_SpriteRenderer.sprite = new Sprite("soundOn");
        _main.mc_SoundCheck.ms_Off = new Sprite("soundOff");
        // The Menu button starts at alpha 0, so it is not seen at first.
        _move.m_back = f_Button("Menu", -7, 0, C_Enums.ButtonType.eMenu).GetComponent<SpriteRenderer>();
        _move.m_back.color = new Color(1, 1, 1, 0);

        _main.mc_bL = _move.m_leftButton.AddComponent<c_border>();
        _main.mc_bL.me_side = c_border.borderSide.left;
        _main.mc_bR = _move.m_RightButton.AddComponent<c_border>();
        _main.mc_bR.me_side = c_border.borderSide.right;
        _main.mc_bL.delta = _main.mc_bR.delta = _play;

        // LevelSet at z 2 lies behind the level icons and the phone at z 1, and they lie behind
        // the buttons at z 0.
        _move.m_LevelSet = f_Sprite(f_Object("LevelSet", 0, 0, 2), "levelSet");
        GameObject _phone = f_Object("Phone", 0, -3.5f, 1);
        _move.m_Phone = f_Sprite(_phone, "phone");
        _main.ma_Phone = _phone.AddComponent<Animator>();
        for (int i = 0; i < 6; i++)
        {
            C_Enums.GameType _type = (C_Enums.GameType)i;
            // Six icons in a three-column grid: i % 3 picks x -3, 0 or 3, and i < 3 picks the row
            // at y 1.5 or -1, so i = 4 lands at (0, -1). Each name is the enum name without its
            // first character.
            GameObject _level = f_Object(_type.ToString().Substring(1), -3 + 3 * (i % 3), i < 3 ? 1.5f : -1, 1, "GameType");
            f_Sprite(_level, _level.name);
            // The colliders go into ml_LevelsBoxCol in GameType order, index i for type i.
            _move.ml_LevelsBoxCol.Add(f_Box(_level, 2, 2));
            _level.AddComponent<C_GameType>().me_GameType = _type;
        }

        GameObject _theme = f_Object("Theme", 0, 0, 0);
        _main.ma_mainTheme = _theme.AddComponent<AudioSource>();
        _main.ma_mainTheme.clip = f_Clip("theme", 30);
        // The 30-second theme starts playing while the scene is still being built, before any
        // Awake.
        _main.ma_mainTheme.Play();
        _main.mac_Gudok = f_Clip("gudok", 1);
        _main.mac_Play = f_Clip("play", 0.5f);
        _main.mac_Button = f_Clip("button", 0.2f);
        // ml_Number and ml_count grow in step, so index i holds clip number i in one and the value
        // i in the other.
        for (int i = 0; i < 7; i++)
        {
            _main.ml_Number.Add(f_Clip("number" + i, 0.3f));
            _main.ml_count.Add(i);
        }

        _main.mc_Rate = f_Rate();
    }

    /// <summary>
    /// The rate panel above the screen, disabled until f_ShowAtempt; with no parenting, its
    /// buttons and labels stand where the panel comes to rest, their colliders off.
    /// </summary>
    private static C_RateUs f_Rate()
    {
        // At y 10 the panel is 5 units above the screen's top edge, out of view. At z -3 it lies
        // in front of the fog and the blocking collider but behind the labels and buttons.
        GameObject _panel = f_Object("RateUs", 0, 10, -3);
        f_Sprite(_panel, "ratePanel");
        _panel.AddComponent<AudioSource>();
        C_RateUs _rate = _panel.AddComponent<C_RateUs>();
        // While disabled, C_RateUs gets no Start or Update from the engine.
        _rate.enabled = false;
        _rate.ms_RateUs = _panel;
        // The five clips are added in this order, so an index into ml_Clip picks the language at
        // that place.
        foreach (string _clip in new string[] { "rateENG", "rateFRA", "ratePORT", "rateRUS", "rateISP" })
        {
            _rate.ml_Clip.Add(f_Clip(_clip, 2));
        }
        _rate.msr_Mgla = f_Sprite(f_Object("Fog", 0, 0, -2.6f), "fog", 0);
        // A full-screen collider at z -2.5, just behind the fog, off at first.
        _rate.m_BoxCollBlock = f_Box(f_Object("RateBlock", 0, 0, -2.5f), 17, 10, false);
        _rate.mt_Label0 = f_Object("RateLabel0", 0, 1.5f, -3.5f).AddComponent<TextMesh>();
        _rate.mt_Label1 = f_Object("RateLabel1", 0, 0.5f, -3.5f).AddComponent<TextMesh>();
        foreach (string _tag in new string[] { "Rate_Ok", "Rate_Exit" })
        {
            // The object name drops the underscore (RateOk, RateExit), while the tag keeps it. Ok
            // goes left at x -2 and Exit right at x 2, both at z -4, the nearest of the panel's
            // parts.
            GameObject _button = f_Object(_tag.Replace("_", ""), _tag == "Rate_Ok" ? -2 : 2, -2, -4, _tag);
            f_Sprite(_button, _button.name);
            _rate.ml_buttonList.Add(f_Box(_button, 2, 1, false));
            _button.AddComponent<buttonScale>();
        }
        return _rate;
    }

    /// <summary>
    /// A character's game scene: its animator's clip events call C_Char as the animations would.
    /// </summary>
    private static void f_Game(C_Enums.GameType type)
    {
        f_Camera();
        C_Main _main = f_Object("Main", 0, 0, 0).AddComponent<C_Main>();
        _main.ml_Luagth.Add(f_Clip("laugh0", 1));
        _main.ml_Luagth.Add(f_Clip("laugh1", 1.5f));

        // Like the level icons, the character is named by its type without the first character; it
        // is tagged char and has a 4 by 6 collider.
        GameObject _char = f_Object(type.ToString().Substring(1), 0, 0, 0, "char");
        f_Sprite(_char, _char.name);
        f_Box(_char, 4, 6);
        _main.ma_Char = _char.AddComponent<Animator>();
        // Each entry is a state name, a time and a method name: pickUp carries two events, and
        // speakOff carries three, two of them at 1.
        foreach (var _e in new (string, float, string)[] {
            ("pickUp", 0.5f, "f_SwitchPhoneOn"), ("pickUp", 1, "f_OffHendUp"), ("laug", 1, "f_LaugOff"),
            ("speak", 1, "f_OffSpeak"), ("listen", 1, "f_ListenOff"), ("speakOff", 0.5f, "f_SwitchPhoneOff"),
            ("speakOff", 1, "f_OffHandDown"), ("speakOff", 1, "f_PickDown") })
        {
            _main.ma_Char.f_AddEvent(_e.Item1, _e.Item2, _e.Item3);
        }
        C_Char _c = _char.AddComponent<C_Char>();
        _c.mc_Main = _main;
        // The handset is an object of its own, not a child, at (2, 1, -1) in front of the
        // character, and it starts inactive.
        _c.ms_Phone = f_Object("Handset", 2, 1, -1);
        f_Sprite(_c.ms_Phone, "handset");
        _c.ms_Phone.SetActive(false);
        _char.AddComponent<VoiceRepeater>();
        _char.AddComponent<AudioSource>();
        ExampleVoiceRepeaterSprite _voice = _char.AddComponent<ExampleVoiceRepeaterSprite>();
        _voice.mc_Main = _main;
        _voice.sRender = _char.GetComponent<SpriteRenderer>();

        // The game scene's Menu button sits top left at (-7, 4), where the menu scene has Back.
        f_Button("Menu", -7, 4, C_Enums.ButtonType.eMenu);
    }
}
