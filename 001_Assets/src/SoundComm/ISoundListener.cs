/*
 * Callback for when an audio clip stops, which says whether it was stopped manually.
 */
using UnityEngine;

namespace SoundComm
{
    public interface ISoundListener
    {
        void    OnPlayStop(AudioClip clip, bool bStopManually);
    }
}
