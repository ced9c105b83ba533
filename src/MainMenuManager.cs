/*
 * Runs the main menu. Awake seeds and reads the saved "sound" and "music" flags to set the toggles
 * and background music, and Start resets the time scale, arms loading and starts the ad services.
 * Button handlers dispatch on a string name and play the click sound only when the "sound" flag is
 * 1. Play shows the loading panel and starts a coroutine that reschedules itself while the slider
 * fills, and Update also adds frame time to that slider. Once the slider reaches its maximum, the
 * SceneSelection scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;
using ChartboostSDK;


public class MainMenuManager : MonoBehaviour {

	public GameObject SettingPanel;
	public GameObject LoadingPanel;
	public GameObject GiftBtn;
	public Toggle MusicTgl,SoundTgl;

	public AudioSource MainBgSound;
	public AudioSource BtnClickSound;

	public Slider LoadingSlider;
	public bool Loading;

	void Awake()
	{
		// GetInt returns 0 for a missing key, so on first launch both flags become 1, and
		// "first_time" keeps this from running again.
		if (PlayerPrefs.GetInt ("first_time") == 0) {
			//if status is 0 run below code.
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.SetInt ("music", 1);
			PlayerPrefs.SetInt ("first_time", 1);
		}

		CheckSoundToggle ();
		CheckMusicToggle ();
		// A music flag of 1 turns the toggle on and starts the track; any other value stops it.
		if (PlayerPrefs.GetInt ("music") == 1) {
			MusicTgl.isOn = true;
			MainBgSound.Play ();
		} else {
			MusicTgl.isOn = false;
			MainBgSound.Stop ();
		}
		if (PlayerPrefs.GetInt ("sound") == 1) {
			SoundTgl.isOn = true;
		} else {
			SoundTgl.isOn = false;
		}
	}

	void CheckMusicToggle(){
		if (PlayerPrefs.GetInt ("music") == 1) {
			// The toggle is only touched in the scene at build index 0.
			if(Application.loadedLevel == 0)
			MusicTgl.isOn = true;
		} else {
			if(Application.loadedLevel == 0)
			MusicTgl.isOn = false;
		}
	}

	void CheckSoundToggle(){
		if (PlayerPrefs.GetInt ("sound") == 1) {
			if(Application.loadedLevel == 0)
				SoundTgl.isOn = true;
		} else {
			if(Application.loadedLevel == 0)
				SoundTgl.isOn = false;
		}
	}

	public void ToggleMusic()
	{
		// Persists the toggle's new state as 1 or 0. Pause rather than Stop lets a later Play
		// resume the track where it left off.
		if (MusicTgl.isOn) {
			PlayerPrefs.SetInt ("music", 1);
			MainBgSound.Play ();
		} else {
			PlayerPrefs.SetInt ("music", 0);
			MainBgSound.Pause ();
		}
	}

	public void ToggleSound()
	{
		if (SoundTgl.isOn) {
			PlayerPrefs.SetInt ("sound", 1);
			BtnClickSound.Play ();
		} else {
			PlayerPrefs.SetInt ("sound", 0);
			BtnClickSound.Pause ();
		}
	}

	// Use this for initialization
	void Start () {
		// Restores normal speed in case an earlier scene left time paused or scaled.
		Time.timeScale = 1;
		Loading = true;
		GameObject.Find ("adMob").GetComponent<GoogleMobileAdsDemoScript>().RequestBanner ();
		GameObject.Find ("adMob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial ();
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		Chartboost.showInterstitial(CBLocation.HomeScreen);
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	// Update is called once per frame
	void Update () {
		// Update also advances the slider by frame time once the loading panel is shown.
		if (LoadingPanel.activeSelf)
			LoadingSlider.value = LoadingSlider.value + Time.deltaTime;

		// Runs every frame, so the gift button tracks rewarded-video readiness continuously.
		if (Advertisement.IsReady ("rewardedVideo")) 
		{
			GiftBtn.SetActive(true);
		} 
		else 
		{
			GiftBtn.SetActive(false);
		}
	}
	// Button Click Event
	public void ButtonClick_Event(string name){
		// Any name that matches no branch does nothing.
		if (name == "Play") {
			if(PlayerPrefs.GetInt ("sound") == 1)
			{
				BtnClickSound.Play ();
			}
			LoadingFun ();
		}else if (name == "RateUS") {
			if(PlayerPrefs.GetInt ("sound") == 1)
			{
				BtnClickSound.Play ();
			}			
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.guns.terrorists.attack.Swatsquad");
		}else if(name == "MoreGames")
		{
			if(PlayerPrefs.GetInt ("sound") == 1)
			{
				BtnClickSound.Play ();
			}
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=talvavik");
		}
		else if (name == "Setting") 
		{
			// Opening settings shows the interstitial, and Close requests the next one.
			GameObject.Find ("adMob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial ();
			if(PlayerPrefs.GetInt ("sound") == 1)
			{
				BtnClickSound.Play ();
			}
			SettingPanel.SetActive (true);
		}
		else if (name == "Close") 
		{
			GameObject.Find ("adMob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial ();
			if(PlayerPrefs.GetInt ("sound") == 1)
			{
				BtnClickSound.Play ();
			}
			SettingPanel.SetActive (false);
		}
		else if(name == "GiftBtn")
		{
			if(PlayerPrefs.GetInt ("sound") == 1)
			{
				BtnClickSound.Play ();
			}
			ShowRewardedAd();
		}
	}
	public void ShowRewardedAd()
	{
		Debug.Log(Advertisement.IsReady ("rewardedVideo"));
		if (Advertisement.IsReady ("rewardedVideo")) {
			// HandleShowResult only logs the outcome.
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo", options);
		}
	}
	private void HandleShowResult(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void LoadingFun()
	{
		// Nothing here sets Loading back to false, so each Play press activates the panel and
		// starts another coroutine chain.
		if (Loading) {
			LoadingPanel.SetActive(true);
			LoadingDelayEM ();
		}
	}
	public void LoadingDelayEM()
	{
		StartCoroutine (EnumLoadingDelay ());
	}
	/// <summary>
	/// Each pass waits 0.01 s, adds one frame's delta to the slider, then starts a fresh coroutine.
	/// rand is 1 to 3, because the int overload of Range excludes its maximum. When the value lands
	/// within 0.05 above rand (for example rand 2 and value 2.03), the pass stalls an extra second.
	/// </summary>
	public IEnumerator EnumLoadingDelay(){
		if (Loading == true) {
			if (LoadingSlider.value < LoadingSlider.maxValue) {
				int rand = Random.Range (1, 4);
				yield return new WaitForSeconds (0.01f);
				LoadingSlider.value = LoadingSlider.value + Time.deltaTime;
				Debug.Log ("loading active");
				if (LoadingSlider.value >= rand && LoadingSlider.value <= rand + 0.05f) {
					yield return new WaitForSeconds (1f);
				}
				LoadingDelayEM ();
			}
			// isLoadingLevel keeps a second load from being requested while one is in progress.
			if (LoadingSlider.value >= LoadingSlider.maxValue && Application.isLoadingLevel == false && Loading == true) {
				Application.LoadLevel ("SceneSelection");
			}
		}
	}
}
