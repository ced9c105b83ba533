/*
 * Runs the menu through MenuScene and checks what it leaves behind: console text captured in a
 * StringWriter, Toggle, AudioSource and GameObject fields, static engine values, and a prefs file.
 * xUnit makes a new instance per test, so the constructor resets the shared statics before each
 * one. Launch builds the scene and runs one frame so Awake and Start have run before any input.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, so the tests take the engine stand-in's static state in turn.
public class MainMenuTests {
	readonly StringWriter output = new StringWriter ();
	MainMenuManager menu;

	public MainMenuTests ()
	{
		GameObject.All.Clear ();
		Application.loadedScene = null;
		Advertisement.isInitialized = false;
		// Sets the path and deletes that file in one step, so every test starts as a first launch.
		File.Delete (PlayerPrefs.path = "test-prefs.txt");
		// The stubs print their calls, so later asserts search this text.
		Console.SetOut (output);
	}

	void Launch ()
	{
		menu = MenuScene.Build ();
		MenuScene.Frames (1);
	}

	void Input (params string [] lines) { foreach (var line in lines) MenuScene.Input (menu, line); }

	[Fact]
	public void FirstLaunchTurnsMusicAndSoundOnAndSavesThem ()
	{
		Launch ();
		// GetInt reads 0 for an absent key, so the sum reaches 3 only if saved values exist, such
		// as 1 each.
		Assert.Equal (3, PlayerPrefs.GetInt ("sound") + PlayerPrefs.GetInt ("music") + PlayerPrefs.GetInt ("first_time"));
		Assert.True (menu.MusicTgl.isOn && menu.SoundTgl.isOn && menu.MainBgSound.isPlaying);
	}

	[Fact]
	public void LaterLaunchRestoresTheSavedChoices ()
	{
		// Only first_time is saved, so music and sound read 0 at launch.
		PlayerPrefs.SetInt ("first_time", 1);
		Launch ();
		Assert.False (menu.MusicTgl.isOn || menu.SoundTgl.isOn || menu.MainBgSound.isPlaying);
	}

	[Fact]
	public void StartResetsTimeScaleAndStartsTheAds ()
	{
		Time.timeScale = 0;
		Launch ();
		Assert.Equal (1, Time.timeScale);
		foreach (var call in new [] { "RequestBanner", "RequestInterstitial", "cacheInterstitial", "showInterstitial", "Ads Initialize", "Heyzap Start" })
			Assert.Contains (call, output.ToString ());
	}

	[Fact]
	public void TogglesSaveTheChoiceAndPlayOrPause ()
	{
		Launch ();
		Input ("music", "sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("music") + PlayerPrefs.GetInt ("sound"));
		Assert.False (menu.MainBgSound.isPlaying || menu.BtnClickSound.isPlaying);
		Input ("music", "sound");
		Assert.Equal (2, PlayerPrefs.GetInt ("music") + PlayerPrefs.GetInt ("sound"));
		Assert.True (menu.MainBgSound.isPlaying && menu.BtnClickSound.isPlaying);
	}

	[Fact]
	public void ButtonsClickOnlyWhileSoundIsOn ()
	{
		Launch ();
		Input ("MoreGames");
		Assert.True (menu.BtnClickSound.isPlaying);
		Input ("sound", "MoreGames");
		Assert.False (menu.BtnClickSound.isPlaying);
	}

	[Fact]
	public void SettingShowsAnInterstitialAndThePanelAndCloseHidesIt ()
	{
		Launch ();
		Input ("Setting");
		Assert.True (menu.SettingPanel.activeSelf && output.ToString ().Contains ("ShowInterstitial"));
		Input ("Close");
		Assert.False (menu.SettingPanel.activeSelf);
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheirOwnPages ()
	{
		Launch ();
		Input ("RateUS");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details", output.ToString ());
		Input ("MoreGames");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer", output.ToString ());
	}

	[Fact]
	public void GiftButtonFollowsVideoReadinessAndShowsTheVideo ()
	{
		// No frame yet, so Start has not run and GiftBtn is still hidden as Hidden built it.
		menu = MenuScene.Build ();
		Assert.False (menu.GiftBtn.activeSelf);
		MenuScene.Frames (1);
		Assert.True (menu.GiftBtn.activeSelf);
		Input ("GiftBtn");
		Assert.Contains ("The ad was successfully shown.", output.ToString ());
		// Advertisement.IsReady returns this flag in the stub, so clearing it should hide the
		// button on the next frame.
		Advertisement.isInitialized = false;
		MenuScene.Frames (1);
		Assert.False (menu.GiftBtn.activeSelf);
	}

	[Fact]
	public void PlayShowsLoadingAndLoadsSceneSelectionOnceTheSliderIsFull ()
	{
		Launch ();
		MenuScene.Frames (90);
		Input ("Play");
		Assert.True (menu.LoadingPanel.activeSelf && !Application.isLoadingLevel);
		// 120 frames at 1/60 s are two seconds of engine time.
		MenuScene.Frames (120);
		Assert.Equal ("SceneSelection", Application.loadedScene);
	}

	[Fact]
	public void PlayLoadsNothingWhileLoadingIsOff ()
	{
		Launch ();
		menu.Loading = false;
		Input ("Play");
		MenuScene.Frames (120);
		Assert.False (menu.LoadingPanel.activeSelf || Application.isLoadingLevel);
	}

	[Fact]
	public void AnUnknownNameChangesNothing ()
	{
		Launch ();
		var before = output.ToString ();
		// An empty name reaches ButtonClick_Event; nothing at all may be printed, not even a click
		// sound.
		Input ("");
		Assert.Equal (before, output.ToString ());
	}
}
