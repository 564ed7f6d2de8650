/*
 * xUnit tests that drive the example's scenes through Host as the console program does: set keys,
 * touches, tilt or prefs, run frames, then read texts, prefs, positions, audio and the loaded
 * level. Host, Input, Time and PlayerPrefs are static and shared, so tests run one at a time and
 * the constructor resets prefs, held keys, the accelerometer flag and quit. The helpers give one
 * frame of input each, since Host.Frame clears keys down and touches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts at the menu of the example's scenes, as the game does, then sets the input, runs
/// frames and reads what the scripts wrote.
/// </summary>
public class GameTests {
	public GameTests() {
		Scenes.Register();
		// Cleared before the menu loads, so its first frame's Start finds no keys and sets the
		// defaults that FirstStartSetsOnlyMissingDefaults expects.
		PlayerPrefs.DeleteAll();
		Input.held.Clear();
		SystemInfo.supportsAccelerometer = false;
		// Escape on the menu sets quit, and Run stops after a frame while it is true.
		Host.quit = false;
		Load("MenuScene");
	}

	private static void Load(string scene) {
		Host.Load(scene);
		// One frame, so every Start has run before a test reads the scene; a frame that loads a
		// level gets one more.
		Host.Run(0);
	}

	private static GameObject Named(string name) => Host.objects.First(o => o.name == name);
	private static string TextOf(string name) => Named(name).GetComponent<Text>().text;

	private static void Press(KeyCode key) {
		Input.down.Add(key);
		Host.Run(0);
	}

	private static void Touch() {
		Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
		Host.Run(0);
	}

	private static void Goes(string from, string command, string to) {
		Load(from);
		// A command that parses as a KeyCode is down for the next frame; any other is a method
		// that Click calls, with no argument, on the first active script that has it, and a
		// LoadLevel takes effect at the end of that frame.
		if (Enum.TryParse(command, out KeyCode key)) Input.down.Add(key);
		else Scenes.Click(command, null);
		Host.Run(0);
		Assert.Equal(to, Application.loadedLevelName);
	}

	private static Player StartGame() {
		Load("FreeFall");
		// Returns the Player of the fresh scene after one frame with LeftArrow down; the tests
		// that use it expect time to be running from here.
		Press(KeyCode.LeftArrow);
		return Scenes.Find<Player>();
	}

	// Jumps whenever the player drops below the middle, so that it stays on screen.
	private static void Survive(float seconds) {
		// Steps Frame itself rather than Run, so the height is checked before every frame; one
		// second is 60 steps of 1/60.
		for (float run = 0; run < seconds; run += Host.Step) {
			if (Scenes.Find<Player>().transform.position.y < 0) Input.down.Add(KeyCode.UpArrow);
			Host.Frame();
		}
	}

	private static void Collide(Player player, string tag) {
		// Calls the Player's OnCollisionEnter2D directly, without Hit's nearest-platform search or
		// its frozen-time check.
		player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject("Rock") { tag = tag } });
	}

	[Fact]
	public void FirstStartSetsOnlyMissingDefaults() {
		// Defaults after the constructor's first menu: both volumes and difficulty 0.5, music and
		// sound on, character 0 owned and chosen; reloading then keeps a value already set.
		Assert.Equal(new object[] { 0.5f, 0.5f, 1, 1, 0.5f, 1, "0" }, new object[] {
			PlayerPrefs.GetFloat("Music Volume"), PlayerPrefs.GetFloat("Sound FX Volume"), PlayerPrefs.GetInt("Music On"),
			PlayerPrefs.GetInt("Sound FX On"), PlayerPrefs.GetFloat("Difficulty"), PlayerPrefs.GetInt("0bought"), PlayerPrefs.GetString("CurrentCharacter") });
		PlayerPrefs.SetInt("Music On", 0);
		Load("MenuScene");
		Assert.Equal(0, PlayerPrefs.GetInt("Music On"));
	}

	[Fact]
	public void MenuOpensEachSceneAndEscapeQuits() {
		Goes("MenuScene", "StartGame", "FreeFall");
		Goes("MenuScene", "ShowSettings", "Settings");
		Goes("MenuScene", "ShowInstructions", "Instructions");
		Goes("MenuScene", "ShowStore", "Store");
		Goes("MenuScene", "Escape", "MenuScene");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MusicPlaysOnFollowsThePrefsAndPausesWithTime() {
		var sources = Scenes.Find<MusicPlayer>().GetComponents<AudioSource>();
		// Runs 0.1 s past the end of the clip now playing, and one source is still playing
		// afterwards.
		Host.Run(sources.Single(s => s.isPlaying).clip.length + 0.1f);
		Assert.Single(sources, s => s.isPlaying);
		PlayerPrefs.SetFloat("Music Volume", 0.25f);
		PlayerPrefs.SetInt("Music On", 0);
		Host.Run(0);
		Assert.All(sources, s => Assert.Equal((0.25f, true), (s.volume, s.mute)));
		// Frozen time makes deltaTime 0 and stops both sources; back at 1, at least one plays
		// again.
		Time.timeScale = 0;
		Host.Run(0);
		Assert.DoesNotContain(sources, s => s.isPlaying);
		Time.timeScale = 1;
		Host.Run(0);
		Assert.Contains(sources, s => s.isPlaying);
	}

	[Fact]
	public void JumpSoundFollowsTheSoundFXPrefs() {
		Load("FreeFall");
		PlayerPrefs.SetFloat("Sound FX Volume", 0.25f);
		PlayerPrefs.SetInt("Sound FX On", 0);
		Host.Run(0);
		var jump = Scenes.Find<Player>().GetComponent<AudioSource>();
		Assert.Equal((0.25f, true), (jump.volume, jump.mute));
	}

	[Fact]
	public void SettingsShowAndSaveThePrefs() {
		PlayerPrefs.SetFloat("Music Volume", 0.1f);
		PlayerPrefs.SetFloat("Sound FX Volume", 0.2f);
		PlayerPrefs.SetFloat("Difficulty", 0.3f);
		PlayerPrefs.SetInt("Music On", 0);
		Load("Settings");
		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f }, new[] { "MusicSlider", "SoundFXSlider", "Difficulty" }.Select(n => Named(n).GetComponent<Slider>().value));
		// Sound FX On was set to 1 by the menu's first frame, so its toggle is on.
		Assert.Equal(new[] { false, true }, new[] { "ToggleMusic", "ToggleSoundFx" }.Select(n => Named(n).GetComponent<Toggle>().isOn));
		// Click parses the argument by parameter type: 0.7 as a float, true as a bool.
		Scenes.Click("changeMusicVolume", "0.7");
		Scenes.Click("changeSoundFXVolume", "0.8");
		Scenes.Click("changeDifficulty", "0.9");
		Scenes.Click("toggleMusic", "true");
		Scenes.Click("toggleSoundFX", "false");
		Assert.Equal(new object[] { 0.7f, 0.8f, 0.9f, 1, 0 }, new object[] { PlayerPrefs.GetFloat("Music Volume"),
			PlayerPrefs.GetFloat("Sound FX Volume"), PlayerPrefs.GetFloat("Difficulty"), PlayerPrefs.GetInt("Music On"), PlayerPrefs.GetInt("Sound FX On") });
		Goes("Settings", "backToMenu", "MenuScene");
		Goes("Settings", "openCredits", "Credits");
		Goes("Settings", "Escape", "MenuScene");
	}

	[Fact]
	public void CreditsOpenTheLinkAndGoBack() {
		// Captures the console, where OpenURL prints the link it is given.
		var output = new StringWriter();
		Console.SetOut(output);
		Load("Credits");
		Scenes.Click("openLink", null);
		Assert.Contains("http://waterflame.newgrounds.com/", output.ToString());
		Goes("Credits", "back", "MenuScene");
		Goes("Credits", "Escape", "MenuScene");
	}

	[Fact]
	public void InstructionsGoBack() {
		Goes("Instructions", "goBack", "MenuScene");
		Goes("Instructions", "Escape", "MenuScene");
	}

	[Fact]
	public void StoreBuysWithEnoughCoinsAndSelectsOwnedCharacters() {
		PlayerPrefs.SetInt("Coins", 250);
		Load("Store");
		Func<int, string> label = i => TextOf("Label " + i);
		Assert.Equal(new[] { "Selected", "Buy: 200", "Buy: 2500" }, new[] { 0, 1, 10 }.Select(label));
		// Passes the Button named 1; buying it costs 200 of the 250 coins and leaves 50, too few
		// for character 2, which stays at Buy: 200.
		Scenes.Click("characterClicked", "1");
		Scenes.Click("characterClicked", "2");
		Host.Run(0);
		Assert.Equal(new[] { "Selected", "Select", "Buy: 200", "50" }, new[] { label(0), label(1), label(2), TextOf("Coins") });
		Scenes.Click("characterClicked", "1");
		Host.Run(0);
		Assert.Equal(new[] { "Select", "Selected" }, new[] { 0, 1 }.Select(label));
	}

	[Fact]
	public void GameWaitsFrozenForATouchWithTheSelectedCharacter() {
		PlayerPrefs.SetString("CurrentCharacter", "3");
		Load("FreeFall");
		var player = Scenes.Find<Player>();
		Host.Run(0.5f);
		Assert.Equal((0f, false), (Time.timeScale, player.GetComponent<SpriteRenderer>().enabled));
		// Player and both ghosts show textures named 3, which Resources.Load reads from a PNG
		// under Resources beside the build, giving null when that file is missing.
		Assert.Equal(new[] { "3", "3", "3" }, player.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.texture.name));
		Touch();
		Assert.Equal((1f, true), (Time.timeScale, player.GetComponent<SpriteRenderer>().enabled));
	}

	[Fact]
	public void ArrowsAndTiltSteerAndTheEdgesWrap() {
		var player = StartGame();
		Input.held.Add(KeyCode.RightArrow);
		Host.Run(0);
		// 1.5 × orthographicSize 5 × aspect 9/16 = 4.21875 units a second, about 0.0703 per frame
		// at 1/60.
		var speed = 1.5f * 5 * 9 / 16;
		Assert.Equal(speed * Host.Step, player.transform.position.x, 4);
		Input.held.Clear();
		SystemInfo.supportsAccelerometer = true;
		// Tilt 0.05 moves nothing; tilt 0.2 moves at half the arrow speed.
		foreach (var (tilt, share) in new[] { (0.05f, 0f), (0.2f, 0.5f) }) {
			Input.acceleration = new Vector3(tilt, 0, 0);
			var x = player.transform.position.x;
			Host.Run(0);
			Assert.Equal(share * speed * Host.Step, player.transform.position.x - x, 4);
		}
		// 2.9 lies past the right edge at 45/16 ≈ 2.81, so one frame wraps the player to about
		// −2.7.
		player.transform.position = new Vector3(2.9f, 0, 0);
		Host.Run(0);
		Assert.InRange(player.transform.position.x, -2.8f, -2.6f);
	}

	[Fact]
	public void UpOrATouchSetsTheJumpSpeedAndGravityPulls() {
		var player = StartGame();
		var jump = player.GetComponent<AudioSource>();
		Host.Run(0.2f);
		Assert.InRange(player.transform.position.y, -1.4f, -1.1f);
		Assert.False(jump.isPlaying);
		var y = player.transform.position.y;
		Press(KeyCode.UpArrow);
		// One frame after Up, the player is 20 × 1/60 ≈ 0.333 above y with the jump sound started;
		// the touch frame adds the same again.
		Assert.Equal(y + 20 * Host.Step, player.transform.position.y, 4);
		Assert.True(jump.isPlaying);
		Touch();
		Assert.Equal(y + 40 * Host.Step, player.transform.position.y, 4);
	}

	[Fact]
	public void ScoreGrowsWithTimeAndDifficultyAndCharacterTenDoublesIt() {
		var player = StartGame();
		Survive(1);
		// About 130–135 after one second at difficulty 0.5; character 10 gives 262–270.
		Assert.InRange(player.score, 130, 135);
		Assert.Equal("Score: " + player.score + "m", TextOf("Score Display"));
		PlayerPrefs.SetString("CurrentCharacter", "10");
		player = StartGame();
		Survive(1);
		Assert.InRange(player.score, 262, 270);
	}

	[Fact]
	public void PlatformsRiseFromTheBottomEdgeAndGoOffScreen() {
		StartGame();
		var spawned = new List<GameObject>();
		while (spawned.Count < 10) {
			var before = Host.objects.ToArray();
			Survive(Host.Step);
			spawned.AddRange(Host.objects.Except(before).Where(o => o.name == "Platform(Clone)"));
		}
		// Across the portrait view's width, 5 × 9/16 either side of the middle.
		Assert.All(spawned, p => Assert.InRange(p.transform.position.x, -45 / 16f, 45 / 16f));
		var platform = spawned[^1];
		// Starts at the bottom edge, y = −5 for orthographicSize 5 with the camera at 0; its width
		// runs from about 1.84 to 2.69.
		Assert.Equal(-5f, platform.transform.position.y);
		Assert.InRange(platform.transform.localScale.x, 1 + 0.3f * 45 / 16, 1 + 0.6f * 45 / 16);
		Survive(0.5f);
		// Rises about 3 units in half a second, and is gone from the scene within 1.5 s more.
		Assert.InRange(platform.transform.position.y, -2.1f, -1.8f);
		Assert.Contains(platform, Host.objects);
		Survive(1.5f);
		Assert.DoesNotContain(platform, Host.objects);
	}

	[Fact]
	public void AHitOnTheMapShowsTheScoreAndBanksTheCoins() {
		PlayerPrefs.SetInt("Coins", 5);
		PlayerPrefs.SetInt("High Score", 100);
		var player = StartGame();
		Survive(2);
		Collide(player, "Map");
		var score = player.score;
		Assert.Equal((0f, true), (Time.timeScale, Named("Restart Dialog").activeSelf));
		// Coins added are score / 75 in integer division, so a score of 270 banks 3 and Total
		// shows 8 with the 5 already saved.
		Assert.Equal(new[] { "Score: " + score, "High Score: " + score, "New High Score!", "+ " + score / 75, "Total: " + (5 + score / 75) },
			new[] { "Score", "High Score", "New High Score", "Coins Added", "Total Coins" }.Select(TextOf));
		Scenes.Set("DifficultyRestart", "0.9");
		Host.Run(0);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("Difficulty"));
	}

	[Fact]
	public void OnlyTheMapOrTheEdgesEndARunAndOnlyABeatenHighScoreIsNew() {
		PlayerPrefs.SetInt("High Score", 1000);
		var player = StartGame();
		// An untagged hit leaves time running; left to fall for a second, the run ends, the high
		// score of 1000 stands and the New High Score text stays empty.
		Collide(player, "Untagged");
		Assert.Equal(1, Time.timeScale);
		Host.Run(1);
		Assert.Equal((0f, "", "High Score: 1000"), (Time.timeScale, TextOf("New High Score"), TextOf("High Score")));
		player = StartGame();
		// y = 5.5 is above the top edge at 5, which also ends the run.
		player.transform.position = new Vector3(0, 5.5f, 0);
		Host.Run(0);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseDialogFreezesAndResumesAndLeaves() {
		var player = StartGame();
		var dialog = Named("Pause Dialog");
		Assert.False(dialog.activeSelf);
		Scenes.Click("PauseGame", null);
		Assert.Equal((true, 0f), (dialog.activeSelf, Time.timeScale));
		Scenes.Click("Resume", null);
		Assert.Equal((false, 1f), (dialog.activeSelf, Time.timeScale));
		Scenes.Click("RestartGame", null);
		Host.Run(0);
		Assert.NotSame(player, Scenes.Find<Player>());
		Scenes.Click("PauseGame", null);
		Scenes.Click("ExitToMenu", null);
		Host.Run(0);
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Contains(Scenes.Find<MusicPlayer>().GetComponents<AudioSource>(), s => s.isPlaying);
		Goes("FreeFall", "Escape", "MenuScene");
	}

	[Fact]
	public void DeveloperScriptsSetTheCoinsAndWipeThePrefs() {
		new GameObject("SetPrefs").AddComponent<SetPrefs>();
		// The script's Start runs in this frame and sets 2000 coins; RemoveKeys below then leaves
		// no Coins key.
		Host.Run(0);
		Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
		new GameObject("RemoveKeys").AddComponent<RemoveKeys>();
		Host.Run(0);
		Assert.False(PlayerPrefs.HasKey("Coins"));
	}
}
