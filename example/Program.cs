// A console host that does the engine's part for the scripts in src/. It builds each scene's
// objects, wires the scripts' public fields, sends the lifecycle messages and clicks the buttons, one
// command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;

// Reads commands from standard input until it ends and prints one reply for each, all handled by
// one Host. The Host does the engine's part: it builds each script with fresh Text and Button
// objects in its public fields, sends lifecycle messages by name and answers with what the Texts
// show. It keeps the latest script of each kind, so run, coin, gem, points and over need an
// earlier play, continue needs over, draw needs lottery and next needs cameras. Without them the
// field is null and the command throws, which ends the loop.
Host host = new Host();
string line;
while ((line = Console.ReadLine()) != null) {
	Console.WriteLine(host.Run(line));
}

public class Host {
	public MainMenuScript menu;
	public HUDScript hud;
	public GameOverScript gameOver;
	public LotteryScriptNew lottery;
	public CameraSwitch cameras;

	// The GameControl object is made once and outlives every scene.
	public Host() {
		GameObject control = new GameObject("GameControl");
		// GemCost is set before Awake is sent, so Awake already sees 3; the tests expect a first
		// continue to cost 3 gems and the next 6.
		control.AddComponent<GameControl>().GemCost = 3;
		control.SendMessage("Awake");
	}

	public string Run(string line) {
		// A blank line gives no words, so FirstOrDefault yields null and the reply is the help
		// text.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Cleared on each command, so a reply reports only a scene asked for during that command.
		SceneManager.requestedScene = null;
		switch (words.FirstOrDefault()) {
			case "menu":
				menu = Open<MainMenuScript>();
				menu.gameObject.SendMessage("Start");
				return Labels(menu) + (SceneManager.requestedScene == null ? "" : "\nscene asked for: " + SceneManager.requestedScene);
			case "play":
				return Play();
			case "run":
				hud.player.position = new Vector3(Number(words[2]), 0, 0);
				Time.deltaTime = 0.1f;
				// Frames are a fixed 0.1 s, and their count is the seconds times ten, rounded:
				// "run 2 4" sends Update and LateUpdate 20 times with the player at x 4, while
				// "run 0.04 4" sends none.
				for (int frame = (int)Math.Round(Number(words[1]) * 10); frame > 0; frame--) {
					hud.gameObject.SendMessage("Update");
					hud.gameObject.SendMessage("LateUpdate");
				}
				return "score: " + GameControl.control.score + "\ndistance: " + GameControl.control.distance + "\n" + Labels(hud);
			case "coin":
				hud.IncreaseCoins(int.Parse(words[1]));
				return LateLabels();
			case "gem":
				hud.IncreaseHearts(int.Parse(words[1]));
				return LateLabels();
			case "points":
				hud.IncreaseScore(int.Parse(words[1]));
				return LateLabels();
			case "over":
				// The run is ended before the game-over screen starts, so its Start sees the ended
				// run's values.
				hud.gameObject.SendMessage("OnDisable");
				gameOver = Open<GameOverScript>();
				gameOver.gameObject.SendMessage("Start");
				return Labels(gameOver);
			case "continue":
				gameOver.ContinueGame();
				string paid = "gems: " + GameControl.control.gems + "\ncost: " + GameControl.control.GemCost;
				// When the continue asks for scene 1, the host opens the fresh run itself.
				return SceneManager.requestedScene == 1 ? paid + "\nscene asked for: 1\n" + Play() : paid;
			case "lottery":
				lottery = Open<LotteryScriptNew>();
				lottery.gameObject.SendMessage("Awake");
				lottery.gameObject.SendMessage("Start");
				return Labels(lottery) + "\nbutton on: " + lottery.submitButton.interactable;
			case "draw":
				// A switched-off button can't be clicked, so the draw is refused and no coins
				// change.
				if (!lottery.submitButton.interactable) {
					return "the draw button is off";
				}
				lottery.SelectRarity();
				return Labels(lottery) + "\nmessage colour: " + lottery.winningMessage.color + "\nbutton on: " + lottery.submitButton.interactable + "\ncharacterId: " + GameControl.control.characterId;
			// "cameras" with no names falls through to the help text.
			case "cameras" when words.Length > 1:
				cameras = Open<CameraSwitch>();
				cameras.objects = words.Skip(1).Select(name => new GameObject(name)).ToArray();
				foreach (GameObject other in cameras.objects.Skip(1)) {
					other.SetActive(false);
				}
				cameras.gameObject.SendMessage("OnEnable");
				return Labels(cameras);
			case "next":
				cameras.NextCamera();
				return Labels(cameras) + "\nactive: " + string.Join(" ", cameras.objects.Where(o => o.activeSelf).Select(o => o.name));
			case "scroll":
				InputAxisScrollbar scrollbar = new GameObject("scrollbar").AddComponent<InputAxisScrollbar>();
				scrollbar.axis = "Horizontal";
				scrollbar.gameObject.SendMessage("OnEnable");
				// The value is set only after OnEnable, and the reply reads the axis back from the
				// input manager, which gives 0 for a name never set.
				scrollbar.value = Number(words[1]);
				return "Horizontal: " + CrossPlatformInputManager.GetAxis("Horizontal");
			default:
				return "commands: menu, play, run SECONDS X, coin N, gem N, points N, over, continue, lottery, draw, cameras NAME..., next, scroll V";
		}
	}

	// Opens the run, scene 1.
	public string Play() {
		GameObject player = new GameObject("player");
		player.AddComponent<SpriteRenderer>();
		hud = Open<HUDScript>();
		// Wired before Awake so that Awake and Start find the player.
		hud.player = player.transform;
		hud.gameObject.SendMessage("Awake");
		hud.gameObject.SendMessage("Start");
		return Labels(hud) + "\nplayer colour: " + player.GetComponent<SpriteRenderer>().color;
	}

	string LateLabels() {
		// Sending LateUpdate makes the HUD refresh its Texts before they are read back.
		hud.gameObject.SendMessage("LateUpdate");
		return Labels(hud);
	}

	// A scene with the script on its own object, each of its Text and Button fields on another.
	static T Open<T>() where T : MonoBehaviour, new() {
		// Only public fields typed exactly Text or Button are filled, each with its own object
		// named after the field; other fields stay null.
		T script = new GameObject(typeof(T).Name).AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(Text)) {
				field.SetValue(script, new GameObject(field.Name).AddComponent<Text>());
			} else if (field.FieldType == typeof(Button)) {
				field.SetValue(script, new GameObject(field.Name).AddComponent<Button>());
			}
		}
		return script;
	}

	// What each Text of the script shows.
	static string Labels(MonoBehaviour script) {
		return string.Join("\n", script.GetType().GetFields().Where(f => f.FieldType == typeof(Text)).Select(f => f.Name + ": " + ((Text)f.GetValue(script)).text));
	}

	/// <summary>
	/// Invariant culture, so "0.75" parses the same on any system; a malformed word throws.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
