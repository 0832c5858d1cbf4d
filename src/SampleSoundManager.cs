using UnityEngine;

/// <summary>
/// Plays every scene's sounds. Like dominoServerManager, the first instance lives on across scene
/// loads and a later copy destroys itself.
/// </summary>
public class SampleSoundManager : Garvevik.SoundManager
{
    /// <summary>
    /// Indexed by the number PlaySE(int) gets, 0 to 39; SEList names some of them.
    /// </summary>
    public AudioClip[] seList = new AudioClip[40];
    public AudioClip[] gameSeList = new AudioClip[3];
    public AudioClip[] bgmList = new AudioClip[1];

    void Awake()
    {
        if (this != SingletonMonoBehaviour<SampleSoundManager>.Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    public void PlaySE(int num)
    {
        seSource.PlayOneShot(seList[num]);
    }

    public void PlaySE(GameSEEnum se)
    {
        seSource.PlayOneShot(gameSeList[(int)se]);
    }

    public void PlayBGM(int num, bool loop)
    {
        bgmSource.clip = bgmList[num];
        bgmSource.loop = loop;
        bgmSource.Play();
    }
}
