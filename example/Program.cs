// Does the Unity player's part on the console: loads MenuScene, then runs frames on typed commands
// and prints what the scene shows after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Typed numbers parse, and floats print, with a dot whatever the machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
// Register must fill Host.scenes first, since Load throws for an unknown name; Run(0) still runs
// one frame, so each Start has run before the first Show.
Host.Load("MenuScene");
Host.Run(0);
Show();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	try {
		float seconds = 0;
		switch (words[0]) {
			case "hold":
				// Down lasts only the first frame of this command's run, while held lasts every
				// frame of it, so "hold LeftArrow 0.5" holds the key for about 30 frames of 1/60
				// s.
				Input.held.Add(Enum.Parse<KeyCode>(words[1]));
				Input.down.Add(Enum.Parse<KeyCode>(words[1]));
				seconds = float.Parse(words[2]);
				break;
			case "tap": Input.touches = new[] { new Touch { phase = TouchPhase.Began } }; break;
			case "tilt":
				SystemInfo.supportsAccelerometer = true;
				Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0);
				break;
			case "hit": Scenes.Hit(); break;
			case "click": Scenes.Click(words[1], words.ElementAtOrDefault(2)); break;
			case "set": Scenes.Set(words[1], words[2]); break;
			// Looks the type up by full name in the scripts' assembly and throws when there is
			// none; its Start runs in the next frame.
			case "add": new GameObject(words[1]).AddComponent(typeof(Player).Assembly.GetType(words[1], true)); break;
			case "wait": seconds = float.Parse(words[1]); break;
			// Any other word is a key down for one frame; a word that is no KeyCode throws and is
			// printed below.
			default: Input.down.Add(Enum.Parse<KeyCode>(words[0])); break;
		}
		Host.Run(seconds);
	}
	catch (Exception e) {
		Console.WriteLine("! " + e.Message);
	}
	Input.held.Clear();
	if (!Host.quit) Show();
}

static void Show() {
	Console.WriteLine("[" + Application.loadedLevelName + "]");
	foreach (var shown in Host.objects.Where(o => o.activeInHierarchy)) {
		foreach (var component in shown.GetComponents<Component>()) {
			var text = component switch {
				Text label => label.text,
				Slider slider => "slider " + slider.value,
				Toggle toggle => "toggle " + (toggle.isOn ? "on" : "off"),
				SpriteRenderer sprite when sprite.enabled => $"at ({sprite.transform.position.x:0.00}, {sprite.transform.position.y:0.00})",
				AudioSource audio => (audio.isPlaying ? "playing" : "stopped") + ", volume " + audio.volume + (audio.mute ? ", muted" : ""),
				_ => null
			};
			if (text != null) Console.WriteLine("  " + shown.name + ": " + text);
		}
	}
}
