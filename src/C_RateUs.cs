/*
 * Shows a rate prompt and counts launches in PlayerPrefs. f_Start sets localized labels and
 * increments the launch counter. f_ShowAtempt then slides the prompt in if the counter is exactly
 * 2 and the rate-button flag is unset; otherwise it quits. While this component is enabled, Update
 * handles taps on the two prompt buttons: a press scales the button down through buttonScale and
 * then opens the store page or quits, and the release restores the button's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_RateUs : MonoBehaviour
{
    [HideInInspector]
    public const string k_Rate = "RateUs";
    /// <summary>
    /// Key whose stored value 666 marks that the rate button was pressed.
    /// </summary>
    public const string k_RateButton = "RateButton";
    public List<AudioClip> ml_Clip = new List<AudioClip>();
    private AudioClip m_CurentClip;
    /// <summary>
    /// The two prompt buttons. _Mgla turns off both colliders while the prompt moves and turns them
    /// on again at its end.
    /// </summary>
    public List<BoxCollider> ml_buttonList = new List<BoxCollider>();
    private Ray m_ray;
    private RaycastHit m_RayCastHit;
    /// <summary>
    /// Collider that _Mgla turns on when the prompt is shown.
    /// </summary>
    public BoxCollider m_BoxCollBlock;
    /// <summary>
    /// Fog overlay whose alpha rises while the prompt slides in.
    /// </summary>
    public SpriteRenderer msr_Mgla;
    public GameObject ms_RateUs;
    public TextMesh mt_Label0;
    public TextMesh mt_Label1;
    /// <summary>
    /// The button pressed last, kept so that the mouse-up branch can restore its scale.
    /// </summary>
    private buttonScale mc_ButtonScale;
    /// <summary>
    /// True between a press on a prompt button and the next mouse release.
    /// </summary>
    private bool m_buttonRateIsPress;
    //----------------------------------------
    // Public
    //----------------------------------------
    public void f_Start()
    {
        f_setTheLabel();
        f_setStartRate();
    }

    void Update()
    {
        f_Click();
    }

    //---------------------------------------
    // Private Methods
    //---------------------------------------

    // Для нажатия
    private void f_Click()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_RayCastHit, 50))
            {
                if (m_RayCastHit.collider.CompareTag("Rate_Ok"))
                {
                    // GetComponent is used without a null check, so every collider tagged Rate_Ok
                    // or Rate_Exit needs a buttonScale.
                    mc_ButtonScale = m_RayCastHit.collider.GetComponent<buttonScale>().f_ButtonDown();
                    m_buttonRateIsPress = true;

                    Application.OpenURL("market://details?id=com.talvelin.babyphoneFREE");
                }
                if (m_RayCastHit.collider.CompareTag("Rate_Exit"))
                {
                    mc_ButtonScale = m_RayCastHit.collider.GetComponent<buttonScale>().f_ButtonDown();
                    m_buttonRateIsPress = true;

                    Application.Quit();
                }
            }
        }
        // The release restores whichever button was pressed, even if the pointer has moved off it.
        if (Input.GetMouseButtonUp(0) && m_buttonRateIsPress)
        {
            mc_ButtonScale.f_buttonUp();
            m_buttonRateIsPress = false;
        }
    }

    /// <summary>
    /// Sets both labels and the voice clip from C_MainMenu.me_Locale. RUS, FRA, PORT and ISP use
    /// clips 3, 1, 2 and 4; every other handled locale uses clip (int)ENG, which is 0. So ml_Clip
    /// needs at least five entries. If the locale matches no branch, as with none, the labels and
    /// clip keep their previous values.
    /// </summary>
    private void f_setTheLabel()
    {
        if (C_MainMenu.me_Locale == C_Enums.Local.RUS)
        {
            mt_Label0.text = "Тебе Понравилась игра?!";
            mt_Label1.text = "Оцени её!!!";
            m_CurentClip = ml_Clip[3];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.ENG)
        {
            mt_Label0.text = "Did you like the game?!";
            mt_Label1.text = "Please, rate it!!!";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.CHE)
        {
            mt_Label0.text = "Líbila se vám hra ?!";
            mt_Label1.text = "Prosím, hodnotit ji !!!";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.CHI)
        {
            print("chi");
            mt_Label0.text = "你喜歡的遊戲？!";
            mt_Label1.text = "請評分！";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.DAU)
        {
            mt_Label0.text = "Kunne du lide spillet ?!";
            mt_Label1.text = "Please, bedømme det !!!";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.FRA)
        {
            mt_Label0.text = "Avez-vous aimé le jeu ?!";
            mt_Label1.text = "Se il vous plaît, noter !!!";
            m_CurentClip = ml_Clip[1];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.GER)
        {
            mt_Label0.text = "Hat Dir das Spiel ?!";
            mt_Label1.text = "Bitte bewerten Sie es !!!";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.GRES)
        {
            mt_Label0.text = "Μήπως σας αρέσει το παιχνίδι ?!";
            mt_Label1.text = "Παρακαλώ, να το αξιολογήσουν !!!";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.ISP)
        {
            mt_Label0.text = "¿Te gustó el juego ?!";
            mt_Label1.text = "Por favor, clasificaría !!!!!!";
            m_CurentClip = ml_Clip[4];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.ITAL)
        {
            mt_Label0.text = "Ti è piaciuto il gioco ?!";
            mt_Label1.text = "Per favore, vota it !!!";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.POL)
        {
            mt_Label0.text = "Czy lubisz gry ?!";
            mt_Label1.text = "Proszę, oceń go !!!";
            m_CurentClip = ml_Clip[(int)C_Enums.Local.ENG];
        }
        if (C_MainMenu.me_Locale == C_Enums.Local.PORT)
        {
            mt_Label0.text = "Você gostou do jogo ?!";
            mt_Label1.text = "Por favor, avaliá-lo !!!";
            m_CurentClip = ml_Clip[2];
        }
    }

    // Корутина для Мглы

    IEnumerator 	_Mgla(bool _MglaSwich)
    {
        // The labels are set again here so that the clip matches the current locale before it
        // plays.
        f_setTheLabel();
        // this.audio is Unity's legacy shortcut to the AudioSource on this object.
        this.audio.PlayOneShot(m_CurentClip);
        ml_buttonList[0].enabled = false;
        ml_buttonList[1].enabled = false;
        m_BoxCollBlock.enabled = true;
        if (_MglaSwich)
        {
            // The loop ends only when y is exactly 0. MoveTowards lands exactly on its target, so
            // the loop does end. At 10 units per second, a prompt starting at y = 5 arrives in
            // about 0.5 s, while the fog alpha climbs 0.5 per second, reaching about 0.25 in that
            // time.
            while (this.ms_RateUs.transform.position.y != 0)
            {
                msr_Mgla.color += new Color(0, 0, 0, 1 * Time.deltaTime * 0.5f);
                ms_RateUs.transform.position = Vector3.MoveTowards(ms_RateUs.transform.position, new Vector3(0, 0, ms_RateUs.transform.position.z), Time.deltaTime * 10);
               
                yield return null;
            }
        }
                // The buttons are re-enabled even when _MglaSwich is false, in which case nothing
                // moves.
                ml_buttonList[0].enabled = true;
                ml_buttonList[1].enabled = true;
     }


    //----------------------
    // рейттинг
    // ---------------------
    public static void f_setStartRate()
    {
        // A missing counter reads as -1 and is reset to 0. The second check then always passes and
        // adds one, so the first launch stores 1 and the second stores 2.
        if (f_GetKey(k_Rate) < 0)
        {
            f_SetKey(k_Rate, 0);
        }
        if(f_GetKey(k_Rate) >= 0)
        {
            int _value = f_GetKey(k_Rate);
            _value++;
            f_SetKey(k_Rate, _value);
           
        }
    }

    public static void f_IsWillRate()// Значит нажал на кнопку и с его точки зрения рейттинг сделан осталось только проверить
    {
       // 666 is the value f_ShowAtempt checks to stop showing the prompt.
       f_SetKey(k_RateButton, 666);
    }

    public void f_ShowAtempt()// Проверка показывать рейттинг или не
    {
        print(f_GetKey(k_Rate));
        // The prompt shows only on the launch where the counter equals 2. On later launches the
        // counter is 3 or more, so this branch reports through GAB.f_Track_Session(false) and
        // quits.
        if ((f_GetKey(k_Rate) == 2)&&(f_GetKey(k_RateButton) != 666))
        {
            print("show");
            // Enables the C_RateUs on the prompt object so that its Update starts handling taps.
            ms_RateUs.GetComponent<C_RateUs>().enabled = true;
            StartCoroutine(_Mgla(true));
             
         }
        else
        {
            GAB.f_Track_Session(false);
            Application.Quit();
        }
    }

    // Для записи ключа реттинга
    public static int f_SetKey(string _key, int _value)
    {
        // Stores the int and hands the same value back.
        PlayerPrefs.SetInt(_key, _value);
        return _value;
    }

    /// <summary>
    /// Returns -1 when the key is absent; f_setStartRate treats any negative value as unset.
    /// </summary>
    public static int f_GetKey(string _key)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetInt(_key);
        }
        else
        {
            return -1;
        }
    }
}
