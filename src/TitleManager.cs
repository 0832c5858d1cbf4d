/*
 * Starts the title scene. It sets time scale to normal, applies the saved mute setting, and starts
 * the BGM after 0.5 s. It then waits for a user id and an install id before sending conversion and
 * session events and showing a banner and a popup ad. OnStartAnimation plays the start animation
 * and the transition, and OnTransitionComplete loads the stage-select scene.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour
{
    const string ZUCKS_MEDIA_ID = "YOUR_ZUCKS_MEDIA_ID";
    public EMTransition transition;
    public AdViewPromise[] promise = new AdViewPromise[2];

    IEnumerator Start()
    {
        // Time scale is reset in case a previous scene left the game paused.
        Time.timeScale = 1.0f;

        //サウンドフラグのロード
        if (Garvevik.SaveDataManager.GetInt("Mute", 0) == 1)
        {
            // Both branches call SetVolumeMute, which applies the IsMute value set just before it.
            Garvevik.SoundManager.IsMute = true;
            SingletonMonoBehaviour<Garvevik.SoundManager>.Instance.SetVolumeMute();
        }
        else
        {
            Garvevik.SoundManager.IsMute = false;
            SingletonMonoBehaviour<Garvevik.SoundManager>.Instance.SetVolumeMute();
        }

        Invoke("DelayFunc", 0.5f);
        // No popup is open when the title scene starts, so BackKey's shared flag is cleared.
        BackKey.popUpOpening = false;

        // Polls once per frame until SaveDataManager has a user id. Nothing after this runs if one
        // never appears.
        while(string.IsNullOrEmpty(Garvevik.SaveDataManager.user_id))
        {
			yield return null;
		}
        string viewerId = Garvevik.SaveDataManager.user_id;
        OmotePlugin.SendConversion(viewerId);
        OmotePlugin.SendSession();
        while(string.IsNullOrEmpty(OmotePlugin.getInstallIdLocal()))
        {
			yield return null;
		}
        // The banner goes in slot 0, which is the only ad that OnDestroy removes.
        promise[0] = OmotePlugin.ShowAdAutoSize("BANNER", "TOP", 3, 1);
        promise[ 1] = OmotePlugin.ShowAdAutoSize("POPUP", string.Empty, 1, 1);
    }

    void OnDestroy()
    {
        if (promise[0] != null)
        {
            promise[0].remove();
        }
    }

    //------------------------------

    void DelayFunc()
    {
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlayBGM(0, true);
    }

    //------------------------------

    public void OnStartAnimation()
    {
        GameObject.Find("GameStartImage").GetComponent<Animator>().SetBool("isTouched", true);
        // Moving the transition to the last sibling makes it draw above every other UI element
        // under the same parent.
        transition.transform.SetAsLastSibling();
        transition.Play();
    }

    public void OnTransitionComplete()
    {
        Application.LoadLevel("StageSelect");
    }
}
