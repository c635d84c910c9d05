using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records the child after speech is detected, then plays it back once silence lasts long enough.
/// </summary>
public class VoiceRepeater : MonoBehaviour {
	public delegate void VoiceRepeaterEvent();
	public delegate void TalkEvent(float volumen);
    /// <summary>
    /// Muestra información de debug en cada momento
    /// </summary>
    private bool isDebug = false;
    /// <summary>
    /// Indica si debe mostrar debug
    /// </summary>
    public bool IsDebug
    {
        get { return this.isDebug; }
        set { this.isDebug = value; }
    }

	private AudioSource audioSource;
	private AudioClip clip;

    /// <summary>
    /// Máximo de ciclos sin detectar sonido, para dejar de grabar
    /// </summary>
    public int maxLoopWithoutRecord = 30;
	private float[] samplesToTest;
    private List<float> data = new List<float>();
	private bool record = false;
	private bool playing = false;
    private int loopWithoutRecord = 0;
    private int posSamplesToPlay = 0;
    private float timeToStartRecord;
    private int posLastSample = 0;
	private bool start;	
    private int lastSampleLips = 0;
    private float nextAnimation = 0;
    private float endTimeToTalking = 0;

	private event VoiceRepeaterEvent startListenEvent;
	private event VoiceRepeaterEvent startTalkingEvent;
	private event VoiceRepeaterEvent endTalkingEvent;
	private event TalkEvent talkingEvent;
	private event TalkEvent talkingLevelMuteEvent;
	/// <summary>
	/// Amplitude threshold for speech; samples are in the range -1 to 1.
	/// </summary>
	public float mute = 0.008f;
    /// <summary>
    /// Si esta en false no se lanza ningún evento
    /// </summary>
	private bool readyToRecord = true;
	public float timeToListenAgain = 1; // Intervalo de tiempo máximo entre dos sonidos
    public float initialTimeToListen = 2;
    /// <summary>
    /// Tiempo que tiene que pasar como mínimo entre las animaciones de la boca
    /// </summary>
    public float timeBetweenEvents = 0.02f;
    /// <summary>
    /// Tiempo que puede permanecer grabando a la vez
    /// </summary>
    public float maxTimeTalking = 30;

    private string microphone;

	// Use this for initialization
	void Start () {
        this.audioSource = this.gameObject.GetComponent<AudioSource>();
        this.nextAnimation = 0;
	}

    //---------------------------------------
    // Public Methods
    //---------------------------------------
    /// <summary>
    /// Obtiene las posibles fuentes de audio
    /// </summary>
    public string[] GetAvailableMicrophones() {
        return Microphone.devices;
    }
    /// <summary>
    /// Para la grabación y reproducción de audio
    /// </summary>
    public void StopTalking()
    {
        this.samplesToTest = null;
        this.data = null;
        Microphone.End(this.microphone);
        this.audioSource.Stop();
        this.start = false;
    }
    /// <summary>
    /// Inicia la grabación
    /// </summary>
    /// <param name="microphone">Indica de que micrófono debe grabar</param>
    /// <param name="frequency">Frecuencia</param>
    public void StartTalking(string microphone = null, int frequency = 44100)
    {
        // An empty name is treated like null, the default device.
        if(microphone == string.Empty) {
            microphone = null;
        }
        int minFreq;
        int maxFreq;

        Microphone.GetDeviceCaps(microphone, out minFreq, out maxFreq);

        // Both caps are 0 when the device takes any rate; otherwise a value outside its range falls
        // back to 44100.
        if(maxFreq > 0 && (frequency < minFreq || frequency > maxFreq)) {
            frequency = 44100;
        }

        // A one-second looping buffer, so recording must drain it before it wraps, every frame.
        clip = Microphone.Start(microphone, true, 1 /* Tamaño del buffer de captura */, frequency);
        this.microphone = microphone;
        this.samplesToTest = new float[clip.samples * clip.channels];

        this.record = false;
        this.playing = false;
        // Not ready until initialTimeToListen passes, so the start of the session is not picked up
        // as speech.
        this.readyToRecord = false;
        this.loopWithoutRecord = 0;
        this.posSamplesToPlay = 0;
        this.posLastSample = 0;
        this.endTimeToTalking = 0;
        this.timeToStartRecord = Time.time + this.initialTimeToListen;
        this.start = true;
    }

