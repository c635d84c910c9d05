/*
 * Connects VoiceRepeater to the character. When playback of the recorded voice starts, it sets the
 * speak bool on C_Main's Animator, and when playback ends it sets listen; C_Char clears both.
 * Recording starts at 44100 Hz on the default microphone once microphone permission is granted.
 */
using UnityEngine;

public class ExampleVoiceRepeaterSprite : MonoBehaviour
{
    public C_Main mc_Main;
    private VoiceRepeater repeater;
    public Sprite[] sprites;
    public SpriteRenderer sRender;
    public GameObject hear;
    private bool init;
    public GameObject[] debugTxt = new GameObject[2];
    
    void Start()
    {
        print("init");
        Init();
    }

    void Init()
    {
        repeater = this.GetComponent<VoiceRepeater>();
        // Without microphone permission Init returns early and Update calls it again each frame,
        // so the callbacks are added only once it is granted.
        if (!Application.HasUserAuthorization(UserAuthorization.Microphone))
        {
            return;
        }
        repeater.RegisterStartListen(new VoiceRepeater.VoiceRepeaterEvent(StartListen));
        repeater.RegisterStartTalking(new VoiceRepeater.VoiceRepeaterEvent(StartTalking));
        repeater.RegisterEndTalking(new VoiceRepeater.VoiceRepeaterEvent(StopTalking));
        repeater.RegisterTalking(new VoiceRepeater.TalkEvent(Talk));
        repeater.RegisterTalkingLevelMute(new VoiceRepeater.TalkEvent(Mute));
        // null selects the default microphone.
        repeater.StartTalking(null, 44100);
        init = true;
    }

    void Update()
    {
        if (!init)
        {
            Init();
        }
    }

    void StartListen()
    {
    }

    void StartTalking()
    {
        mc_Main.ma_Char.SetBool("speak", true);
    }

    void StopTalking()
    {
        mc_Main.ma_Char.SetBool("listen", true);
    }

    /// <summary>
    /// Talk and Mute are registered but ignore the level they receive.
    /// </summary>
    void Talk(float sound)
    {
    }

    void Mute(float sound)
    {
    }
}
