/*
 * Generates a 440 Hz sine tone as interleaved stereo floats at 24000 Hz, paced by Unity's DSP
 * clock.
 */
using System;
using UnityEngine;
using ExitGames.Client.Photon.Voice;
using Random = System.Random;

internal class ToneAudioReader : IAudioReader<float>
{
    private double k;
    private long timeSamples;

    public ToneAudioReader()
    {
        // Phase step per sample in radians: 2π·440/24000 ≈ 0.1152.
        k = 2 * Math.PI * 440 / SamplingRate;
    }

    public int Channels { get { return 2; } }

    public int SamplingRate { get { return 24000; } }

    public void Dispose()
    {
    }

    public bool Read(float[] buf)
    {
        var frames = buf.Length / Channels;
        var timeSamples = (long)(AudioSettings.dspTime * SamplingRate);
        var d = timeSamples - this.timeSamples;
        // If the stored position drifts more than a quarter second (6000 samples) from the clock,
        // it resyncs to one buffer behind.
        if (Math.Abs(d) > SamplingRate / 4)
        {
            Debug.LogWarningFormat("ToneAudioReader sample time is out: {0} / {1}", this.timeSamples, timeSamples);
            d = frames;
            this.timeSamples = timeSamples - frames;
        }
        // The call returns false until a full buffer of frames has elapsed; for example, 960
        // floats are 480 frames, or 20 ms.
        if (d < frames) return false;

        int n = 0;
        for (int i = 0; i < frames; i++)
        {
            // At amplitude 0.2, each frame's sample is copied to both channels.
            var x = (float)Math.Sin(this.timeSamples++ * k) * 0.2f;
            for (int j = 0; j < Channels; j++)
            {
                buf[n++] = x;
            }
        }
        return true;
    }
}
