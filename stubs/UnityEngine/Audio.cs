// Stands in for Unity's engine: clips, sources and the listener. Nothing is heard: each play
// prints the clip's name, its sample count and its peak.
using System;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int channels;
        public int frequency;
        internal float[] m_Data;

        public int samples
        {
            get { return m_Data.Length / channels; }
        }

        public float length
        {
            get { return samples / (float)frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, channels = channels, frequency = frequency, m_Data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(m_Data, offsetSamples * channels, data, 0, Math.Min(data.Length, m_Data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, m_Data, offsetSamples * channels, Math.Min(data.Length, m_Data.Length - offsetSamples * channels));
            return true;
        }

        internal float f_Peak()
        {
            float _peak = 0;
            foreach (float _f in m_Data)
            {
                _peak = Math.Max(_peak, Math.Abs(_f));
            }
            return _peak;
        }

        /// <summary>
        /// Reads a 16-bit PCM WAV file, mono at 44100 Hz.
        /// </summary>
        internal static AudioClip f_FromWav(string name, string path)
        {
            byte[] _bytes = File.ReadAllBytes(path);
            int _at = 12;
            while (System.Text.Encoding.ASCII.GetString(_bytes, _at, 4) != "data")
            {
                _at += 8 + BitConverter.ToInt32(_bytes, _at + 4);
            }
            int _count = Math.Min(BitConverter.ToInt32(_bytes, _at + 4), _bytes.Length - _at - 8) / 2;
            float[] _data = new float[_count];
            for (int i = 0; i < _count; i++)
            {
                _data[i] = BitConverter.ToInt16(_bytes, _at + 8 + 2 * i) / 32768f;
            }
            AudioClip _clip = Create(name, _count, 1, 44100, false, false);
            _clip.SetData(_data, 0);
            return _clip;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private bool m_isPlay;
        private float m_StartTime;

        public bool isPlaying
        {
            get { return m_isPlay && Time.time < m_StartTime + clip.length; }
        }

        /// <summary>
        /// The samples played since Play.
        /// </summary>
        public int timeSamples
        {
            get { return Math.Min((int)((Time.time - m_StartTime) * clip.frequency), clip.samples); }
        }

        public void Play()
        {
            m_isPlay = true;
            m_StartTime = Time.time;
            f_Print(clip);
        }

        public void Stop()
        {
            m_isPlay = false;
            Debug.Log("stop " + (clip == null ? "" : clip.name));
        }

        public void PlayOneShot(AudioClip clip)
        {
            f_Print(clip);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            f_Print(clip);
        }

        private static void f_Print(AudioClip clip)
        {
            Debug.Log(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "play {0} samples {1} peak {2:0.000}", clip.name, clip.samples, clip.f_Peak()));
        }
    }

    /// <summary>
    /// The one device is the WAV file named by MICROPHONE_WAV: as time passes its samples are
    /// written into the looping buffer; after its end, or with no file named, it records silence.
    /// </summary>
    public static class Microphone
    {
        private static AudioClip ms_Clip;
        private static AudioClip ms_Wav;
        private static float m_StartTime;
        private static int m_Written;

        public static string[] devices
        {
            // This stub gives one fixed name, unlike Unity, which lists the machine's recording
            // devices.
            get { return new string[] { "Microphone" }; }
        }

        /// <summary>
        /// The loop argument is ignored, so the buffer always wraps, unlike Unity, which stops
        /// recording at the buffer's end when loop is false.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            string _path = Environment.GetEnvironmentVariable("MICROPHONE_WAV");
            ms_Wav = string.IsNullOrEmpty(_path) ? null : AudioClip.f_FromWav("wav", _path);
            ms_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
            m_StartTime = Time.time;
            m_Written = 0;
            return ms_Clip;
        }

        public static void End(string deviceName)
        {
            ms_Clip = null;
        }

        public static int GetPosition(string deviceName)
        {
            return ms_Clip == null ? 0 : m_Written % ms_Clip.samples;
        }

        /// <summary>
        /// Both 0: the device takes any rate.
        /// </summary>
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }

        /// <summary>
        /// Writes the samples that this frame's time brings into the looping buffer.
        /// </summary>
        internal static void f_Frame()
        {
            if (ms_Clip == null)
            {
                return;
            }
            int _until = (int)Math.Round((Time.time - m_StartTime) * ms_Clip.frequency);
            for (; m_Written < _until; m_Written++)
            {
                ms_Clip.m_Data[m_Written % ms_Clip.samples] =
                    ms_Wav != null && m_Written < ms_Wav.samples ? ms_Wav.m_Data[m_Written] : 0;
            }
        }
    }
}
