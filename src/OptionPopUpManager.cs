using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Option popup, opened and closed in GameEndPopUpManager's way. Its option is the sound, on or off,
/// saved as "Mute", which TitleManager applies at start.
/// </summary>
public class OptionPopUpManager : MonoBehaviour
{
	public CanvasRenderer optionPopUp;

	public Button popUpGuard;
	public Button soundOnBtn;
	public Button soundOffBtn;
	public Button closeBtn;

	bool openFlag;

	void Start()
	{
		popUpGuard.onClick.AddListener(Terminate);
		soundOnBtn.onClick.AddListener(() => { SetMute(false); });
		soundOffBtn.onClick.AddListener(() => { SetMute(true); });
		closeBtn.onClick.AddListener(Terminate);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && openFlag == true)
		{
			Terminate();
		}
	}

	public void PopUp()
	{
		if (openFlag == false)
		{
			popUpGuard.gameObject.SetActive(true);
			optionPopUp.gameObject.SetActive(true);
			optionPopUp.transform.localScale = new Vector3(optionPopUp.transform.localScale.x, 0f, optionPopUp.transform.localScale.z);
			iTween.ScaleTo(optionPopUp.gameObject, iTween.Hash("y", 1d, "islocal", true, "time", 0.5f, "ignoretimescale", true));
			Invoke("PopUpFlag", 0.3f);
		}
		else
		{
			Terminate();
		}
	}

	void SetMute(bool mute)
	{
		Garvevik.SaveDataManager.SetInt("Mute", mute ? 1 : 0);
		Garvevik.SoundManager.IsMute = mute;
		SingletonMonoBehaviour<Garvevik.SoundManager>.Instance.SetVolumeMute();
	}

	void Terminate()
	{
		iTween.ScaleTo(optionPopUp.gameObject, iTween.Hash("y", 0d, "islocal", true, "time", 0.3f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInQuart));
		popUpGuard.gameObject.SetActive(false);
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
}
