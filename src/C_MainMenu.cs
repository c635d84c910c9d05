/*
 * Drives the main menu scene. Start initialises the shared services once per app run, builds the
 * game-type-to-scene map, restores the level-select layout when returning from a game, and loads
 * the locale's audio clips. Each frame a mouse press raycasts into the scene. A 'menu' collider is
 * remembered and acted on at release through f_ButClick, while a 'GameType' collider starts
 * c_NaborNum, which plays the shuffled number clips and then mac_Gudok before loading the mapped
 * scene. The static fields m_StartCount, m_Time and m_isGameReturn survive scene reloads, so their
 * values carry across visits to this menu.
 */
using UnityEngine;
using System.Collections;
using Ralvoro.Google.Billing;
using System.Collections.Generic;
using Ralvoro;
using Ralvoro.Admob;

public class C_MainMenu : MonoBehaviour
{
    public C_RateUs mc_Rate;
    public Animator ma_Phone;

    public c_border mc_bL;
    public c_border mc_bR;

    /// <summary>
    /// Holds the button pressed on mouse down. It is handled and cleared on mouse up, so a release
    /// with no earlier press on a 'menu' collider does nothing.
    /// </summary>
    C_ButtonType mc_ButType;
    private C_GameType mc_GameType;

    /// <summary>
    /// Filled by f_SetDictinary and read by f_LoadLevel. A type missing from it makes the lookup
    /// throw KeyNotFoundException.
    /// </summary>
    public Dictionary<C_Enums.GameType, int> md_Game = new Dictionary<C_Enums.GameType, int>();

    /// <summary>
    /// Static, so it keeps its value across scene loads. When true, f_CheckWinReturn opens the menu
    /// directly in the level-select layout.
    /// </summary>
    public static bool m_isGameReturn = false;

    public C_Zatemnenie mc_Zatemnenie;

    public C_SoundCheck mc_SoundCheck;

    public C_Move mc_Move;

    public AudioClip mac_Gudok;
    public AudioSource ma_mainTheme;

    public AudioClip mac_Play;
    public AudioClip mac_Button;


    /// <summary>
    /// Clips are played in the order given by ml_count. Every ml_count entry must be a valid index
    /// into this list, and ml_count needs at least as many entries as this list, because c_NaborNum
    /// reads ml_count[_i] for each _i below ml_Number.Count.
    /// </summary>
    public List<AudioClip> ml_Number = new List<AudioClip>();
    public List<int> ml_count = new List<int>();
    private int m_curentChar = -1;

    /// <summary>
    /// Filled by f_LoadCharName from the Resources folder named after the current locale.
    /// </summary>
    private List<AudioClip> ml_CharName = new List<AudioClip>();

    public static C_Enums.Local me_Locale;

    /// <summary>
    /// Time of the first menu Start, or of the last interstitial shown; f_StartInter measures the
    /// 90 second gap from it.
    /// </summary>
    public static float m_Time;
    public static int m_StartCount;
    void Start()
    {
        me_Locale = C_Locale.f_GetLang();

        mc_Rate.f_Start();

        // m_StartCount is static and incremented here, so this block runs only on the first menu
        // load of the process and not on returns from a game.
        if (m_StartCount == 0)
        {
            print("fs");
            m_Time = Time.time;
            m_StartCount++;
            GAB.f_Track_Session(true);
            GAB.f_Track_ScreenMain();
            ManagerGoogle.f_BillingInit();
            ManagerGoogle.f_ServiceInit();
            ManagerGoogle.f_ServiceStart();

            // The "admob" preference defaults to 1 on first run. Any other value skips
            // interstitial and banner init, yet f_InterLoad below still runs.
            if (!PlayerPrefs.HasKey("admob"))
            {
                PlayerPrefs.SetInt("admob", 1);
            }
            if (PlayerPrefs.GetInt("admob") == 1)
            {

                ManagerGoogle.f_InterInit();
                ManagerGoogle.f_BannerInit();

            }
            ManagerGoogle.f_InterLoad();

        }

        mc_bL.f_Start();
        mc_bR.f_Start();

        f_SetDictinary();

        // Must run before f_CheckWinReturn, which reads the tmpLeft and tmpRight positions this
        // call computes.
        mc_Move.f_Start();
        f_CheckWinReturn();

        f_LoadCharName();

        mc_Zatemnenie.f_StarScene();
    }

    void Update()
    {
        f_Click(); // click Button
    }

