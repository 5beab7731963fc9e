// Stand-in for Photon Voice (ExitGames.Client.Photon.Voice): the interface of an audio source that fills
// sample buffers for a voice stream.
using System;

namespace ExitGames.Client.Photon.Voice
{
    public interface IAudioReader<T> : IDisposable
    {
        int Channels { get; }
        int SamplingRate { get; }
        /// <summary>Fills the buffer and returns true when enough samples are ready; false otherwise.</summary>
        bool Read(T[] buffer);
    }
}
