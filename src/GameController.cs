/*
 * Runs one scene of the ball game: in Start it requests a banner and an interstitial ad, loads
 * saved settings, finds the dialogs and, depending on whether the active scene is the main menu or
 * a numbered level, that scene's labels or ball. UI buttons and level objects then call its public
 * methods, and gameplay events pause time, open a dialog, request an ad and, on a win, unlock the
 * next level in the shared GameSetting. Every handler relies on the references gathered in Start.
 * Update only turns a pending ad request into a shown interstitial once one has loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour {
	public string
		_ScenesMainMenu = "MainMenu";

	public string _ScenesLevel = "Level";
	//Google Ads
	private float AdLastShowTime, AdPeriod;
	private InterstitialAd InterstitialAd;
	private bool ShowInterstitial;
	private RewardBasedVideoAd RewardBasedVideoAd;

	public GameSetting GameSetting;
	public LanguageSetting LanguageSetting;
	//Game	
	public bool
		isGameActive = false;
	public int MaxLevel = 11;
	int LevelNum;

	public GameObject
		DialogPauseSetting,
		DialogSelectLevel,
		DialogLevelUp,
		DialogTimeIsUp,
		DialogLoading,
		DialogFail;

	//Menu Objects
	GameObject
		TxtMainMenuLogo,
		BtnMainMenuStartGame,
		BtnMainMenuSetting,
		BtnMainMenuQuit;
	//Level Objects

	GameObject
		txtLevelNum,
		txtRemainCoin,
		Ball,
		FinishHole;
	public float BallSpeed = 0;
	public int RemainCoin = 0;

	void Start () {
		RequestBanner ();
		RequestInterstitial ();
		AdPeriod = 60;
		AdLastShowTime = Time.time;
		ShowInterstitial = false;
		// Replaces both the field default of 11 and any inspector value.
		MaxLevel = 15;
		#region Load Setting
		GameSetting = new GameSetting ();
		GameSetting.LoadSetting ();
		// Language is empty when no settings file could be read. It is then picked from the system
		// language with "en" as the fallback, so a Turkish system gives "tr" and French gives
		// "en", and it is saved at once.
		if (GameSetting.Language == string.Empty) {
			GameSetting.Language = "en";
			GameSetting.Language = Application.systemLanguage == SystemLanguage.Turkish ? "tr" : GameSetting.Language;
			GameSetting.Language = Application.systemLanguage == SystemLanguage.English ? "en" : GameSetting.Language;
			GameSetting.Language = Application.systemLanguage == SystemLanguage.German ? "de" : GameSetting.Language;
			GameSetting.Language = Application.systemLanguage == SystemLanguage.Portuguese ? "pt" : GameSetting.Language;
			GameSetting.SaveSetting ();
		}
		LanguageSetting = new LanguageSetting (GameSetting.Language);
		SoundOnOff ();
		#endregion
		#region Load GameObjects

		// Dialogs assigned in the inspector are kept; the others are looked up by object name.
		// Init only runs on dialogs that were found, so a dialog absent from the scene stays null.
		if (DialogLoading == null) {
			DialogLoading = GameObject.Find ("dlgLoading");
		}
		if (DialogLoading != null) {
			DialogLoading.GetComponent<DialogController> ().Init ();
		}
		if (DialogPauseSetting == null) {
			DialogPauseSetting = GameObject.Find ("dlgPauseSetting");
		}
		if (DialogPauseSetting != null) {
			DialogPauseSetting.GetComponent<DialogController> ().Init ();
		}
		if (DialogLevelUp == null) {
			DialogLevelUp = GameObject.Find ("dlgLevelUp");
		}
		if (DialogLevelUp != null) {
			DialogLevelUp.GetComponent<DialogController> ().Init ();
		}
		if (DialogTimeIsUp == null) {
			DialogTimeIsUp = GameObject.Find ("dlgTimeIsUp");
		}
		if (DialogTimeIsUp != null) {
			DialogTimeIsUp.GetComponent<DialogController> ().Init ();
		}
		if (DialogFail == null) {
			DialogFail = GameObject.Find ("dlgFail");
		}
		if (DialogFail != null) {
			DialogFail.GetComponent<DialogController> ().Init ();
		}
		if (DialogSelectLevel == null) {
			DialogSelectLevel = GameObject.Find ("dlgSelectLevel");
		}
		if (DialogSelectLevel != null) {
			DialogSelectLevel.GetComponent<DialogController> ().Init ();
		}
//Level İse
		if (SceneManager.GetActiveScene ().name.Substring (0, _ScenesLevel.Length) == _ScenesLevel) {
			// Level scene: the ball, labels and hole are looked up by name, and the coin count
			// starts as the number of Coin-tagged objects present.
			Ball = GameObject.Find ("Ball");
			txtLevelNum = GameObject.Find ("txtLevelNum");
			txtRemainCoin = GameObject.Find ("txtRemainCoin");
			FinishHole = GameObject.Find ("FinishHole");
			RemainCoin = GameObject.FindGameObjectsWithTag ("Coin").Length;
			// The level number is the rest of the scene name, e.g. "Level7" gives 7. It is reused
			// for ads, unlocking and reloading.
			LevelNum = int.Parse (SceneManager.GetActiveScene ().name.Replace (_ScenesLevel, string.Empty));
			SetGameActive ();
		}
			//MainMenu İse
		else if (SceneManager.GetActiveScene ().name == _ScenesMainMenu) {
			TxtMainMenuLogo = GameObject.Find ("txtMainMenuLogo");
			BtnMainMenuStartGame = GameObject.Find ("btnMainMenuStartGame");
			BtnMainMenuSetting = GameObject.Find ("btnMainMenuSetting");
			BtnMainMenuQuit = GameObject.Find ("btnMainMenuQuit");
		}

		#endregion
		// This has to run after the lookups above, because it writes text into the objects they
		// found.
		ChangeLanguage ();
		ChangeControlSetting ();
	}
	
	// Update is called once per frame
	void Update () {
		//Ana menü
		if (SceneManager.GetActiveScene ().name == _ScenesMainMenu) {
		}
		//Level
		else if (SceneManager.GetActiveScene ().name.Substring (0, _ScenesLevel.Length) == _ScenesLevel && isGameActive) {
		}


		// The flag is cleared before showing so each request shows one ad, and a fresh
		// interstitial is requested immediately for the next one.
		if (ShowInterstitial && InterstitialAd.IsLoaded ()) {
			ShowInterstitial = false;
			InterstitialAd.Show ();
			RequestInterstitial ();
		}


	}

	#region Google ADS

	/// <summary>
	/// The banner is held only in a local and is shown at the bottom of the screen.
	/// </summary>
	private void RequestBanner ()
 {
		BannerView BannerView = new BannerView ("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);

		AdRequest BannerRequest = new AdRequest.Builder ().Build ();
		BannerView.LoadAd (BannerRequest);
		BannerView.Show ();
	}

	/// <summary>
	/// Each call replaces the current InterstitialAd with a newly loading one.
	/// </summary>
	private void RequestInterstitial ()
 {
		InterstitialAd = new InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
		AdRequest InterstitialRequest = new AdRequest.Builder ().Build ();
		InterstitialAd.LoadAd (InterstitialRequest);
	}
 
	/// <summary>
	/// Only levels 3 and above queue an ad; at level 2 nothing happens. Update shows the ad later,
	/// once it has loaded.
	/// </summary>
	private void ShowAd ()
 {

		if (LevelNum > 2) {

			ShowInterstitial = true;
		}
	}
	#endregion
	#region Menu_Buttons
	public void MainManuStartGame()
	{
		DialogSelectLevel.GetComponent<DialogController>().Show(true);
	}

	public void MainMenuSetting()
	{
		DialogPauseSetting.GetComponent<DialogController>().Show(true);
	}
 
	public void MainMenuQuit()
	{
		Application.Quit();
	}


	#endregion
	#region Level_Buttons
	/// <summary>
	/// A timeScale of 1 resumes physics and timed movement. The level label and coin label are
	/// rewritten with the current language.
	/// </summary>
	void SetGameActive()
	{
		Time.timeScale = 1;
		isGameActive = true;
		if (txtLevelNum != null) {
			txtLevelNum.GetComponent<Text> ().text = LanguageSetting.level + " " + LevelNum.ToString ();
		}
		UpdateCoin ();
	}

	/// <summary>
	/// A timeScale of 0 freezes physics, so the ball stays still while a dialog is open.
	/// </summary>
	void SetGamePassive()
	{
		Time.timeScale = 0;
		isGameActive = false;
	}

	public void LevelPauseGameClick()
	{
		SetGamePassive();
		DialogPauseSetting.GetComponent<DialogController>().Show(true);
	}

	public void Fall()
	{
		ShowAd();
		SetGamePassive ();
		DialogFail.GetComponent<DialogController>().Show(false);
	}
	public void Fail()
	{
		ShowAd();
		SetGamePassive ();
		DialogFail.GetComponent<DialogController>().Show(false);
	}
	public void Win()
	{
		ShowAd();
		SetGamePassive ();
		DialogLevelUp.GetComponent<DialogController>().Show(false);
		// Winning level n unlocks level n+1, which writes IsLevel[n], and saves the file straight
		// away.
		GameSetting.SetLevelActive (LevelNum + 1);
	}
//sonraki Bolume Gecis Butonu
	public void LevelNextLevelClick()
	{
		// LevelNum is raised before the unlock check. If the next level is locked, no scene loads.
		// Otherwise the scene name is built like "Level8".
		LevelNum++;
		if (GameSetting.isLevelActive (LevelNum)) {
			DialogLoading.GetComponent<DialogController> ().LoadLevel (_ScenesLevel + LevelNum);
		}
	}


	public void CloseDialog(string pDialogName)
	{
		// Only closing the pause/setting dialog applies settings and resumes play; other dialog
		// names do nothing here.
		if (pDialogName == "dlgPauseSetting") {
			ChangeSetting ();
			SetGameActive ();
		}
	}
	#endregion
	#region Setting
	/// <summary>
	/// Plays or stops the AudioSource on this same GameObject according to the saved sound flag.
	/// </summary>
	public void SoundOnOff()
	{
		if (GameSetting.IsSound) {
			GetComponent<AudioSource>().Play();
		} else {
			GetComponent<AudioSource>().Stop();
		}
	}
	/// <summary>
	/// Each dialog that was found relabels itself. Then either the main menu texts are rewritten,
	/// or, in any other scene, the level label, which is only looked up in level scenes.
	/// </summary>
	public  void ChangeLanguage()
	{
		if (DialogLoading != null) {
			DialogLoading.GetComponent<DialogController> ().ChangeLanguage ();
		}
		if (DialogPauseSetting != null) {
			DialogPauseSetting.GetComponent<DialogController> ().ChangeLanguage ();
		}
		if (DialogLevelUp != null) {
			DialogLevelUp.GetComponent<DialogController> ().ChangeLanguage ();
		}
		if (DialogTimeIsUp != null) {
			DialogTimeIsUp.GetComponent<DialogController> ().ChangeLanguage ();
		}
		if (DialogFail != null) {
			DialogFail.GetComponent<DialogController> ().ChangeLanguage ();
		}
		if (DialogSelectLevel != null) {
			DialogSelectLevel.GetComponent<DialogController> ().ChangeLanguage ();
		}
		//MainMenu İse
		if (SceneManager.GetActiveScene ().name == _ScenesMainMenu) {
			TxtMainMenuLogo.GetComponentInChildren<Text> ().text = LanguageSetting.menuAppName;
			BtnMainMenuStartGame.GetComponentInChildren<Text> ().text = LanguageSetting.menuStartGame;
			BtnMainMenuSetting.GetComponentInChildren<Text> ().text = LanguageSetting.menuSetting;
			BtnMainMenuQuit.GetComponentInChildren<Text> ().text = LanguageSetting.menuQuit;

		} else {
			txtLevelNum.GetComponent<Text>().text = LanguageSetting.level + " " + LevelNum.ToString ();
		}
	}

	public void ChangeSetting()
	{
		// The pause dialog holds the language the player chose. LanguageSetting is rebuilt and the
		// UI relabelled only when that choice differs. Settings are saved either way.
		if (GameSetting.Language != DialogPauseSetting.GetComponent<DialogController> ().Language) {
			GameSetting.Language = DialogPauseSetting.GetComponent<DialogController> ().Language;
			LanguageSetting = new LanguageSetting (GameSetting.Language);
			ChangeLanguage ();
		}
		GameSetting.SaveSetting ();
	}

	void ChangeControlSetting()
	{


	}

	#endregion
	#region Dialog_Buttons
	public	void LevelSelectLevelClick()
	{
		DialogSelectLevel.GetComponent<DialogController>().Show(true);
	}

	public void LevelRestartLevelClick()
	{
		DialogLoading.GetComponent<DialogController> ().LoadLevel (_ScenesLevel+LevelNum);
	}
	#endregion

	#region Level_Method
	public void LevelMoveBall(Vector3 pDirection)
	{
		// Ball is only looked up in level scenes, so in the menu this call does nothing.
		if (Ball == null) {
			return;
		}
		// Velocity is scaled by the fixed physics step, e.g. direction (1,0), BallSpeed 300 and
		// fixedDeltaTime 0.02 give 6 units/s at any frame rate. When paused, physics stops the ball.
		Ball.GetComponent<Rigidbody2D> ().velocity = new Vector3 (pDirection.x, pDirection.y, 0) * BallSpeed * Time.fixedDeltaTime;	
	}

	public void CoinClick()
	{
		// There is no lower bound; each call removes one coin and refreshes the label.
		RemainCoin--;
		UpdateCoin ();
	}

	public void BlackHoleClick()
	{
		
		Fail ();
	}
 
	public void FinishHoleClick()
	{
		Win ();
	}

	void UpdateCoin()
	{
		if (RemainCoin == 0) {
		}

		if (txtRemainCoin != null) {
			// With the English text and 3 coins left this shows "Coin:3".
			txtRemainCoin.GetComponent<Text> ().text = LanguageSetting.coin+":" + RemainCoin;
		}
	
	}
	#endregion
}
