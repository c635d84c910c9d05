/*
 * Drives the engine from standard input. Main registers the scene builder and loads scene 0 with
 * its Awake calls. It then reads one command a line and turns each into input set on Engine
 * followed by frames, so the game advances only when a command asks. Input set before a frame is
 * cleared at that frame's end, which is why each press, release or key gets a frame of its own.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads scene 0, then runs frames on typed commands, one a line, until their end
/// or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.f_BuildScene = C_Scenes.f_Build;
        // LoadLevel only records the index; f_LoadPending builds the scene and runs its Awake
        // calls before the first frame.
        Application.LoadLevel(0);
        Engine.f_LoadPending();
        string _line;
        while (!Engine.m_isQuit && (_line = Console.ReadLine()) != null)
        {
            // The line splits into at most two parts, so a name after tap may itself hold spaces.
            string[] _words = _line.Trim().Split(' ', 2);
            switch (_words[0])
            {
                case "tap":
                    f_Tap(_words[1]);
                    break;
                case "key":
                    // The key name must match a KeyCode member exactly, such as Escape; the key
                    // counts as pressed for just this one frame.
                    Engine.f_Key((KeyCode)Enum.Parse(typeof(KeyCode), _words[1]));
                    Engine.f_Frame();
                    break;
                case "wait":
                    // Seconds become whole frames of 1/60 s, rounded to the nearest: wait 0.5 runs
                    // 30 frames, and wait 0.005 runs none.
                    int _frames = (int)Math.Round(float.Parse(_words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
                    // The loop stops early once a frame calls Application.Quit.
                    for (int i = 0; i < _frames && !Engine.m_isQuit; i++)
                    {
                        Engine.f_Frame();
                    }
                    break;
                case "state":
                    f_State();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + _line + " (tap NAME, key Escape, wait SECONDS, state)");
                    break;
            }
        }
    }

    /// <summary>
    /// Presses on the named object's centre in one frame and releases in the next.
    /// </summary>
    private static void f_Tap(string name)
    {
        // Only active objects are searched; with two of the same name, the first in the engine's
        // list wins.
        GameObject _object = Engine.f_Objects().FirstOrDefault(o => o.name == name);
        if (_object == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        Engine.f_Press(Camera.main.WorldToScreenPoint(_object.transform.position));
        Engine.f_Frame();
        // The release is skipped if the press frame quit the game; Input.mousePosition still holds
        // the pressed point for the release.
        if (!Engine.m_isQuit)
        {
            Engine.f_Release();
            Engine.f_Frame();
        }
    }

    /// <summary>
    /// Prints the time and listener volume, then one line for each active object with its position
    /// and scale, plus its sprite name and alpha, text, and collider state where it has them; the
    /// numbers use the invariant culture.
    /// </summary>
    private static void f_State()
    {
        Console.WriteLine("state at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, volume " + AudioListener.volume);
        foreach (GameObject _o in Engine.f_Objects())
        {
            string _line = "  " + _o.name + " at " + _o.transform.position + " scale " + _o.transform.localScale;
            SpriteRenderer _sprite = _o.GetComponent<SpriteRenderer>();
            if (_sprite != null)
            {
                _line += " sprite " + (_sprite.sprite == null ? "none" : _sprite.sprite.name)
                    + " alpha " + _sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture);
            }
            TextMesh _text = _o.GetComponent<TextMesh>();
            if (_text != null)
            {
                _line += " text \"" + _text.text + "\"";
            }
            BoxCollider _box = _o.GetComponent<BoxCollider>();
            if (_box != null)
            {
                _line += " collider " + (_box.enabled ? "on" : "off");
            }
            Console.WriteLine(_line);
        }
    }
}
