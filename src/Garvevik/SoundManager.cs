using UnityEngine;

namespace Garvevik
{
    /// <summary>
    /// IsMute is the sound setting; SetVolumeMute applies it to the BGM and SE sources.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static bool IsMute = false;

        public AudioSource bgmSource;
        public AudioSource seSource;

        public void SetVolumeMute()
        {
            bgmSource.mute = IsMute;
            seSource.mute = IsMute;
        }
    }
}
