/*
 * Wires the title screen's buttons once the server connection finishes. After that it shows the
 * user id and app version, and keeps the sign-in button visible only while the player is not
 * authenticated. Tapping the logo or the Start button removes every button listener before
 * starting the transition, so a second tap can't start it twice. Option and Zukan open popups on
 * the same GameObject. The sign-in and achievement buttons use Unity's Social API, and a
 * successful sign-in re-reports achievements 1 to 12 that were saved as earned.
 */
using UnityEngine;
using Garvevik;
using System.Collections;
using UnityEngine.UI;

public class TitleUIManager : MonoBehaviour
{
    public Canvas canvas;

    public Button titleLogoBtn;
    public Button gameStartBtn;
    public Button optionBtn;
    public Button googlePlusBtn;
    public Button zukanBtn;
    public Button achievementBtn;

    public Text idViewer;
	private string id;
	public Text versionViewer;

    IEnumerator Start()
    {
        //サーバ情報の取得
        while (dominoServerManager.Connecting)
        {
            yield return null;
        }

        StartCoroutine(ServerAccess());

        if (titleLogoBtn != null)
        {
            titleLogoBtn.onClick.AddListener(OnTitleLogoBtnClick);
        }
        if (gameStartBtn != null)
        {
            gameStartBtn.onClick.AddListener(OnGameStartBtnClick);
        }
        if (optionBtn != null)
        {
            optionBtn.onClick.AddListener(OnOptionBtnClick);
        }
        if (googlePlusBtn != null)
        {
            googlePlusBtn.onClick.AddListener(OnGooglePlusBtnClick);
        }
        if (zukanBtn != null)
        {
            zukanBtn.onClick.AddListener(OnZukanBtnClick);
        }
        if (achievementBtn != null)
        {
            achievementBtn.onClick.AddListener(OnAchievementBtnClick);
        }
    }

    public void Update()
    {
        // Checked every frame, so the sign-in button also reacts to sign-ins started elsewhere.
        if (Social.localUser.authenticated)
        {
            googlePlusBtn.gameObject.SetActive(false);
        }
        else
        {
            googlePlusBtn.gameObject.SetActive(true);
        }
    }

    public void OnTitleLogoBtnClick()
    {
        // タイトルロゴを押したのでスタート！
        OnGameStartBtnClick();
	}

	public void OnGameStartBtnClick()
	{
        if (titleLogoBtn != null)
        {
            titleLogoBtn.onClick.RemoveAllListeners();
        }
        if (gameStartBtn != null)
        {
            gameStartBtn.onClick.RemoveAllListeners();
        }
        if (optionBtn != null)
        {
            optionBtn.onClick.RemoveAllListeners();
        }
        if (googlePlusBtn != null)
        {
            googlePlusBtn.onClick.RemoveAllListeners();
        }
        if (zukanBtn != null)
        {
            zukanBtn.onClick.RemoveAllListeners();
        }
        if (achievementBtn != null)
        {
            achievementBtn.onClick.RemoveAllListeners();
        }
		// スタートボタン押したのでゲーム始める！
		GetComponent<TitleManager>().OnStartAnimation();
	}

    void OnOptionBtnClick()
    {
        // オプションポップアップ呼び出し
		GetComponent<OptionPopUpManager>().PopUp();
    }

    void OnGooglePlusBtnClick()
    {
        // Googleログイン
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                googlePlusBtn.gameObject.SetActive(false);
                // Achievements are numbered from 1 to 12. Only those whose saved flag is 1 are
                // sent again after sign-in.
                for (int i = 1; i <= 12; ++i)
                {
                    if (SaveDataManager.GetInt("Achievement_" + i, 0) == 1)
                    {
                        DominoAchievement.ReportProgress(i);
                    }
                }
            }
            else
            {
                Native.ShowDialog("ログイン失敗", "ログインに失敗しました。", null, "CallbackNative");
            }
        });
    }

    void OnZukanBtnClick()
    {
        // Zukanのポップアップ呼び出し
		GetComponent<ZukanPopUpManager>().PopUp();
    }

    void OnAchievementBtnClick()
    {
        //ログインしてないなら、してもらう
        if (!Social.localUser.authenticated)
        {
            // If the player is not signed in, the achievements screen opens only after sign-in
            // succeeds. A failed sign-in shows a native dialog instead.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    googlePlusBtn.gameObject.SetActive(false);
					
                    // 実績画面を呼び出し
                    Social.ShowAchievementsUI();
                }
                else
                {
                    Native.ShowDialog("ログイン失敗", "ログインに失敗しました。", null, "CallbackNative");
                }
            });
        }
        else
        {
            // ログイン成功しているので実績画面へ飛ぶ
            Social.ShowAchievementsUI();
        }

    }

    //---------------------------------
	
    IEnumerator ServerAccess()
    {
        //ユーザーidのロード待ち
        while (string.IsNullOrEmpty(SaveDataManager.user_id))
        {
            yield return null;
        }
        id = SaveDataManager.user_id;
        // Splits the id into three groups of three characters, so 123456789 shows as ID: 123 456
        // 789. The id needs at least 9 characters or Substring throws, and anything past the ninth
        // character isn't shown.
        idViewer.text = "ID: " + id.Substring(0, 3) + " " + id.Substring(3, 3) + " " + id.Substring(6, 3);
		versionViewer.text = "Ver: " + Native.GetAppVersion();
	}
}