    private void f_Click()
    {
        // On Android the back key arrives as Escape, so it quits the app here.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetMouseButtonDown(0))
        {
            f_GetItem();
        }
        // The click fires on release whatever the pointer is over by then. The ButtonType comes
        // from the scale-up started on the stored button.
        if (Input.GetMouseButtonUp(0))
        {
            if (mc_ButType != null)
            {
                f_ButClick(mc_ButType.f_StartScaleUp());
                mc_ButType = null;
            }
            else if (mc_GameType != null)
            {
                mc_GameType = null;
            }
        }
    }

    private void f_GetItem()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Only colliders within 50 units of the camera are hit. The two tag checks are
        // independent, and each expects the matching component on the hit object.
        if (Physics.Raycast(ray, out hit, 50f))
        {
            if (hit.collider.CompareTag("menu"))
            {
                mc_ButType = hit.collider.GetComponent<C_ButtonType>().f_StartScaleDown();
            }
            if (hit.collider.CompareTag("GameType"))
            {
                ManagerGoogle.f_InterLoad();
                ma_mainTheme.Stop();
                StartCoroutine(c_NaborNum(hit.collider.GetComponent<C_GameType>().f_GetType()));
            }
        }
    }

    private void f_ButClick(C_Enums.ButtonType me_But)
    {
        switch (me_But) // проверка кнопок
        {
            // Back does not quit. It ends the tracked session and hands over to the rate prompt's
            // attempt logic.
            case C_Enums.ButtonType.eBack:
                {
                    this.audio.PlayOneShot(mac_Button);
                    GAB.f_Track_Session(false);
                    mc_Rate.f_ShowAtempt();
                }
                break;
            // Returns to the main layout: the banner moves to the top and hides, c_MoveOn shows it
            // again when its animation ends, and the main theme restarts.
            case C_Enums.ButtonType.eMenu:
                {
                    this.audio.PlayOneShot(mac_Button);
                    f_SetBanerUP(true);
                    f_HideBaner(true);
                    mc_Move.f_Move(true);
                    ma_mainTheme.Play();
                }
                break;
            case C_Enums.ButtonType.eMoney:
                {
                    Application.OpenURL("market://details?id=com.example.phonepro");
                    this.audio.PlayOneShot(mac_Button);
                }
                break;
            // Opens level select: the banner moves to the bottom and hides until c_MoveOff
            // finishes and shows it.
            case C_Enums.ButtonType.ePlay:
                {
                    this.audio.PlayOneShot(mac_Play);
                    f_SetBanerUP(false);
                    f_HideBaner(true);
                    mc_Move.f_Move(false);
                }
                break;
            case C_Enums.ButtonType.eOBTAVEL:
                {
                    this.audio.PlayOneShot(mac_Button);
                    ManagerGoogle.f_AssessYourSite();
                }
                break;
            case C_Enums.ButtonType.eRate:
                {
                    C_RateUs.f_IsWillRate();
                    this.audio.PlayOneShot(mac_Button);
                    ManagerGoogle.f_AssessYourGoogle();
                }
                break;
            case C_Enums.ButtonType.eSound:
                {
                    this.audio.PlayOneShot(mac_Button);
                    mc_SoundCheck.f_soundCheck();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Loads by build index. For example, a type cast from 3 maps to scene 5 under f_SetDictinary.
    /// </summary>
    void f_LoadLevel(C_Enums.GameType GameType)
    {
        Application.LoadLevel(md_Game[GameType]);
    }

    void f_SetDictinary()
    {
        // Maps game type i to scene index i + 2, skipping the last enum value, so with 7 values
        // types 0..5 go to scenes 2..7. Assumes the enum values run 0,1,2,... with no gaps.
        int _lenght = System.Enum.GetValues(typeof(C_Enums.GameType)).Length;
        // Uses Add, so a second call on the same instance would throw on duplicate keys. md_Game
        // is an instance field, so each scene load starts empty.
        for (int i = 0; i < _lenght - 1; i++)
        {
            md_Game.Add((C_Enums.GameType)i, i + 2);
        }
    }

    /// <summary>
    /// Without a return, the level-select sprites are made transparent and the level colliders are
    /// disabled, leaving the main layout. After a return, the end state of C_Move.c_MoveOff is set
    /// at once without animation: buttons off-screen, Play collider off, m_Pro one unit lower, and
    /// the banner shown.
    /// </summary>
    private void f_CheckWinReturn()
    {
        if (!m_isGameReturn)
        {
            mc_Move.m_LevelSet.color = new Color(1, 1, 1, 0);
            mc_Move.m_Phone.color = new Color(1, 1, 1, 0);
            mc_Move.f_BoxCol(false);
        }
        else
        {
            f_HideBaner(false);
            mc_Move.m_LevelSet.color = new Color(1, 1, 1, 1);
            mc_Move.m_Phone.color = new Color(1, 1, 1, 1);
            mc_Move.m_back.color = new Color(1, 1, 1, 1);
            mc_Move.f_BoxCol(true);


            print(mc_Move.tmpLeft);
            mc_Move.m_leftButton.transform.position = mc_Move.tmpLeft;
            mc_Move.m_RightButton.transform.position = mc_Move.tmpRight;
            mc_Move.m_Play.GetComponent<BoxCollider>().enabled = false;

            mc_Move.m_Pro.transform.position =
                new Vector3(mc_Move.m_Pro.transform.position.x,
                    mc_Move.m_Pro.transform.position.y - 1,
                    mc_Move.m_Pro.transform.position.z);
        }
    }

    /// <summary>
    /// Example with three 0.4 s number clips: about 1.2 s of digits, a 0.5 s pause, then mac_Gudok
    /// plays twice (_i goes to 1, passes 1 &lt;= rand, goes to 2, stops), each time followed by its
    /// length plus 1.5 s, and then the scene loads. The first do-while runs at least once, so an
    /// empty ml_Number throws.
    /// </summary>
    IEnumerator c_NaborNum(C_Enums.GameType me_Char)
    {
        // Sets the Animator bool parameter named "ma_Phone" on ma_Phone.
        ma_Phone.SetBool("ma_Phone", true);
        mc_Zatemnenie.GetComponent<BoxCollider>().enabled = true;
        f_ChaosSorting();
        int _i = 0;
        do
        {
            this.audio.clip = ml_Number[ml_count[_i]];
            this.audio.Play();
            yield return new WaitForSeconds(this.audio.clip.length);
            _i++;
        } while (_i < ml_Number.Count);
        yield return new WaitForSeconds(0.5f);

        int rand = 1;
        this.audio.clip = mac_Gudok;
        _i = 0;
        do
        {
            _i++;
            this.audio.Play();
            yield return new WaitForSeconds(this.audio.clip.length + 1.5f);
        } while (_i <= rand);

        f_LoadLevel(me_Char);

        yield return null;
    }

    /// <summary>
    /// Shuffles by 100 swaps of two distinct random positions (Random.Range with int arguments
    /// excludes the max). ml_count needs at least two entries, because the inner loop repeats until
    /// it draws an index different from ua.
    /// </summary>
    void f_ChaosSorting()
    {
        int a, b, ua;
        int _v = 0;
        for (int z = 0; z < 100; z++)
        {
            ua = Random.Range(0, ml_count.Count);
            do
            {
                _v = Random.Range(0, ml_count.Count);
            } while (_v == ua);
            a = ml_count[ua];
            b = ml_count[_v];
            ml_count[ua] = b;
            ml_count[_v] = a;
        }

        for (int i = 0; i < ml_count.Count; i++)
        {
            print(ml_count[i]);
        }
    }

    private void f_LoadCharName()
    {
        // Loads every AudioClip under a Resources folder named exactly as the locale enum value,
        // in the order Resources.LoadAll returns them.
        AudioClip[] _audio = Resources.LoadAll<AudioClip>(me_Locale.ToString());
        for (int i = 0; i < _audio.Length; i++)
        {
            ml_CharName.Add(_audio[i]);
        }
        print(ml_CharName.Count);
    }


    /// <summary>
    /// True hides the banner and false shows it.
    /// </summary>
    public static void f_HideBaner(bool ishide)
    {
        if (ishide)
        {
            ManagerGoogle.f_BannerHide();
        }
        else if (!ishide)
        {
            ManagerGoogle.f_BannerShow();
        }

    }

    /// <summary>
    /// Sets the shared position field first, because f_BannerPosition applies whatever
    /// M_BANNER_POSITION holds.
    /// </summary>
    public static void f_SetBanerUP(bool b)
    {
        if (b)
        {
            print("up");
            ManagerGoogle.M_BANNER_POSITION = Banner.BannerPosition.PositionType.TopCenter;
            ManagerGoogle.f_BannerPosition();

        }
        else
        {
            print("down");
            ManagerGoogle.M_BANNER_POSITION = Banner.BannerPosition.PositionType.DownCenter;
            ManagerGoogle.f_BannerPosition();
        }
    }

    public static void f_StartInter()
    {
        print(m_Time + 20 + "<><><>" + Time.time);
        // Shows an interstitial only after more than 90 seconds. Example: m_Time 10 and Time.time
        // 101 shows one, sets m_Time to 101, and preloads the next.
        if (m_Time + 90 < Time.time)
        {
            print("startInit");
            ManagerGoogle.f_InterShow();
            m_Time = Time.time;
            ManagerGoogle.f_InterLoad();
        }
    }
}
