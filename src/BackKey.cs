/*
 * Maps the Escape key to a back action chosen by the loaded scene name: leave for a parent scene,
 * or open a quit or return-to-title popup.
 */
using UnityEngine;

public class BackKey : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// While a popup is open, Escape only plays an error sound.
			if (popUpOpening)
			{
				SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(GameSEEnum.ERROR_2);
			}
			else if (Application.loadedLevelName == "StageSelect")
			{
				SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(GameSEEnum.BACK);
				Application.LoadLevel("Title");
			}
			else if (Application.loadedLevelName == "Title")
			{
				SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(GameSEEnum.DECISION);
				GameObject.Find("TitleManager").GetComponent<GameEndPopUpManager>().PopUp();
			}
			else if (Application.loadedLevelName == "OP")
			{
				Application.LoadLevel("StageSelect");
			}
			else
			{
				// Any other scene is treated as a stage and needs an object named StageManager.
				SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE(GameSEEnum.DECISION);
				GameObject.Find("StageManager").GetComponent<TitleBackPopUpManager>().PopUp(1);
			}
		}
	}

	/// <summary>
	/// Static, so every BackKey instance reads one shared flag.
	/// </summary>
	public static bool popUpOpening = false;
}