    //---------------------------------------
    // Private Methods
    //---------------------------------------
    /// <summary>
    /// Update
    /// </summary>
	void Update () {
	    if(!this.start) {
	        return;
	    }
        this.posLastSample = Microphone.GetPosition(this.microphone); // Obtiene la posición de captura del micrófono
        clip.GetData(samplesToTest, 0);                    // Obtiene los samplers capturados por el micrófono
        this.Listen();
        if(this.record) {                                  // Si está grabando copia los samples proporcionados por el micrófono
            RecordSound();
        }
        // Mouth updates are throttled to one every timeBetweenEvents seconds.
        if(this.audioSource.isPlaying && this.nextAnimation <= Time.time) {   // Compara los samples y mueve la boca
            this.nextAnimation = Time.time + this.timeBetweenEvents;
            CheckSamplesToLips();
        }
        if(!this.audioSource.isPlaying) {     // Lanza los eventos y vuelve a activar el sistema de grabación.
            if(this.playing) {
                if(this.endTalkingEvent != null) {
                    this.endTalkingEvent();
                }
                // After playback the device waits timeToListenAgain seconds, so its own sound is
                // not recorded again.
                this.timeToStartRecord = Time.time + this.timeToListenAgain;
                playing = false;
            }
            if(Time.time > this.timeToStartRecord) {
                this.readyToRecord = true;
            }
        }
	}
    /// <summary>
    /// Copia los samples proporcionados del micrófono para reproducir lo que ha dicho el usuario
    /// </summary>
    private void RecordSound()
    {
        int len = this.samplesToTest.Length;
        // The write position has wrapped: copy the tail of the buffer first, then from 0.
        if(this.posSamplesToPlay > this.posLastSample) {
            CopySamples(this.posSamplesToPlay, len);
            this.posSamplesToPlay = 0;
        }
        CopySamples(this.posSamplesToPlay, this.posLastSample);
        this.posSamplesToPlay = this.posLastSample;
    }
    /// <summary>
    /// Guarda los samples proporcionados por el micrófono en la variable que se reproducirá posteriormente.
    /// </summary>
    /// <param name="ini">Posición inicial del array de samples</param>
    /// <param name="max">Posición máxima del array de samples</param>
    private void CopySamples(int ini, int max)
    {
        for(int i = ini; i < max; i++) {
            this.data.Add(this.samplesToTest[i]);
        }
    }
    /// <summary>
    /// Compara los samples del micrófono y de la reproducción, si los niveles son superior a <i>mute</i>, lanza los eventos <i>talkingEvent</i> y <i>talkingLevelMuteEvent</i>
    /// </summary>
    private void CheckSamplesToLips()
    {
        // The search starts at lastSampleLips, which is not reset for a new clip; if it is past
        // the new position, the loop does not run and level stays -1.
        int position = this.audioSource.timeSamples;        // Posición en el momento actual de la reproducción del micrófono
        float level = -1;                                   // Nivel máximo del sonido proporcionado por el micrófono
        for(int i = this.lastSampleLips; i < position; i++) {
            // Signed maximum, not absolute value, so only positive peaks count.
            level = Mathf.Max(level, this.data[i]);
        }
        if(level > this.mute) {
            if(this.talkingEvent != null) {
                this.talkingEvent(level);
            }
        } else {
            if(this.talkingLevelMuteEvent != null) {
                this.talkingLevelMuteEvent(level);
            }
        }
        this.lastSampleLips = position;
    }
    /// <summary>
    /// Detecta la posición del audio en la que comienza un habla
    /// </summary>
    private int CheckSpeak()
    {
        int pos;
        int max = this.samplesToTest.Length;

        // Stops detection once maxTimeTalking seconds have passed since recording began.
        if(Time.time >= this.endTimeToTalking && this.endTimeToTalking != 0) {
            return -1;
        }

        if (this.posSamplesToPlay > this.posLastSample)
        {
            pos = this.LoopCheckSpeak(this.posSamplesToPlay, max);
            // A match at index 0 is not returned here, and the search continues from the start of
            // the buffer.
            if (pos > 0) return pos;
        }
        pos = this.LoopCheckSpeak(this.posSamplesToPlay > this.posLastSample ? 0 : this.posSamplesToPlay, this.posLastSample);

        return pos;
    }
    /// <summary>
    /// Recorre las muestras evaluando si hay un posible comienzo de habla, buscando cinco evaluaciones seguidas que superen el patrón <i>mute</i>
    /// </summary>
    /// <param name="ini">Posición inicial</param>
    /// <param name="max">Posición máxima de búsqueda</param>
    private int LoopCheckSpeak(int ini, int max)
    {
        float f;
        int n = 0;
        for (int i = ini; i < max; i++)
        {
            f = Mathf.Abs(this.samplesToTest[i]);
            if (f >= this.mute)
            {
                n++;
                if (n > 5)
                {
                    return i;
                }
            }
            else
            {
                n = 0;
            }
        }
        return -1;
    }
    /// <summary>
    /// Escucha el micrófono para iniciar la grabación o para finalizarla
    /// </summary>
    private void Listen() {
        if (this.readyToRecord)
        {
            int nextSampleToPlay = this.CheckSpeak();                               // Comprueba si hay alguien hablando
            if (!this.record)
            {
                if (nextSampleToPlay >= 0)                                          // Se ha detectado que hay una persona hablando
                {
                    this.endTimeToTalking = Time.time + this.maxTimeTalking;
                    this.data = new List<float>();                                  // Reinicia los datos guardados anteriormente por la grabación
                    if (this.startListenEvent != null)
                    {
                        this.startListenEvent();
                    }
                    this.posSamplesToPlay = nextSampleToPlay;                       // Inicia la posición de los samples a la proporcionada por CheckSpeak
                    this.record = true;
                    return;
                }
                this.posSamplesToPlay = this.posLastSample;                         // No speech yet: the next search starts where this one ended
            }
            else
            {
                if (nextSampleToPlay < 0)                                           // No hay nadie hablando
                {
                    if (!this.record)
                    {
                        this.posSamplesToPlay = this.posLastSample;                 // Inicia la posición de los samples
                    }
                    else if (this.record)
                    {
                        this.loopWithoutRecord++;                                   // Solo suma si anteriormente estaba grabando y después no ha detectado a nadie hablando
                        if (this.loopWithoutRecord >= this.maxLoopWithoutRecord)        // No ha detectado ningún sonido del usuario por lo que finaliza la grabación, y da comienzo la reproducción
                        {
                            this.endTimeToTalking = 0;
                            this.record = false;
                            this.playing = true;
                            this.readyToRecord = false;
                            this.loopWithoutRecord = 0;
                            if (this.startTalkingEvent != null)
                            {
                                this.startTalkingEvent();
                            }
                            RecordSound();                                                                  // Copia los últimos samplers que faltaban por reproducirse
                            // The previous playback clip is freed before a new one is made at the recorded rate.
                            if(this.audioSource.clip != null) {
                                Destroy(this.audioSource.clip);
                            }
                            this.audioSource.clip = AudioClip.Create(string.Empty, this.data.Count, 1, this.clip.frequency, false, false);
                            this.audioSource.clip.SetData(this.data.ToArray(), 0);
                            this.audioSource.Play();                                                        // Finalmente comienza la reproducción
                        }
                    }
                }
                else
                {                                                                   // Está hablando
                    this.loopWithoutRecord = 0;                                     // Reinicia los ciclos sin detectar habla
                }
            }
        }
    }
    /// <summary>
    /// Registra el evento al que llamar cuando el micrófono empieza a grabar
    /// </summary>
	public void RegisterStartListen(VoiceRepeaterEvent callback){
		startListenEvent += callback;
	}
    /// <summary>
    /// Registra el evento al que llamar cuando empieza la reproducción
    /// </summary>
	public void RegisterStartTalking(VoiceRepeaterEvent callback){
		startTalkingEvent += callback;
	}
    /// <summary>
    /// Registra el evento al que llamar cuando ha finalizado la reproducción
    /// </summary>
	public void RegisterEndTalking(VoiceRepeaterEvent callback){
		endTalkingEvent += callback;
	}
    /// <summary>
    /// Registra el evento al que llamar en cada ciclo que compara los samples del audio
    /// </summary>
	public void RegisterTalking(TalkEvent callback){
		talkingEvent += callback;
	}
    /// <summary>
    /// Registra el evento al que llamar cuando los samples del audio que está reproduciendo es equivalente al silencio
    /// </summary>
	public void RegisterTalkingLevelMute(TalkEvent callback){
		talkingLevelMuteEvent += callback;
	}
    /// <summary>
    /// Elimina el evento al que se llama cuando el micrófono empieza a grabar
    /// </summary>
	public void UnRegisterStartListen(VoiceRepeaterEvent callback){
		startListenEvent -= callback;
	}
    /// <summary>
    /// Elimina el evento al que se llama cuando empieza la reproducción
    /// </summary>
	public void UnRegisterStartTalking(VoiceRepeaterEvent callback){
		startTalkingEvent -= callback; 
	}
    /// <summary>
    /// Elimina el evento al que se llama cuando ha finalizado la reproducción
    /// </summary>
	public void UnRegisterEndTalking(VoiceRepeaterEvent callback){
		endTalkingEvent -= callback;
	}
    /// <summary>
    /// Elimina el evento al que se llama en cada ciclo que compara los samples del audio
    /// </summary>
	public void UnRegisterTalking(TalkEvent callback){
		talkingEvent -= callback;
	}
    /// <summary>
    /// Eliminael evento al que se llama cuando los samples del audio que está reproduciendo es equivalente al silencio
    /// </summary>
	public void UnRegisterTalkingLevelMute(TalkEvent callback){
		talkingLevelMuteEvent -= callback;
	}
}
