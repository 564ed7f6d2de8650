using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that the scripts load, each made as its scene in Unity's editor would be: the objects
/// that the scripts use, their scripts attached and public fields wired, in an order that lets each
/// Start find what it needs.
/// </summary>
public static class Scenes {
	public static void Register() {
		Host.scenes["MenuScene"] = () => {
			Make("FirstTimeSetup", null, typeof(FirstTimeSetup));
			Make("UIManagerScript", null, typeof(UIManagerScript));
			Music();
		};
		Host.scenes["Settings"] = () => {
			Make("SettingsUIHandler", null, typeof(SettingsUIHandler));
			foreach (var script in new[] { typeof(MusicSlider), typeof(SoundFXSlider), typeof(Difficulty) }) Make(script.Name, null, typeof(Slider), script);
			foreach (var script in new[] { typeof(ToggleMusic), typeof(ToggleSoundFx) }) Make(script.Name, null, typeof(Toggle), script);
		};
		Host.scenes["Instructions"] = () => Make("InstructionsUIHandler", null, typeof(InstructionsUIHandler));
		Host.scenes["Credits"] = () => Make("CreditsUIHandler", null, typeof(CreditsUIHandler));
		Host.scenes["Store"] = Store;
		Host.scenes["FreeFall"] = FreeFall;
	}

	/// <summary>
	/// The first script of that type in the loaded scene.
	/// </summary>
	public static T Find<T>() => Host.objects.SelectMany(o => o.GetComponents<T>()).FirstOrDefault();

	/// <summary>
	/// The event that a button, slider or toggle sends: calls that method on the script in the scene
	/// that has it, with arg read as a float, a bool or the name of a Button.
	/// </summary>
	public static void Click(string method, string arg) {
		var target = Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
			.First(b => b.GetType().GetMethod(method) != null);
		var call = target.GetType().GetMethod(method);
		var args = call.GetParameters().Select(p => p.ParameterType == typeof(float) ? float.Parse(arg)
			: p.ParameterType == typeof(bool) ? bool.Parse(arg)
			: (object) Host.objects.First(o => o.name == arg).GetComponent<Button>()).ToArray();
		call.Invoke(target, args);
	}

	/// <summary>
	/// Moves the slider or toggle of that name.
	/// </summary>
	public static void Set(string name, string value) {
		var control = Host.objects.First(o => o.name == name);
		if (control.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value);
		else control.GetComponent<Toggle>().isOn = bool.Parse(value);
	}

	/// <summary>
	/// The player collides with the nearest platform. Physics doesn't step while time is frozen.
	/// </summary>
	public static void Hit() {
		var player = Find<Player>().gameObject;
		var at = player.transform.position;
		var platform = Host.objects.Where(o => o.GetComponent<Platform>() != null)
			.OrderBy(o => Math.Abs(o.transform.position.x - at.x) + Math.Abs(o.transform.position.y - at.y)).FirstOrDefault();
		if (platform != null && Time.timeScale > 0) player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = platform });
	}

	private static GameObject Make(string name, Transform parent, params Type[] components) {
		var made = new GameObject(name);
		made.transform.parent = parent;
		foreach (var type in components) made.AddComponent(type);
		return made;
	}

	private static T Make<T>(string name, Transform parent) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

	private static void Music() {
		var music = Make("Music", null, typeof(AudioSource), typeof(AudioSource), typeof(MusicPlayer), typeof(MusicVolume), typeof(MuteMusic), typeof(PauseMusic));
		var sources = music.GetComponents<AudioSource>();
		sources[0].clip = new AudioClip { name = "Track 1", length = 95 };
		sources[1].clip = new AudioClip { name = "Track 2", length = 120 };
	}

	private static void Store() {
		Make("StoreUIHandler", null, typeof(StoreUIHandler));
		for (int i = 0; i <= 10; i++) {
			var button = Make(i.ToString(), null, typeof(Button), typeof(Image), typeof(Character));
			Make<Text>("Label " + i, button.transform);
			button.GetComponent<Character>().coin = Make<Image>("Coin " + i, button.transform);
		}
		Make("Coins", null, typeof(Text), typeof(CoinDisplayUpdater));
	}

	private static void FreeFall() {
		var camera = Make<Camera>("Main Camera", null);
		camera.orthographicSize = 5;
		camera.aspect = 9 / 16f;

		var restartDialog = Make("Restart Dialog", null, typeof(RestartDialog));
		foreach (var name in new[] { "Score", "High Score", "New High Score", "Coins Added", "Total Coins" }) Make<Text>(name, restartDialog.transform);
		Make("DifficultyRestart", restartDialog.transform, typeof(Slider), typeof(DifficultyRestart));
		var pauseDialog = Make("Pause Dialog", null, typeof(Text), typeof(PauseDialog));
		pauseDialog.GetComponent<Text>().text = "Paused";
		Make<GameDialogManager>("GameDialogManager", null).pauseDialog = pauseDialog;

		var tapToContinue = Make<Text>("Tap To Continue", null);
		tapToContinue.text = "Tap to continue";
		var player = Make("Player", null, typeof(SpriteRenderer), typeof(AudioSource), typeof(SoundFXVolume), typeof(MuteSoundFX), typeof(Player));
		player.GetComponent<AudioSource>().clip = new AudioClip { name = "Jump", length = 0.3f };
		Make<SpriteRenderer>("Ghost Right", player.transform);
		Make<SpriteRenderer>("Ghost Left", player.transform);
		var script = player.GetComponent<Player>();
		script.tapToContinue = tapToContinue;
		script.instructions = Make<Image>("Instructions", null);
		script.restartDialog = restartDialog;
		script.scoreDisplay = Make<Text>("Score Display", null);

		var platform = Make("Platform", null, typeof(Platform), typeof(SpriteRenderer));
		platform.tag = "Map";
		platform.transform.localScale = new Vector3(1, 0.3f, 1);
		Host.objects.Remove(platform);
		Make<PlatformGenerator>("PlatformGenerator", null).plat = platform;
		Music();
	}
}
