/*
 * Tests of the voice repeater. f_Wav writes a WAV of alternating silent and tone parts, and the
 * player is given that file through MICROPHONE_WAV and hears it as microphone input in the game
 * scene that C_GameTests.k_Call opens. The tests read the "play  samples" lines the repeater
 * prints and check how many there are, their lengths and peaks, and the animator parameters around
 * each playback. One test drives VoiceRepeater in this process to check the recording rate.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The voice repeater in a game scene, hearing a WAV file through the microphone stand-in.
/// </summary>
public class C_VoiceTests
{
    /// <summary>
    /// Writes a 16-bit mono 44100 Hz WAV whose parts, in samples, are silence and a tone by turns.
    /// </summary>
    private static string f_Wav(params int[] parts)
    {
        string _path = Path.Combine(Path.GetTempPath(), "voice-" + System.Guid.NewGuid() + ".wav");
        int _count = parts.Sum();
        using (BinaryWriter _w = new BinaryWriter(File.Create(_path)))
        {
            _w.Write("RIFF".ToCharArray());
            // The RIFF size counts the 36 header bytes after this field plus 2 bytes per sample;
            // for example, 1000 samples give 2036.
            _w.Write(36 + 2 * _count);
            _w.Write("WAVEfmt ".ToCharArray());
            _w.Write(16);
            _w.Write((short)1);
            _w.Write((short)1);
            _w.Write(44100);
            // Byte rate is 44100 samples × 2 bytes = 88200, with a block of 2 bytes and 16 bits
            // per sample.
            _w.Write(88200);
            _w.Write((short)2);
            _w.Write((short)16);
            _w.Write("data".ToCharArray());
            _w.Write(2 * _count);
            for (int p = 0; p < parts.Length; p++)
            {
                for (int i = 0; i < parts[p]; i++)
                {
                    // Even parts are silence. Odd parts are a square wave of ±16384, half of full
                    // scale, flipping every 50 samples, which is why every playback reports peak
                    // 0.500.
                    _w.Write((short)(p % 2 == 0 ? 0 : (i / 50 % 2 == 0 ? 16384 : -16384)));
                }
            }
        }
        return _path;
    }

    /// <summary>
    /// The sample counts of what the repeater played back.
    /// </summary>
    private static int[] f_Playbacks(string wav, float seconds)
    {
        // Splitting "play  samples N" on single spaces leaves an empty field at index 1, so the
        // count N is at index 3.
        return f_Plays(C_Run.f_Player(C_GameTests.k_Call + "wait " + seconds, null, "en_US.UTF-8", wav)).Select(l => int.Parse(l.Split(' ')[3])).ToArray();
    }

    private static string[] f_Plays(string output)
    {
        return output.Split('\n').Where(l => l.StartsWith("play  samples ")).ToArray();
    }

    [Fact]
    public void f_RepeaterRecordsTheSpeechPlaysItBackAndListensAgain()
    {
        // The parts are 2.5 s of silence, 0.5 s of tone, 3 s of silence, 0.5 s of tone and 1 s of
        // silence, giving two utterances.
        string _wav = f_Wav(110250, 22050, 132300, 22050, 44100);
        string _out = C_Run.f_Player(C_GameTests.k_Call + "wait 9", null, "en_US.UTF-8", _wav);
        string[] _plays = f_Plays(_out);
        Assert.Equal(2, _plays.Length);
        Assert.Equal(1, C_Run.f_Count(_out, "\ndestroy \n"));
        foreach (string _play in _plays)
        {
            int _samples = int.Parse(_play.Split(' ')[3]);
            // Each playback holds the half second of tone plus at most 31 frames of 735 samples,
            // since 44100 / 60 = 735.
            Assert.InRange(_samples, 22050, 22050 + 31 * 735);
            Assert.EndsWith("peak 0.500", _play);
        }
        string _first = _out.Substring(_out.IndexOf("Rabit animator speak = True"));
        Assert.Matches("^Rabit animator speak = True\nplay  samples [0-9]+ peak 0.500\nRabit animator listen = True\n", _first);
        Assert.Contains("Rabit animator speak = False", _first);
        Assert.Contains("Rabit animator listen = False", _first);
    }

    [Fact]
    public void f_FewerThanSixLoudSamplesInARowAreNotSpeech()
    {
        // With no WAV nothing is heard; 5 loud samples give no playback and 6 give one.
        Assert.Empty(f_Playbacks("", 5));
        Assert.Empty(f_Playbacks(f_Wav(110250, 5, 88200), 5));
        Assert.Single(f_Playbacks(f_Wav(110250, 6, 88200), 5));
    }

    [Fact]
    public void f_SpeechIsHeardWhereTheCaptureWraps()
    {
        // In the frame in which the capture wraps, and at the buffer's start in the first frame
        // of listening again after a playback.
        Assert.Single(f_Playbacks(f_Wav(132000, 200, 88200), 5));
        Assert.Equal(2, f_Playbacks(f_Wav(110250, 18375, 107375, 150, 88200), 9).Length);
    }

    [Fact]
    public void f_ARequestedRateIsRecordedAndPlayedBackAtThatRate()
    {
        C_Run.f_Scene(i => { });
        GameObject _char = new GameObject("Char");
        AudioSource _source = _char.AddComponent<AudioSource>();
        VoiceRepeater _repeater = _char.AddComponent<VoiceRepeater>();
        System.Environment.SetEnvironmentVariable("MICROPHONE_WAV", f_Wav(66150, 22050, 44100));
        _repeater.StartTalking(null, 22050);
        // The variable is cleared right after StartTalking so it does not carry into later tests
        // in this process.
        System.Environment.SetEnvironmentVariable("MICROPHONE_WAV", null);
        C_Run.f_Wait(6);
        // The played clip keeps the requested 22050 Hz even though the WAV is 44100 Hz.
        Assert.Equal(22050, _source.clip.frequency);
    }

    [Fact]
    public void f_APauseShorterThanMaxLoopWithoutRecordKeepsOneRecording()
    {
        // Two 0.3 s tones (13230 samples each) with a 0.3 s gap stay one recording, at least 3 ×
        // 13230 = 39690 samples long.
        int[] _plays = f_Playbacks(f_Wav(110250, 13230, 13230, 13230, 132300), 6);
        Assert.Single(_plays);
        Assert.True(_plays[0] >= 3 * 13230);
    }
}
