/*
 * Shows the hint popup for the current stage. The stage number is parsed from the scene name. Each
 * hint row shows its text, the play count capped at that hint's threshold, and a blind that is
 * hidden once the threshold is reached. Start reads the stage's badge flag from SaveDataManager
 * and shows the badge images if it is set. Opening the popup clears that saved flag and hides the
 * badges. PopUp refills the description table, writes the texts, widens the panel with iTween, and
 * sets openFlag and BackKey.popUpOpening at once. Terminate plays a sound, collapses the panel and
 * hides the guard.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintPopUpManager : MonoBehaviour
{

    public CanvasRenderer hintPopUp;
	
	public Button popUpGuard;
    public Button closeBtn;

    public Text stageNo;
	public Text[] label = new Text[HINT_NUM];
	public Text[] description = new Text[HINT_NUM];
	public Text[] playNum = new Text[HINT_NUM];
    public Image[] blind = new Image[HINT_NUM];
	public Image hintBadge;
	public Image menuBadge;

    /// <summary>
    /// The minimum play counts that unlock each hint, one per row. Start overwrites whatever the
    /// inspector holds.
    /// </summary>
    public int[] playNumCondition = new int[HINT_NUM];
	
	private bool openFlag;
    private int pageNum = 1;

    public const int HINT_NUM = 3;
    private int MAX_PAGE_NUM = 20;

    /// <summary>
    /// Hint texts indexed by stage minus one and hint row. Rows 0 to 19 cover stages 1 to 20.
    /// </summary>
    string[,] descriptionData = new string[20, HINT_NUM];

    void Start()
    {
        if (popUpGuard != null)
        {
            popUpGuard.onClick.AddListener(OnpopUpGuardClick);
        }
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtnClick);
        }

        // The scene name must be a plain integer, or int.Parse throws. UpdateData later indexes
        // descriptionData with pageNum - 1, so only names from 1 to 20 work.
        pageNum = int.Parse(Application.loadedLevelName);

        // A saved value of 1 means this stage has hints the player has not yet seen. PopUp resets
        // the value to 0.
        if (Garvevik.SaveDataManager.GetInt("HINT_BADGE_" + pageNum, 0) == 1)
        {
            hintBadge.enabled = true;
			menuBadge.enabled = true;
        }
		
        playNumCondition[0] = 5;
        playNumCondition[1] = 10;
        playNumCondition[2] = 15;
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
            hintPopUp.gameObject.SetActive(true);
			popUpGuard.gameObject.SetActive(true);

            // InitData rewrites the whole table on every open, and it has to run before UpdateData
            // reads from it.
            InitData();
			UpdateData();

			// The width is set to 0 so the tween starts collapsed. The open size is 0.4 on x, not
			// 1, and easeOutBack overshoots slightly before it settles.
			hintPopUp.transform.localScale = new Vector3(0f, hintPopUp.transform.localScale.y, hintPopUp.transform.localScale.z);
			iTween.ScaleTo(hintPopUp.gameObject, iTween.Hash("x", 0.4, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));

			// Unlike the game-end popup, the flags are set right away, so Escape or a second PopUp
			// call closes the popup during its opening animation.
			openFlag = true;
			BackKey.popUpOpening = openFlag;
            Garvevik.SaveDataManager.SetInt("HINT_BADGE_" + pageNum, 0);
            hintBadge.enabled = false;
			menuBadge.enabled = false;
        }
        else
        {
            Terminate();
        }
    }

    void OnpopUpGuardClick()
    {
        Terminate();
    }

    void OnCloseBtnClick()
    {
        Terminate();
    }

    void Terminate()
    {
        // SampleSoundManager must already exist as a singleton, or closing the popup fails before
        // the tween runs.
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.Stamp);

		// The panel is only scaled to zero width and stays active. The guard is deactivated at
		// once, so taps reach the scene while the panel shrinks.
		iTween.ScaleTo(hintPopUp.gameObject, iTween.Hash("x", 0d, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
		popUpGuard.gameObject.SetActive(false);

		// The shared flag is cleared once this frame's scripts have run, so BackKey still sees the
		// popup open in the frame whose Escape closes it.
		openFlag = false;
		Invoke("PopEndFlag", 0f);
	}

	void PopEndFlag()
	{
		// Copies openFlag, which Terminate has already cleared, so this always writes false unless
		// PopUp ran again in between.
		BackKey.popUpOpening = openFlag;
	}

    void OnPopUpGuardClick()
	{
		Terminate();
	}

    void UpdateData()
    {
        // The stage number is zero-padded to two digits, so stage 7 becomes 07.
        stageNo.text = "ステージ" + pageNum.ToString().PadLeft(2, '0');
        int play_num = Garvevik.SaveDataManager.GetInt("PLAY_NUM_" + pageNum, 0);
        for (int i = 0; i < HINT_NUM; ++i)
        {
            // The count shown is capped at the threshold. With 12 plays, the rows read 5/5, 10/10
            // and 12/15.
            playNum[i].text = ((play_num > playNumCondition[i]) ? playNumCondition[i] : play_num) + "/" + playNumCondition[i];
            description[i].text = descriptionData[pageNum - 1, i];

            // The blind hides only when the count reaches or passes the threshold. With 12 plays,
            // rows 0 and 1 are uncovered and row 2 stays blind.
            if (play_num >= playNumCondition[i])
            {
                blind[i].gameObject.SetActive(false);
            }
        }
    }

    void InitData()
    {
        //ステージ01
        descriptionData[0, 0] = "なし";
        descriptionData[0, 1] = "なし";
        descriptionData[0, 2] = "なし";

        //ステージ02
        descriptionData[1, 0] = "空いているところにアイテムをおいてみよう!";
        descriptionData[1, 1] = "「どうぐ袋」から「こんぼう」をとりだそう";
        descriptionData[1, 2] = "これからたくさんのアイテムをおいていこう";

        //ステージ03
        descriptionData[2, 0] = "ドミノの上に「こんぼう」をおいてみよう!";
        descriptionData[2, 1] = "近くにおくと、勝手にドミノの真上に移動するぞ";
        descriptionData[2, 2] = "次のステージでもこの配置をつかおう!";

        //ステージ04
        descriptionData[3, 0] = "まずはドミノの上にアイテムをおいてみよう!";
        descriptionData[3, 1] = "前から3番目のドミノの上に「こんぼう」をおいてみよう!";
        descriptionData[3, 2] = "隙間に「こんぼう」をおいてみよう!";

        //ステージ05
        descriptionData[4, 0] = "かべの上に「なべのふた」をおいてみよう!";
        descriptionData[4, 1] = "Fの形のドミノはとても倒れやすいぞ!";
        descriptionData[4, 2] = "次のステージでもこの配置をつかおう!";

        //ステージ06
        descriptionData[5, 0] = "かべをこえるために「なべのふた」をつかおう!";
        descriptionData[5, 1] = "かべの上に「なべのふた」をおいてみよう!";
        descriptionData[5, 2] = "足のながいドミノは　からだの部分をねらわないと倒せないぞ";

        //ステージ07
        descriptionData[6, 0] = "すべてのアイテムを使う必要がないステージもあるぞ";
        descriptionData[6, 1] = "上の足場に「なべのふた」をおいてみよう!";
        descriptionData[6, 2] = "「なべのふた」は左はじにおくとよさそうだ";

        //ステージ08
        descriptionData[7, 0] = "回転棒をうまくつかって　足ドミノを倒してみよう!";
        descriptionData[7, 1] = "「なべのふた」を回転棒より前においてみよう!";
        descriptionData[7, 2] = "「なべのふた」をドミノの上においてみよう!";

        //ステージ09
        descriptionData[8, 0] = "このボスは大砲の玉を口にいれないと倒せないぞ";
        descriptionData[8, 1] = "大砲前のシーソーは「なべのふた」を使って…";
        descriptionData[8, 2] = "コインの上には置くことができないぞ";

        //ステージ10
        descriptionData[9, 0] = "隙間に「てつのやり」をおいてみよう!";
        descriptionData[9, 1] = "コインをとるために「なべのふた」をつかおう";
        descriptionData[9, 2] = "このように階段をのぼる配置をおぼえておこう";

        //ステージ11
        descriptionData[10, 0] = "のびるドミノを上手くつかおう";
        descriptionData[10, 1] = "「なべのふた」でコインをとる必要がありそうだ";
        descriptionData[10, 2] = "「こんぼう」で「なべのふた」をおしてあげよう!";

        //ステージ12
        descriptionData[11, 0] = "たりないところに「こんぼう」をおいてみよう!";
        descriptionData[11, 1] = "倒れると回転するドミノを上手くつかおう";
        descriptionData[11, 2] = "台座の上には「こんぼう」を1つずつのせよう!";

        //ステージ13
        descriptionData[12, 0] = "歯車のドミノは半回転すると倒せるぞ";
        descriptionData[12, 1] = "「こんぼう」は最後に使おう!";
        descriptionData[12, 2] = "「なべのふた」は最初の2匹のどちらかの上におこう!";

        //ステージ14
        descriptionData[13, 0] = "地面にいるドミノはアイテムが触れると出てくるぞ!";
        descriptionData[13, 1] = "歯車の上に１つ「なべのふた」をおいてみよう!";
        descriptionData[13, 2] = "残りの「なべのふた」で奥のドミノを倒そう!";

        //ステージ15
        descriptionData[14, 0] = "コップ形のドミノを倒そう!";
        descriptionData[14, 1] = "「なべのふた」でコップ形のドミノを倒そう!";
        descriptionData[14, 2] = "「なべのふた」は、大砲ドミノと小ドミノの間におこう!";

        //ステージ16
        descriptionData[15, 0] = "タワーの真ん中に当てよう!";
        descriptionData[15, 1] = "このままでは角度が足りない…";
        descriptionData[15, 2] = "角の生えたドミノの横だ!";

        //ステージ17
        descriptionData[16, 0] = "最初の階段をこえるには　アイテムをかさねておく必要があるぞ!";
        descriptionData[16, 1] = "最初の階段をこえるのにつかうアイテムは4つみたいだ";
        descriptionData[16, 2] = "「こんぼう」に「てつのやり」をのせると階段上のドミノを倒せるぞ!";

        //ステージ18
        descriptionData[17, 0] = "大砲の玉をボスの口にいれよう!";
        descriptionData[17, 1] = "そのために使うアイテムは「こんぼう」だ!";
        descriptionData[17, 2] = "上の大砲をうごかすのに「なべのふた」がつかえそうだ";

        //ステージ19
        descriptionData[18, 0] = "「なべのふた」は2つともドミノの上におこう!";
        descriptionData[18, 1] = "「なべのふた」をおく場所をいろいろためしてみよう!";
        descriptionData[18, 2] = "「こんぼう」は5番目のドミノの上だ!";

        //ステージ20
        descriptionData[19, 0] = "1度ダメだと思っても、何度でも挑戦しよう…!!";
        descriptionData[19, 1] = "「こんぼう」は大砲より右におこう";
        descriptionData[19, 2] = "「なべのふた」は左から4番目の…";
    }
}
