/*
 * Runs the menu and in-game UI. It shows one panel of an array at a time by index, pages through
 * gun, enemy and location details, and keeps progress in PlayerPrefs: cash, medals, unlocked
 * missions and sublevels, and the chosen gun. Start picks the first panel from the active scene's
 * build index: scene 0 gets the menu setup, and later scenes get the HUD panel with the control
 * manager on. Choosing a level stores a PlayerPrefs key and runs LevelLoad, which shows the
 * loading panel, waits, then loads scene 1 asynchronously while Update mirrors the progress into a
 * fill image. Failure and completion freeze time with timeScale 0; OnResume or the next scene's
 * Start sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GuiManager : MonoBehaviour {

	public Image loadingImage;
	public bool unityAdsOnce;
	public GameObject selectBtn;
	public GameObject buyBtn;
	public Text gunPriceText;
	public int[] gunPrice;
	/// <summary>
	/// SetUiPanel treats its argument as an index into this array, so an index past the end hides
	/// every panel.
	/// </summary>
	public GameObject[] uiPanels;
	public Text totalCointText;
	public Text totalCoinGunText;

	public GameObject[] EnemyDiscription;
	public Image[] Medals;
	/// <summary>
	/// Kept in 0..2 by EnemyDetailSwitch, so EnemyDiscription needs at least three entries.
	/// </summary>
	int CurrentEnemy;

	public GameObject[] LoactionDiscription;
	int CurrentLocation;

	public GameObject[] GunDiscription;
	/// <summary>
	/// Kept in 0..3 by GunDetailSwitch. GunSelect saves it as the chosen gun, and GunBuy also
	/// indexes gunPrice with it.
	/// </summary>
	public int CurrentGun;

	public Image Damage;
	public Image Accuracy;
	public Image Range;
	public Text Appversion;

	public Sprite star1;
	public Sprite star2;
	public Sprite star3;
	public GameObject controlManager,pickButton;

	/// <summary>
	/// Set in Awake. The button-reset methods read their arrays through this static rather than
	/// through this, so they act on the most recently awakened instance.
	/// </summary>
	public static GuiManager instance { get; set; }
	public int currentpanel;
	/// <summary>
	/// Stays unassigned until LevelLoad starts the async load. LevelLoad sets isloading and this
	/// field in the same step, so Update never reads it before it is assigned.
	/// </summary>
	AsyncOperation loadingProgress;
	public Text healthText, ammoText;
	/// <summary>
	/// Read by OnComplete to choose the medal count.
	/// </summary>
	public float playerhealth;
	public GameObject[] levelButtons;
	public GameObject[] SublevelButtons;
	public GameObject[] SublevelButtons2;
	public GameObject[] SublevelButtons3;
	public bool isloading;
	public GameObject bloodImage;
	public Text levelText;
	public GameObject[] missionLocks;
	public Text medalText;
	public Text headShotText;

	public GameObject[] loadingImages;
	public GameObject rateUsPanel;
	public GameObject fence;
	public GameObject stadingPlayer;
	public bool restarting;

	public GameObject gunPanel;
	public GameObject mainMenuPanel;

	void Awake ()
	{
		instance = this;

	}

	void Start ()
	{
		// The integer overload excludes the upper bound, so the index falls in 0..Length-1.
		int selectImage = Random.Range (0, loadingImages.Length);
		if (SceneManager.GetActiveScene ().buildIndex == 0)
			loadingImages [selectImage].SetActive (true);
		Appversion.text = "Version : " + Application.version;

		if (SceneManager.GetActiveScene ().buildIndex > 0) {
			SetUiPanel (2);

			controlManager.SetActive (true);
		} else {
			// A value of 1 opens panel 0. A value of 2 opens panel 1 once and then rewrites it to
			// 1, so later visits open panel 0. Any other value, such as 0 on a first run, leaves
			// the panels as the scene set them.
			if (PlayerPrefs.GetInt ("GotolevelScreen") == 1) {

				SetUiPanel (0);
			} else if (PlayerPrefs.GetInt ("GotolevelScreen") == 2) {
				SetUiPanel (1);
				PlayerPrefs.SetInt ("GotolevelScreen", 1);
			}

			controlManager.SetActive (false);
		}
		ResetLevelButtons ();
		ResetSubLevelButtons ();
		setMedals ();
		if (SceneManager.GetActiveScene ().buildIndex == 0) {
			levelText.text = "Quick start  ";
			medalText.text = "" + PlayerPrefs.GetInt ("Medal");
			totalCointText.text = PlayerPrefs.GetInt ("totalCash").ToString ();
			totalCoinGunText.text = PlayerPrefs.GetInt ("totalCash").ToString ();

		}

		// timeScale is global and survives scene loads, so this undoes the freeze left by pause,
		// failure or completion.
		Time.timeScale = 1;
		Debug.Log ("gg 1");
		// RateUs and LaterRATE set this key negative, so the panel stops opening here after either
		// is pressed.
		if (PlayerPrefs.GetInt ("PlayedOnce") == 2) {
			Debug.Log ("gg");
			rateUsPanel.SetActive (true);
		}

	}

	void Update ()
	{
		if (isloading) {
			Debug.Log ("Restarting " + restarting);
			loadingImage.fillAmount = loadingProgress.progress;
		}

	}

	public void PlayGame ()
	{
		fence.SetActive (false);
		stadingPlayer.SetActive (false);

		if (missionLocks != null) {
			// The loop starts at 1, so lock 0 is never hidden here. With missionunlock at 3, locks
			// 1 and 2 are hidden.
			for (int i = 1; i < PlayerPrefs.GetInt ("missionunlock"); i++) {
				missionLocks [i].SetActive (false);
			}
		}
		SetUiPanel (1);
	}

	public void ModeSelectLevel ()
	{
		SetUiPanel (1);
	}

	public void GunPanel ()
	{
		SetUiPanel (9);

	}

	public void LocationPanel ()
	{
		SetUiPanel (10);
	}

	public void EnemyDetail ()
	{
		SetUiPanel (11);
	}

	public void MedalDetails ()
	{
		SetUiPanel (12);

	}

	public void AboutUs ()
	{
		SetUiPanel (7);

	}



	public void mainMenu ()
	{
		// Storing 1 makes the menu scene's Start open panel 0.
		Application.LoadLevel (0);
		PlayerPrefs.SetInt ("GotolevelScreen", 1);
	}

	public void OnRestart ()
	{

		// Lowers MISSIONNUMBER by one before reloading the named gameplay scene. Restart reloads
		// the same scene without touching it.
		PlayerPrefs.SetInt ("MISSIONNUMBER", PlayerPrefs.GetInt ("MISSIONNUMBER") - 1);
		Application.LoadLevel ("ZombieL!");
	}

	public void Restart ()
	{

		Application.LoadLevel ("ZombieL!");

	}

	public void OnPause ()
	{
		// Time stays frozen until OnResume sets the scale back to 1 and returns to panel 2.
		Time.timeScale = 0;

		SetUiPanel (3);
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();

		}
	}

	public void OnResume ()
	{
		Time.timeScale = 1;

		SetUiPanel (2);
	}

	public void EnemyDetailSwitch (int step)
	{
		EnemyDiscription [CurrentEnemy].SetActive (false);
		// Clamping keeps the index on the first or last entry when the step goes past an end. The
		// old entry is hidden before the new one is shown.
		CurrentEnemy = Mathf.Clamp (CurrentEnemy + step, 0, 2);
		EnemyDiscription [CurrentEnemy].SetActive (true);

	}

	public void LocationDetailSwitch (int step)
	{

		LoactionDiscription [CurrentLocation].SetActive (false);
		CurrentLocation = Mathf.Clamp (CurrentLocation + step, 0, 2);
		LoactionDiscription [CurrentLocation].SetActive (true);

	}

	public void GunSelect ()
	{
		SetUiPanel (1);
		PlayerPrefs.SetInt ("gunSelectedIndex", CurrentGun);
	}

	public void GunBuy ()
	{
		// Nothing changes when cash is short, including the buttons. For example, 1200 cash and a
		// price of 1000 leave 200 saved, and both cash labels show it.
		int totalCash = PlayerPrefs.GetInt ("totalCash");
		// Buying unlocks every gun up to the one bought: gun n counts as owned once
		// totalUnlockGun >= n.
		if (gunPrice [CurrentGun] <= totalCash) {
			PlayerPrefs.SetInt ("totalUnlockGun", CurrentGun);
			totalCash = totalCash - gunPrice [CurrentGun];
			PlayerPrefs.SetInt ("totalCash", totalCash);
			totalCointText.text = PlayerPrefs.GetInt ("totalCash").ToString ();
			totalCoinGunText.text = PlayerPrefs.GetInt ("totalCash").ToString ();

			buyBtn.SetActive (false);
			selectBtn.SetActive (true);
		}
	}

	public void GunDetailSwitch (int step)
	{
		GunDiscription [CurrentGun].SetActive (false);
		// Each gun sets fixed fill fractions for the three stat bars. Gun 0 always shows Select
		// and leaves the price text as it was. Guns 1–3 show their price and pick Buy or Select
		// from totalUnlockGun >= CurrentGun, so a value of 2 shows Select for guns 1 and 2 and Buy
		// for gun 3.
		CurrentGun = Mathf.Clamp (CurrentGun + step, 0, 3);
		GunDiscription [CurrentGun].SetActive (true);

		if (CurrentGun == 0) {
			Damage.fillAmount = 0.25f;
			Accuracy.fillAmount = 0.28f;
			Range.fillAmount = 0.15f;
			buyBtn.SetActive (false);
			selectBtn.SetActive (true);
		} else if (CurrentGun == 1) {
			Damage.fillAmount = 0.3f;
			Accuracy.fillAmount = 0.41f;
			Range.fillAmount = 0.25f;
			gunPriceText.text = gunPrice [CurrentGun].ToString ();
			int totalUnlockGun = PlayerPrefs.GetInt ("totalUnlockGun");
			if (totalUnlockGun >= CurrentGun) {
				buyBtn.SetActive (false);
				selectBtn.SetActive (true);
			} else {
				buyBtn.SetActive (true);
				selectBtn.SetActive (false);
			}
		} else if (CurrentGun == 2) {
			Damage.fillAmount = 0.75f;
			Accuracy.fillAmount = 0.47f;
			Range.fillAmount = 0.35f;
			gunPriceText.text = gunPrice [CurrentGun].ToString ();
			int totalUnlockGun = PlayerPrefs.GetInt ("totalUnlockGun");
			if (totalUnlockGun >= CurrentGun) {
				buyBtn.SetActive (false);
				selectBtn.SetActive (true);
			} else {
				buyBtn.SetActive (true);
				selectBtn.SetActive (false);
			}
		} else if (CurrentGun == 3) {
			Damage.fillAmount = 0.37f;
			Accuracy.fillAmount = 0.51f;
			Range.fillAmount = 0.57f;
			gunPriceText.text = gunPrice [CurrentGun].ToString ();
			int totalUnlockGun = PlayerPrefs.GetInt ("totalUnlockGun");
			if (totalUnlockGun >= CurrentGun) {
				buyBtn.SetActive (false);
				selectBtn.SetActive (true);
			} else {
				buyBtn.SetActive (true);
				selectBtn.SetActive (false);
			}
		}
	}

	public void OnFailed ()
	{
		SetUiPanel (4);

		// This counter makes every second failure open the rate panel, then it is reset to 0.
		PlayerPrefs.SetInt ("failRate",PlayerPrefs.GetInt ("failRate")+1);
		if (PlayerPrefs.GetInt ("failRate")>=2) {
			PlayerPrefs.SetInt ("failRate",0);
			rateUsPanel.SetActive (true);
		}
		// Unity's object truth test skips the ad when the manager is missing or destroyed.
		if (AdsManager.instance) {
			AdsManager.instance.ShowInterstitial ();
		}
		Time.timeScale = 0;

	}

	public void missionComplete ()
	{
		// Invoke counts scaled time and finds the method by name, so renaming OnComplete breaks
		// this call, and a timeScale of 0 holds it back.
		Invoke ("OnComplete", 2.3f);
	}

	public void OnComplete ()
	{
		rateUsPanel.SetActive (true);
		// Finishing with MISSIONNUMBER 3 makes it 4 and sets missionunlock to 5.
		PlayerPrefs.SetInt ("MISSIONNUMBER", PlayerPrefs.GetInt ("MISSIONNUMBER") + 1);
		PlayerPrefs.SetInt ("missionunlock", PlayerPrefs.GetInt ("MISSIONNUMBER") + 1);
		SetUiPanel (5);

		// The total "Medal" key adds up over plays. The per-level key "Medal"+CurrentLevel is
		// overwritten with the latest 3, 2 or 1, which setMedals reads as stars. For example,
		// health 60 adds 2. Health of 0 or less adds nothing.
		if (playerhealth > 70) {
			PlayerPrefs.SetInt ("Medal", PlayerPrefs.GetInt ("Medal") + 3);
			PlayerPrefs.SetInt ("Medal" + PlayerPrefs.GetInt ("CurrentLevel"), 3);
		} else if (playerhealth > 50 && playerhealth <= 70) {
			PlayerPrefs.SetInt ("Medal", PlayerPrefs.GetInt ("Medal") + 2);
			PlayerPrefs.SetInt ("Medal" + PlayerPrefs.GetInt ("CurrentLevel"), 2);
		} else if (playerhealth <= 50 && playerhealth > 0) {
			PlayerPrefs.SetInt ("Medal", PlayerPrefs.GetInt ("Medal") + 1);
			PlayerPrefs.SetInt ("Medal" + PlayerPrefs.GetInt ("CurrentLevel"), 1);
		} else {
			PlayerPrefs.SetInt ("Medal", PlayerPrefs.GetInt ("Medal"));
		}
		if (AdsManager.instance) {
			AdsManager.instance.ShowInterstitial ();
		}
		Time.timeScale = 0;
	}

	public void settings ()
	{
		SetUiPanel (16);

	}

	public void OnQuit ()
	{
		SetUiPanel (8);

	}

	public void OnmoreApps ()
	{

		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");

	}

	public void OnQuitYes ()
	{
		Application.Quit ();

	}

	public void OnQuitNo ()
	{
		SetUiPanel (0);

	}

	public void SetUiPanel (int panelToActive)
	{
		// Panel 0 shows the fence and standing player again after PlayGame hid them.
		if (panelToActive == 0) {
			fence.SetActive (true);
			stadingPlayer.SetActive (true);
		}
		currentpanel = panelToActive;

		// Only the panel at the matching index ends up active.
		for (int i = 0; i < uiPanels.Length; i++) {
			if (i == panelToActive) {
				uiPanels [i].SetActive (true);

			} else {
				uiPanels [i].SetActive (false);
			}
		}
	}

	IEnumerator LevelLoad ()
	{

		SetUiPanel (6);
		// WaitForSeconds counts scaled time, so the delay depends on Start having reset timeScale
		// to 1. Scene 1 is always loaded, and the chosen level reaches it only through
		// PlayerPrefs.
		yield return new WaitForSeconds (3.0f);
		isloading = true;
		loadingProgress = Application.LoadLevelAsync (1);
		Debug.Log ("*****" + loadingProgress.progress);


	}

	public void OnNext ()
	{
		// A MISSIONNUMBER of 8 or more returns to the menu scene; anything lower loads scene 1
		// again.
		if (PlayerPrefs.GetInt ("MISSIONNUMBER") >= 8) {
			Application.LoadLevel (0);
		} else {
			Application.LoadLevel (1);
		}
	}

	public void Chapterpanel ()
	{
		SetUiPanel (1);
	}

	public void SelectLevel (int value)
	{
		PlayerPrefs.SetInt ("CurrentLevel", value);
		Debug.Log (PlayerPrefs.GetInt ("CurrentLevel"));
		// Started by name, so the coroutine must keep the name LevelLoad.
		StartCoroutine ("LevelLoad");
	}

	public void selectchapter (int Chapter)
	{
		PlayerPrefs.SetInt ("ChapterNO", Chapter);
		// Chapters 1–3 open panels 13–15. Any other value only stores ChapterNO.
		if (Chapter == 1) {
			SetUiPanel (13);
		} else if (Chapter == 2) {
			SetUiPanel (14);
		} else if (Chapter == 3) {
			SetUiPanel (15);
		}

	}

	public void UnlockNextLevel ()
	{
		// unlocklevel goes up each call while unlocksublevel is exactly 5 or 10, so repeated calls
		// at the same value keep raising it.
		if (PlayerPrefs.GetInt ("unlocksublevel") == 5) {
			PlayerPrefs.SetInt ("unlocklevel", PlayerPrefs.GetInt ("unlocklevel") + 1);
		} else if (PlayerPrefs.GetInt ("unlocksublevel") == 10) {
			PlayerPrefs.SetInt ("unlocklevel", PlayerPrefs.GetInt ("unlocklevel") + 1);

		}
	}

	public void UnlockNextSubLevel ()
	{

		// Progress moves only when the level just finished is the next locked one, and it pays 500
		// cash. For example, unlocksublevel 2 with CurrentLevel 3 becomes 3. Replaying an earlier
		// level pays nothing. This check runs for every level, not only 1–5.
		if (PlayerPrefs.GetInt ("CurrentLevel") == PlayerPrefs.GetInt ("unlocksublevel") + 1) {

			PlayerPrefs.SetInt ("unlocksublevel", PlayerPrefs.GetInt ("unlocksublevel") + 1);
			int totalCash = PlayerPrefs.GetInt ("totalCash");
			totalCash = totalCash + 500;
			PlayerPrefs.SetInt ("totalCash", totalCash);
		}
		// Levels 6–10 count against unlocksublevel2 with an offset of 6, and levels 11–15 against
		// unlocksublevel3 with an offset of 11. For example, unlocksublevel2 0 becomes 1 after
		// level 6.
		if (PlayerPrefs.GetInt ("CurrentLevel") <= 10 && PlayerPrefs.GetInt ("CurrentLevel") > 5) {

			if (PlayerPrefs.GetInt ("CurrentLevel") == (PlayerPrefs.GetInt ("unlocksublevel2") + 6)) {
				PlayerPrefs.SetInt ("unlocksublevel2", PlayerPrefs.GetInt ("unlocksublevel2") + 1);
			}
		} else if (PlayerPrefs.GetInt ("CurrentLevel") <= 15 && PlayerPrefs.GetInt ("CurrentLevel") > 10) {
			if (PlayerPrefs.GetInt ("CurrentLevel") == (PlayerPrefs.GetInt ("unlocksublevel3") + 11)) {
				PlayerPrefs.SetInt ("unlocksublevel3", PlayerPrefs.GetInt ("unlocksublevel3") + 1);

			}
		}
		print (PlayerPrefs.GetInt ("unlocksublevel2"));
	}

	public void ResetLevelButtons ()
	{
		for (int i = 0; i < instance.levelButtons.Length; i++) {
			instance.levelButtons [i].GetComponent<Button> ().interactable = true;
		}
	}

	public void ResetSubLevelButtons ()
	{
		for (int i = 0; i < instance.SublevelButtons.Length; i++) {

			// Button i is usable while i is at most the unlock count, so a count of 0 enables only
			// the first button and a count of 2 enables buttons 0–2. The two loops below follow
			// the same rule.
			if (i <= PlayerPrefs.GetInt ("unlocksublevel")) {
				instance.SublevelButtons [i].GetComponent<Button> ().interactable = true;
			} else {
				instance.SublevelButtons [i].GetComponent<Button> ().interactable = false;

			}
		}


		for (int i = 0; i < instance.SublevelButtons2.Length; i++) {
			if (i <= PlayerPrefs.GetInt ("unlocksublevel2")) {
				instance.SublevelButtons2 [i].GetComponent<Button> ().interactable = true;
			} else {
				instance.SublevelButtons2 [i].GetComponent<Button> ().interactable = false;
			}
		}


		for (int i = 0; i < instance.SublevelButtons3.Length; i++) {
			if (i <= PlayerPrefs.GetInt ("unlocksublevel3")) {
				instance.SublevelButtons3 [i].GetComponent<Button> ().interactable = true;
			} else {
				instance.SublevelButtons3 [i].GetComponent<Button> ().interactable = false;
			}
		}
	}

	public void Moregames ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000"); 
	}

	public void setMedals ()
	{
		for (int i = 0; i < Medals.Length; i++) {
			// Medals[i] reads the key for level i+1, so level numbers start at 1. Values other
			// than 1–3 leave the sprite set in the scene.
			if (PlayerPrefs.GetInt ("Medal" + (i + 1)) == 3) {
				Medals [i].GetComponent<Image> ().sprite = star3;
			} else if (PlayerPrefs.GetInt ("Medal" + (i + 1)) == 2) {
				Medals [i].GetComponent<Image> ().sprite = star2;
			} else if (PlayerPrefs.GetInt ("Medal" + (i + 1)) == 1) {
				Medals [i].GetComponent<Image> ().sprite = star1;
			}
		}

	}

	public void MissionSelection (int n)
	{
		// Uses the same loading path as SelectLevel, but stores the mission number instead of the
		// level.
		PlayerPrefs.SetInt ("MISSIONNUMBER", n);
		StartCoroutine ("LevelLoad");
	}

	public void RateUs ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.zombieshooter");
		rateUsPanel.SetActive (false);
		PlayerPrefs.SetInt ("rated", 7);
		// This sets PlayedOnce further from 2 than LaterRATE does, -20 against -3.
		PlayerPrefs.SetInt ("PlayedOnce",-20);
	}

	public void BackToMainMenu ()
	{

		// Toggles the two objects directly instead of going through SetUiPanel, so currentpanel is
		// left unchanged.
		gunPanel.SetActive (false);
		mainMenuPanel.SetActive (true);
	}

	public void QuickStart ()
	{
		// Writes MISSIONNUMBER back unchanged, so loading starts with the saved mission.
		PlayerPrefs.SetInt ("MISSIONNUMBER", PlayerPrefs.GetInt ("MISSIONNUMBER"));
		StartCoroutine ("LevelLoad");
	}

	public void LaterRATE(){
		rateUsPanel.SetActive (false);
		PlayerPrefs.SetInt ("PlayedOnce",-3);
	}

}
