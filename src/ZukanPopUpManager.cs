/*
 * Shows a paged encyclopedia popup of 28 domino entries, each with a number label, name,
 * description and image, and pauses the game while it is open. PopUp opens it, or closes it if
 * already open, filling the name and description tables and animating its width from 0 to 1. The
 * back and forward buttons page through entries with wrap-around, and the guard, close button and
 * Escape key all close it through Terminate. openFlag, mirrored into BackKey.popUpOpening, stays
 * true until PopEnd runs 0.3 s after closing begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZukanPopUpManager : MonoBehaviour {

	/// <summary>
	/// Page count; pageNum runs from 1 to this value and indexes the data arrays at pageNum - 1.
	/// </summary>
	public const int MAX_PAGE_NUM = 28;
	public CanvasRenderer zukanPopUp;
	public Button popUpGuard;
	public Button closeBtn;
	public Button modoruBtn;
	public Button susumuBtn;

	public Text zukanNo;

	public RawImage dominoImage;
	public Text dominoName;
	public Text description;
	public int pageNum = 1;
	public string[] dominoNameData = new string[MAX_PAGE_NUM];
	public string[] descriptionData = new string[MAX_PAGE_NUM];
	private bool openFlag = false;

	// Use this for initialization
	void Start () {
		if (popUpGuard != null) {
			popUpGuard.onClick.AddListener (OnpopUpGuardClick);
		}
		if (closeBtn != null) {
			closeBtn.onClick.AddListener (OnCloseBtnClick);
		}
		if (modoruBtn != null) {
			modoruBtn.onClick.AddListener (OnModoruBtnClick);
		}
		if (susumuBtn != null) {
			susumuBtn.onClick.AddListener (OnSusumuBtnClick);
		}
	}
		
	void Update () {
		if ( Input.GetKeyDown(KeyCode.Escape) ) {
			if (openFlag) {
				Terminate ();
			}
		}
	}

	public void PopUp () {
		if (!openFlag) {
			// The tables are refilled on every open, so values set in the Inspector for
			// dominoNameData and descriptionData are overwritten.
			InitData ();
			UpdateData ();
			zukanPopUp.gameObject.SetActive (true);
			popUpGuard.gameObject.SetActive (true);
			// The width is collapsed to 0 first so that the tween grows it from nothing.
			zukanPopUp.transform.localScale = new Vector3(0, zukanPopUp.transform.localScale.y, zukanPopUp.transform.localScale.z);
			// ignoretimescale keeps this 0.5 s tween running after timeScale is set to 0 on the
			// next line.
			iTween.ScaleTo(zukanPopUp.gameObject, iTween.Hash("x", 1.0d, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
			Time.timeScale = 0;
			openFlag = true;
			BackKey.popUpOpening = openFlag;
		} else {
			Terminate ();
		}
	}
		
	//ポップアップ外をタップした時
	private void OnpopUpGuardClick()
	{
		Terminate ();
	}

	private void OnCloseBtnClick()
	{
		Terminate ();
	}
		
	private void OnModoruBtnClick()
	{
		pageNum--;
		// Wraps from page 1 back to page 28.
		if(pageNum < 1){
			pageNum = MAX_PAGE_NUM;
		}
		UpdateData ();
	}

	private void OnSusumuBtnClick()
	{
		pageNum++;
		// Wraps from page 28 back to page 1.
		if(pageNum > MAX_PAGE_NUM){
			pageNum = 1;
		}
		UpdateData ();
	}

	//ポップアップ終了
	private void Terminate()
	{
		SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE ((int)SEList.Stamp);
		// The popup stays active at width 0 rather than being deactivated; only the guard is
		// hidden.
		iTween.ScaleTo(zukanPopUp.gameObject, iTween.Hash("x" , 0.0d, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack,"ignoretimescale", true));
		popUpGuard.gameObject.SetActive (false);
		// timeScale is restored before Invoke, which runs on scaled time, so PopEnd fires after
		// 0.3 s to match the close tween. Until then openFlag stays true, and another PopUp call
		// closes again instead of reopening.
		Time.timeScale = 1;
		Invoke("PopEnd" , 0.3f);
	}

	private void PopEnd(){
		openFlag = false;
		BackKey.popUpOpening = openFlag;
	}

	private void UpdateData( ) {
		// The label pads the page number to two digits, so page 5 shows 05. The texture path uses
		// the unpadded number, e.g. Textures/Zukan/5, and Resources.Load returns null when no such
		// texture exists.
		zukanNo.text = "ずかんNo." + pageNum.ToString().PadLeft(2, '0');
		dominoName.text = dominoNameData [pageNum-1];
		description.text = descriptionData [pageNum-1];
		dominoImage.texture = Resources.Load<Texture2D>("Textures/Zukan/" + pageNum.ToString());
	}

	private void InitData( ) {
		// Fills indices 0 to 27, one per page, in page order.
		dominoNameData[0] = "玉ドミノ";
		dominoNameData[1] = "小ドミノ";
		dominoNameData[2] = "長ドミノ";
		dominoNameData[3] = "三角ドミノ";
		dominoNameData[4] = "四角ドミノ";
		dominoNameData[5] = "旗ドミノ";
		dominoNameData[6] = "Fドミノ";
		dominoNameData[7] = "Sドミノ";
		dominoNameData[8] = "Kドミノ";
		dominoNameData[9] = "Nドミノ";
		dominoNameData[10] = "Aドミノ";
		dominoNameData[11] = "Hドミノ";
		dominoNameData[12] = "Tドミノ";
		dominoNameData[13] = "Lドミノ";
		dominoNameData[14] = "足ドミノ";
		dominoNameData[15] = "歯車ドミノ";
		dominoNameData[16] = "椀ドミノ";
		dominoNameData[17] = "伸ドミノ";
		dominoNameData[18] = "大砲ドミノ";
		dominoNameData[19] = "羽ドミノ";
		dominoNameData[20] = "土竜ドミノ";
		dominoNameData[21] = "大ドミノ";
		dominoNameData[22] = "六角ドミノ";
		dominoNameData[23] = "標識ドミノ";
		dominoNameData[24] = "大ドミノ";
		dominoNameData[25] = "六角ドミノ";
		dominoNameData[26] = "標識ドミノ";
		dominoNameData[27] = "魔王ドミノ";

		descriptionData [0] = "0-0の目が書かれたドミノ。小さな頃は椀ドミノと、大きくなったら大砲ドミノと行動を共にする。";
		descriptionData [1] = "1-0の目が書かれたドミノ。角が生えたり、3匹以上で合体したり、目の数が上がることを夢見ている。";
		descriptionData [2] = "1-1の目が書かれたドミノ。長くなることで倒れにくくなることを知った小ドミノが変化した。大きいわけではない。";
		descriptionData [3] = "2-0の目が書かれたドミノ。いつも誰かに乗り、上から落ちてくるものを受け流す。ついでに自身も倒れてしまうのが難点。";
		descriptionData [4] = "2-1の目が書かれたドミノ。倒されない、という意味では最も正解に近い。しかし自分で歩くこともできなくなり、いつも誰かの頭に乗っている。";
		descriptionData [5] = "2-2の目が書かれたドミノ。小ドミノがめざす、1つの終着点。他のドミノを引き連れる、指揮官。";
		descriptionData [6] = "3-0の目が書かれたドミノ。倒れそうになったところを、棘ドミノ達が助けてくれた。それ以来、こう。";
		descriptionData [7] = "3-1の目が書かれたドミノ。どうすれば強いドミノになれるかを話し合い、試行錯誤した結果の1つ。彼らはまだスタート地点に立ったばかり。";
		descriptionData [8] = "3-2の目が書かれたドミノ。寄り添うことで安定感を増した小ドミノ達。どうすれば倒れないかを知っている形だ。";
		descriptionData [9] = "3-3の目が書かれたドミノ。近くに居すぎると、自然と小ドミノ達はくっつくらしい。足を上げているわけではないようだが、なぜこうくっついた。";
		descriptionData [10] = "4-0の目が書かれたドミノ。支えあうことを学んだ小ドミノ達。シンメトリーになることが、彼らの美学。";
		descriptionData [11] = "4-1の目が書かれたドミノ。手と手を取り合うことで、強さをてに入れた小ドミノ達。対称性こそ安定感であると信じて疑わない。";
		descriptionData [12] = "4-2の目が書かれたドミノ。傾く事を知らず、そして誰かを支えたいという願いが形になったドミノ。上部が大きいと、倒れやすいという傾向がある。";
		descriptionData [13] = "4-3の目が書かれたドミノ。ちょっとやそっとじゃ倒れない身体をてに入れた。しかし、左側が欠けているようにも見える。";
		descriptionData [14] = "4-4の目が書かれたドミノ。転がる玉に倒される仲間を見て、足を生やそうと決意した。倒れやすくなったのは、言うまでもない。";
		descriptionData [15] = "5-0の目が書かれたドミノ。おうとつが出てきた大きな玉ドミノ。目がまわらないように訓練中。";
		descriptionData [16] = "5-1の目が書かれたドミノ。小さな玉ドミノを運ぶことに適した形をしている。あやまって溢したが最後、小さなドミノ達はとてもやんちゃである。";
		descriptionData [17] = "5-2の目が書かれたドミノ。倒れるのはいい、だが崖下に落ちるのは嫌だ。そんな長ドミノが行き着いた、限界をも知らぬ境地。";
		descriptionData [18] = "5-3の目が書かれたドミノ。進化の枠から外れた、突然変異の姿。しかしいまいち使い方をわかっていない様子。";
		descriptionData [19] = "5-4の目が書かれたドミノ。足ドミノと着想は同じだが、彼は空中に居ることをめざした。ゆっくりとジャンプができる程度でも、彼は夢に近づいた。";
		descriptionData [20] = "5-5の目が書かれたドミノ。いわゆるトラップとして生きる彼は、常に地中で待機する。ゆえに地表に出たが最後、そのまぶしさで気を失ってしまう。";
		descriptionData [21] = "6-0の目が書かれたドミノ。大きく、より大きくと望んだ足ドミノが、ついに6の目に到達。しかし初心を忘れてしまい、足元がお留守に。";
		descriptionData [22] = "6-1の目が書かれたドミノ。動けずとも強さを求めた四角ドミノが、辺の数を増やした。たしかに倒れにくいが、その弱点は浮き彫りに。";
		descriptionData [23] = "6-2の目が書かれたドミノ。臆病な性格からか、倒されない形よりも倒されない場所を選んだ。勇者通行止め。";
		descriptionData [24] = "6-3の目が書かれたドミノ。ドミノが足に当たって倒されたなら、味方なんていらない。孤独は強さでも、強さは孤独ではない。";
		descriptionData [25] = "6-4の目が書かれたドミノ。六角形という形を捨ててでも、強さにこだわった。彼にとって強さとは、目の数と威圧感である。";
		descriptionData [26] = "6-5の目が書かれたドミノ。部下である小ドミノをつれてやってきた。しかし、やはり小部屋にこもっている。直接は戦わない主義。";
		descriptionData [27] = "6-6の目が書かれたドミノ。全てのドミノを従える魔王。世界のすべてをドミノに変えて、究極のドミノ倒しをもくろむ。はじまりは、もちろん自身。";
	}
}
