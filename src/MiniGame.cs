/*
 * A card-guessing bonus round. Start looks up the UI by object name, hides the result panels and
 * card buttons, and shows either the start button or the gem button depending on the chances left.
 * OnClick routes button presses by index. Starting, retrying or paying a gem sets FlipIn, and
 * Update then runs a chain of per-frame animations: flip to the card back, shuffle, then
 * RefreshTarget deals the round. Picking a card makes Update reveal it, and ShowWin or ShowLose
 * settles the round. Chances, wins, gems and play count persist in GameDataManager.gameData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MiniGame : MonoBehaviour {
	/// <summary>
	/// tIcon is indexed by target (0 or 1). tCard[0] is the card back shown after the flip, and
	/// tCard[1] and tCard[2] are the faces a card can reveal.
	/// </summary>
	public Sprite[] tIcon;
	public Sprite[] tCard;
	/// <summary>
	/// Prefab cloned by FallCoins for the coin rain after a win.
	/// </summary>
	public GameObject fallingcoin;
	public AudioClip au_win, au_lose;

	private GameObject Popup, Exit;
	private Text Heart, GetCoin, TotalMoney, CurrentMoney, ExitMoney, txt_try;
	private GameObject Welcome, Win, Lose, Guess, btn_start, btn_try, btn_diamond, btn_Card1, btn_Card2;
	private Image Icon;
	private GameObject Card1, Card2;
	private Image Card1Icon, Card2Icon;
	private List<GameObject> CoinList;
	/// <summary>
	/// totalMoney sums this visit's winnings for the counter and the exit and popup texts. target
	/// is 0 or 1. currentMoney is the prize of the round in play.
	/// </summary>
	private int totalMoney, target, currentMoney;
	private bool FlipIn, FlipOut, MoveTogether;
	/// <summary>
	/// Counts shuffle passes. An even value moves Card1 right and Card2 left, and an odd value
	/// moves them back.
	/// </summary>
	private int MoveOut;
	private bool Card1Out, Card2Out;
	/// <summary>
	/// Marks the grow half of a reveal and is shared by both card branches, so only one card may be
	/// revealing at a time.
	/// </summary>
	private bool OneCard;
	/// <summary>
	/// Face index (1 or 2) that the picked card reveals. The round is won when it equals target +
	/// 1.
	/// </summary>
	private int LeftCardNo;
	/// <summary>
	/// Keeps the play-limit popup from being opened more than once.
	/// </summary>
	private bool popupMax;

	private GameObject Shop;
	/// <summary>
	/// Number of coins spawned in the current coin rain, which Update uses to stop it.
	/// </summary>
	private int InvokeCount;
	// Use this for initialization
	void Start () {
		// GameObject.Find returns null for a missing or inactive object, so a renamed scene object
		// fails with a NullReferenceException on the next line.
		var obj = GameObject.Find ("Heart");
		Heart = (Text)obj.GetComponent ("Text");
		Heart.text = GameDataManager.gameData.RedDiamond.ToString ();
		obj = GameObject.Find ("Coin");
		GetCoin = (Text)obj.GetComponent ("Text");
		// totalMoney is still its default 0 here.
		GetCoin.text = totalMoney.ToString ();
		obj = GameObject.Find ("Final_money");
		TotalMoney = (Text)obj.GetComponent ("Text");
		obj = GameObject.Find ("Money");
		CurrentMoney = (Text)obj.GetComponent ("Text");
		obj = GameObject.Find ("ExitMoney");
		ExitMoney = (Text)obj.GetComponent ("Text");
		obj = GameObject.Find ("Icon");
		Icon = (Image)obj.GetComponent ("Image");

		Guess = GameObject.Find ("Title");
		// Find only sees active objects, so these panels must start active in the scene and are
		// hidden here, after being found.
		Guess.SetActive (false);
		Win = GameObject.Find ("Win");
		Win.SetActive (false);
		Lose = GameObject.Find ("Lose");
		Lose.SetActive (false);
		btn_start = GameObject.Find ("btn_start");
		obj = GameObject.Find ("Text_start");
		var txt = obj.GetComponent<Text> ();
		txt.text = GameDataManager.gameData.MinigameChance.ToString ();

		btn_try = GameObject.Find ("btn_try");
		obj = GameObject.Find ("Text_try");
		txt_try = (Text)obj.GetComponent ("Text");
		txt_try.text = GameDataManager.gameData.MinigameChance.ToString ();
		btn_try.SetActive (false);
		btn_diamond = GameObject.Find ("btn_diamond");
		btn_diamond.SetActive (false);
		// With no chances left, the gem button replaces the start button from the outset.
		if (GameDataManager.gameData.MinigameChance <= 0) {
			btn_start.SetActive(false);
			btn_try.SetActive(false);
			btn_diamond.SetActive(true);
		}

		Welcome = GameObject.Find ("Text_welcome");
		Popup = GameObject.Find ("Popup");
		Exit = GameObject.Find ("Exit");

		Card1 = GameObject.Find ("RawImage1");
		Card2 = GameObject.Find ("RawImage2");
		Card1Icon = (Image)Card1.GetComponent ("Image");
		Card2Icon = (Image)Card2.GetComponent ("Image");
		btn_Card1 = GameObject.Find ("btn_0");
		btn_Card2 = GameObject.Find ("btn_1");
		btn_Card1.SetActive (false);
		btn_Card2.SetActive (false);

		Exit.SetActive (false);
		Popup.SetActive (false);
		CoinList = new List<GameObject> ();

		// When exactly six rounds have been played, the popup with this visit's total opens at
		// once.
		if (GameDataManager.gameData.MiniPlaytime == 6) {
			popupMax = true;
			Popup.SetActive (true);
			TotalMoney.text = totalMoney.ToString();
		}
		// Like the panels above, the shop must be active to be found and is hidden right after.
		Shop = GameObject.Find ("Shop");
		Shop.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// ShowWin and ShowLose raise MiniPlaytime during the visit, so the popup check is repeated
		// every frame. popupMax makes it fire once.
		if(GameDataManager.gameData.MiniPlaytime == 6 && !popupMax){
			popupMax = true;
			Popup.SetActive(true);
			TotalMoney.text = totalMoney.ToString();
		}
		if (CoinList.Count != 0) {
			// The check only runs while coins exist. Spawning stops once more than 30 coins have
			// been made, so at least 31 fall per win.
			if(IsInvoking("FallCoins") && InvokeCount > 30){
				CancelInvoke("FallCoins");
			}
			for(int i=0; i<CoinList.Count; i++){
				// A coin is removed once it drops below y = -80 in the local space of the Win
				// panel.
				if(CoinList[i].transform.localPosition.y < -80){
					var coin = CoinList[i];
					CoinList.RemoveAt(i);
					Destroy(coin);
				}
			}
		}

		GetCoin.text = totalMoney.ToString ();
		Heart.text = GameDataManager.gameData.RedDiamond.ToString ();

		// Flip phase: the x scale drops by 3 per second, so it takes about 1/3 s to go from 1 to
		// 0. At 0 both cards switch to the back sprite, and FlipOut grows them back to exactly 1
		// before the shuffle starts. Only Card1 is tested because Card2 changes at the same rate.
		if (FlipIn) {
			if (Card1.transform.localScale.x <= 0f){
				FlipOut = true;
				Card1Icon.sprite = tCard[0];
				Card2Icon.sprite = tCard[0];
			}

			if (FlipOut) {
				Card1.transform.localScale += new Vector3 (Time.deltaTime * 3f, 0f, 0f);
				Card2.transform.localScale += new Vector3 (Time.deltaTime * 3f, 0f, 0f);
				if (Card1.transform.localScale.x >= 1f){
					Card1.transform.localScale = new Vector3 (1f, 1f, 1f);
					Card2.transform.localScale = new Vector3 (1f, 1f, 1f);
					MoveTogether = true;
					MoveOut = 0;
					FlipIn = false;
					FlipOut = false;
				}
			}else{
				Card1.transform.localScale -=  new Vector3(Time.deltaTime * 3f, 0f, 0f);
				Card2.transform.localScale -=  new Vector3(Time.deltaTime * 3f, 0f, 0f);
			}

		}

		// Shuffle: the cards cross at 1000 units per second. Each time Card1 passes x = 115 or x =
		// -115, MoveOut goes up by one. Ten steps make five right and five left passes, after
		// which both cards snap to ±115 and RefreshTarget deals the round.
		if (MoveTogether) {
			if (MoveOut % 2 == 0) {
				Card1.transform.localPosition += new Vector3 (Time.deltaTime * 1000f, 0f, 0f);
				Card2.transform.localPosition -= new Vector3 (Time.deltaTime * 1000f, 0f, 0f);
				if (Card1.transform.localPosition.x >= 115)
					MoveOut ++;
			} else {
				Card1.transform.localPosition -= new Vector3 (Time.deltaTime * 1000f, 0f, 0f);
				Card2.transform.localPosition += new Vector3 (Time.deltaTime * 1000f, 0f, 0f);
				if (Card1.transform.localPosition.x <= -115)
					MoveOut ++;
			}

			if (MoveOut == 10) {
				Card1.transform.localPosition = new Vector3(-115f, 0f, 0f);
				Card2.transform.localPosition = new Vector3(115f, 0f, 0f);
				MoveTogether = false;
				RefreshTarget();
			}

			
		}

		// Reveal of the first card: shrink to 0, swap to the face tCard[LeftCardNo], grow back to
		// 1, then judge the round.
		if (Card1Out) {
			if (Card1.transform.localScale.x <= 0f){
				OneCard = true;
				Card1Icon.sprite = tCard[LeftCardNo];
			}

			if (OneCard) {
				Card1.transform.localScale += new Vector3 (Time.deltaTime * 3f, 0f, 0f);
				if (Card1.transform.localScale.x >= 1f){
					Card1.transform.localScale = new Vector3 (1f, 1f, 1f);
					OneCard = false;
					Card1Out = false;
					// Example: target 0 wins only if LeftCardNo is 1.
					if (LeftCardNo == target + 1)
						ShowWin ();
					else
						ShowLose();
				}
			}else{
				Card1.transform.localScale -=  new Vector3(Time.deltaTime * 3f, 0f, 0f);
			}
		}

		// Both branches reveal the same face LeftCardNo, so RefreshTarget fixes the outcome,
		// whichever card is picked.
		if (Card2Out) {
			if (Card2.transform.localScale.x <= 0f){
				OneCard = true;
				Card2Icon.sprite = tCard[LeftCardNo];
			}

			if (OneCard) {
				Card2.transform.localScale += new Vector3 (Time.deltaTime * 3f, 0f, 0f);
				if (Card2.transform.localScale.x >= 1f){
					Card2.transform.localScale = new Vector3 (1f, 1f, 1f);
					OneCard = false;
					Card2Out = false;
					if (LeftCardNo == target + 1)
						ShowWin ();
					else
						ShowLose();
				}
			}else{
				Card2.transform.localScale -=  new Vector3(Time.deltaTime * 3f, 0f, 0f);
			}
		}

		// Escape closes the exit dialog if it is open. Otherwise it closes the shop through
		// Shop.OnClick(100). Otherwise it opens the exit dialog, unless a full-screen ad is
		// showing.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if(Exit.activeSelf){
				OnClick(1);
			}else if(Shop.activeSelf){
				Shop shop = Shop.GetComponent<Shop>();
				shop.OnClick(100);
			}else{
				if(ADController.Init.IsFullActive){
					return;
				}
				OnClick(0);
			}
		}
	}

	void RefreshTarget(){
		// Integer Range(1,100) yields 1 to 99. Taking % 2 gives 1 for the 50 odd values and 0 for
		// the 49 even ones.
		target = UnityEngine.Random.Range (1, 100) % 2;

		// Below 4 wins the winning face is always dealt. From 4 wins on, Range(1,100) < 60 holds
		// for 59 of 99 values, so the winning face comes about 60% of the time.
		if (GameDataManager.gameData.MinigameWin >= 4) {
			if (UnityEngine.Random.Range(1,100) < 60){
				LeftCardNo = target + 1;
			}else{
				// The losing face: target 0 gets 2, and target 1 gets 1.
				LeftCardNo = target == 0 ? 2 : 1;
			}
		}else{
			LeftCardNo = target + 1;
		}

		Guess.SetActive (true);
		Icon.sprite = tIcon [target];
		// The prize doubles with each recorded win: 0 wins pays 1, 3 wins pays 8, 4 wins pays 16.
		currentMoney = (int)Mathf.Pow(2, GameDataManager.gameData.MinigameWin);
		CurrentMoney.text = currentMoney.ToString ();
		btn_Card1.SetActive (true);
		btn_Card2.SetActive (true);
	}

	void ShowWin(){
		// The win count rises only after currentMoney was fixed for this round, so the doubling
		// applies from the next round.
		GameDataManager.gameData.MinigameWin ++;
		totalMoney += currentMoney;
		GameDataManager.Init.ChangeCoin (currentMoney, "normal");

		Guess.SetActive (false);
		Win.SetActive (true);
		InvokeCount = 0;
		// The first coin falls after 0.2 s and then one every 0.05 s, until Update cancels the
		// invoke.
		InvokeRepeating ("FallCoins", 0.2f, 0.05f);

		if (GameDataManager.gameData.isSound) {
			audio.PlayOneShot(au_win);
		}

		// Re-enables whichever of the try or gem buttons BeginFlip disabled, so another round can
		// start.
		if (btn_try.activeSelf) {
			var btn = (Button)btn_try.GetComponent ("Button");
			btn.interactable = true;
		}

		if (btn_diamond.activeSelf) {
			var btn = (Button)btn_diamond.GetComponent ("Button");
			btn.interactable = true;
		}

		GameDataManager.gameData.MiniPlaytime++;
	}

	void ShowLose(){
		Guess.SetActive (false);
		Lose.SetActive (true);

		if (GameDataManager.gameData.isSound) {
			audio.PlayOneShot(au_lose);
		}
		
		if (btn_try.activeSelf) {
			var btn = (Button)btn_try.GetComponent ("Button");
			btn.interactable = true;
		}
		
		if (btn_diamond.activeSelf) {
			var btn = (Button)btn_diamond.GetComponent ("Button");
			btn.interactable = true;
		}

		GameDataManager.gameData.MiniPlaytime++;
	}

	/// <summary>
	/// Disabling the active try or gem button stops a new round from starting while the animations
	/// run.
	/// </summary>
	void BeginFlip(){
		if (btn_try.activeSelf) {
						var btn = (Button)btn_try.GetComponent ("Button");
						btn.interactable = false;
				}

		if (btn_diamond.activeSelf) {
						var btn = (Button)btn_diamond.GetComponent ("Button");
						btn.interactable = false;
		}
		FlipIn = true;
	}

	/// <summary>
	/// Restores the face sprites and hides the result panels and card buttons before a retry or gem
	/// round. The first start (case 3) does not call it.
	/// </summary>
	void Reset(){
		Card1Icon.sprite = tCard [1];
		Card2Icon.sprite = tCard [2];
		btn_Card1.SetActive (false);
		btn_Card2.SetActive (false);
		Win.SetActive (false);
		Lose.SetActive (false);
	}

	void FallCoins(){
		// localPosition is set before parenting, so it acts as a world position near the top
		// centre of the screen. SetParent keeps that world position by default.
		var coin = (GameObject)Instantiate(fallingcoin);
		coin.transform.localPosition = new Vector3 (Screen.width * 0.5f + Random.Range(-70, 70), Screen.height + Random.Range(50, 200), 0f);
		
		coin.transform.SetParent(Win.transform);
		coin.transform.localScale = new Vector3 (0.65f,0.65f,1f);
		
		CoinList.Add (coin);
		InvokeCount ++;
	}

	/// <summary>
	/// Button indices: 0 opens the exit dialog, 1 closes it, 2 leaves to the mode's scene, 3 starts
	/// with a chance, 4 and 5 pick a card, 6 retries, 7 pays a gem.
	/// </summary>
	public void OnClick(int i){
		switch (i) {
		case 0:
			Exit.SetActive(true);
			ExitMoney.text = totalMoney.ToString();
			break;
		case 1:
			Exit.SetActive(false);
			break;
		case 2:
			// Winnings were already credited through ChangeCoin, so clearing the visit total loses
			// nothing. A mode other than CLASSIC or EGYPT loads no scene.
			totalMoney = 0;
			switch (PlayRecord.CurrentMode)
			{
			case MODE.CLASSIC: Application.LoadLevel("FavScene");
				break;
			case MODE.EGYPT: Application.LoadLevel("EgyptFavScene");
				break;
			}
			break;
		case 3:
			Welcome.SetActive (false);
			btn_try.SetActive (true);
			BeginFlip();
			
			GameDataManager.gameData.MinigameChance --;
			PlayRecord.MinigameStep = 1;
			btn_start.SetActive(false);
			txt_try.text = GameDataManager.gameData.MinigameChance.ToString ();
			// Starting on the last chance leaves no retry: the gem button takes its place.
			if (GameDataManager.gameData.MinigameChance <= 0){
				btn_try.SetActive (false);
				btn_diamond.SetActive (true);
			}
			break;
		case 4:
			// Both card buttons hide so only one pick is made per round.
			btn_Card1.SetActive(false);
			btn_Card2.SetActive(false);
			Card1Out = true;
			break;
		case 5:
			btn_Card1.SetActive(false);
			btn_Card2.SetActive(false);
			Card2Out = true;
			break;
		case 6:
			Reset();
			// A retry spends a chance; once chances reach 0 or below, the gem button takes the
			// try button's place.
			GameDataManager.gameData.MinigameChance --;
			if (GameDataManager.gameData.MinigameChance <= 0){
				btn_try.SetActive (false);
				btn_diamond.SetActive (true);
			}else{
				txt_try.text = GameDataManager.gameData.MinigameChance.ToString ();
			}

			PlayRecord.MinigameStep = 1;
			BeginFlip();
			break;
		case 7:
			// A gem round spends one RedDiamond and leaves MinigameChance untouched. With no gems,
			// the shop opens instead.
			if (GameDataManager.gameData.RedDiamond > 0){
				Welcome.SetActive(false);
				Reset();
				GameDataManager.gameData.RedDiamond --;
				Heart.text = GameDataManager.gameData.RedDiamond.ToString();
				PlayRecord.MinigameStep = 1;
				BeginFlip();
			}else{
				Shop.SetActive(true);
			}
			break;
		}
	}
}
