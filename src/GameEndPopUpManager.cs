/*
 * Runs the quit-confirmation popup: PopUp grows the panel's height from 0 to full with iTween, and
 * Terminate shrinks it back. The guard button, the No button and Escape all lead to Terminate,
 * while Yes quits the application after a short delay. The openFlag field and the static
 * BackKey.popUpOpening always get the same value, and both change only through delayed Invoke
 * calls. This delay means Escape and the toggle in PopUp take effect only once the open animation
 * has partly played.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndPopUpManager : MonoBehaviour
{
	public CanvasRenderer gameEndPopUp;

	public Button popUpGuard;
	public Button yesBtn;
	public Button noBtn;

	bool openFlag;

    void Start()
    {
        if (popUpGuard != null)
		{
			popUpGuard.onClick.AddListener(OnPopUpGuardClick);
		}
		if (yesBtn != null)
        {
			yesBtn.onClick.AddListener(OnYesBtnClick);
        }
		if (noBtn != null)
        {
			noBtn.onClick.AddListener(OnNoBtnClick);
        }

    }

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape) && openFlag == true)
        {
            Terminate();
        }
    }

    //--------------------------------------

    public void PopUp()
    {
        if (openFlag == false)
        {
            popUpGuard.gameObject.SetActive(true);
            gameEndPopUp.gameObject.SetActive(true);
         
            // The height is forced to 0 first so the tween always starts from a collapsed panel.
            // ignoretimescale keeps the animation running while Time.timeScale is 0.
            gameEndPopUp.transform.localScale = new Vector3(gameEndPopUp.transform.localScale.x, 0f, gameEndPopUp.transform.localScale.z);
			iTween.ScaleTo(gameEndPopUp.gameObject, iTween.Hash("y", 1d, "islocal", true, "time", 0.5f, "ignoretimescale", true));
			
            // Until this fires 0.3 s later, openFlag stays false. During that time Escape does
            // nothing, and calling PopUp again restarts the open animation instead of closing the
            // popup.
            Invoke("PopUpFlag", 0.3f);
        }
        else
        {
            Terminate();
        }
    }
    //--------------------------------------

    void OnPopUpGuardClick()
    {
        Terminate();
    }

    void OnYesBtnClick()
    {
		//ゲームをしゅうりょうする
		Invoke("GameEnd", 0.5f);
    }

    void GameEnd()
    {
        //アプリケーション終了
        Application.Quit();
    }

    void OnNoBtnClick()
    {
        Terminate();
    }
    //--------------------------------------

    void Terminate()
    {
		// The panel stays active and is only scaled to zero height. Because of this, the next
		// PopUp has to reset its scale.
		iTween.ScaleTo(gameEndPopUp.gameObject, iTween.Hash("y", 0d, "islocal", true, "time", 0.3f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInQuart));
        popUpGuard.gameObject.SetActive(false);

        // The flags clear after the same 0.3 s as the shrink tween, so BackKey sees the popup as
        // open until it has fully collapsed.
        Invoke("PopEndFlag", 0.3f);
    }

    void PopUpFlag()
    {
        openFlag = true;
        BackKey.popUpOpening = openFlag;
    }

    void PopEndFlag()
    {
        openFlag = false;
        BackKey.popUpOpening = openFlag;
    }
    //--------------------------------------

}
