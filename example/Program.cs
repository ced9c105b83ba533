// The start, the host's part: builds the menu scene, runs frames, and turns typed lines into clicks.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene {
	/// <summary>
	/// Each component gets its own new GameObject, named after it.
	/// </summary>
	static T Add<T> (string name) where T : Component, new() => new GameObject (name).AddComponent<T> ();
	/// <summary>
	/// Sets activeSelf directly, not through SetActive, so the object starts hidden without
	/// printing.
	/// </summary>
	static GameObject Hidden (string name) => new GameObject (name) { activeSelf = false };

	public static MainMenuManager Build ()
	{
		Add<GoogleMobileAdsDemoScript> ("adMob");
		var menu = Add<MainMenuManager> ("MainMenuManager");
		menu.SettingPanel = Hidden ("SettingPanel");
		menu.LoadingPanel = Hidden ("LoadingPanel");
		menu.GiftBtn = Hidden ("GiftBtn");
		menu.MusicTgl = Add<Toggle> ("MusicTgl");
		menu.SoundTgl = Add<Toggle> ("SoundTgl");
		menu.MainBgSound = Add<AudioSource> ("MainBgSound");
		menu.BtnClickSound = Add<AudioSource> ("BtnClickSound");
		menu.LoadingSlider = Add<Slider> ("LoadingSlider");
		return menu;
	}

	public static void Input (MainMenuManager menu, string line)
	{
		if (line == "music") {
			// XOR with true flips the toggle before the menu handler runs.
			menu.MusicTgl.isOn ^= true;
			menu.ToggleMusic ();
		} else if (line == "sound") {
			menu.SoundTgl.isOn ^= true;
			menu.ToggleSound ();
		} else
			menu.ButtonClick_Event (line);
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame (1 / 60f);
	}

	static void Main ()
	{
		var menu = Build ();
		// One frame runs Awake and Start before the first typed line.
		Frames (1);
		string line;
		// Ends when input runs out (ReadLine gives null) or once a scene load has been requested.
		while (!Application.isLoadingLevel && (line = Console.ReadLine ()) != null) {
			Input (menu, line);
			// Sixty frames advance engine time by one second.
			Frames (60);
		}
	}
}
