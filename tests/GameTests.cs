/*
 * xUnit tests that send the Host commands, then check the shared GameControl instance and the
 * stats file it writes. Each test gets a new temporary folder as its working directory, so the
 * file starts absent. Each test also clears GameControl.control before building its Host, so that
 * host's GameControl becomes the instance. Parallel runs are off because the scripts keep static
 * state, and Dispose leaves and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

// The scripts share static state (GameControl.control, the working directory), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the scripts through the example's host, in a fresh folder as the working directory.
public class GameTests : IDisposable {
	/// <summary>
	/// Field initializers run before the constructor body, so the folder exists by the time it
	/// becomes the working directory.
	/// </summary>
	readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly Host host;
	readonly GameControl control;

	public GameTests() {
		Directory.SetCurrentDirectory(folder);
		// Without this, the new host's GameControl would meet the previous test's instance and be
		// deactivated as a copy, as the end of the first test shows.
		GameControl.control = null;
		host = new Host();
		control = GameControl.control;
	}

	public void Dispose() {
		// Leaves the folder before deleting it, so the working directory never points at a removed
		// path.
		Directory.SetCurrentDirectory(Path.GetTempPath());
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Reads the file back, so assertions check what was written rather than the fields in memory.
	/// </summary>
	static PlayerData Saved() => JsonUtility.FromJson<PlayerData>(File.ReadAllText("RobotRunStats.json"));

	[Fact]
	public void ProgressSurvivesALaterLoadButScoreAndASecondCopyDoNot() {
		control.coins = 7;
		control.Load();
		Assert.Equal(7, control.coins);

		control.coins = 42;
		control.gems = 3;
		control.highScore = 80;
		control.characterId = 11;
		control.version = 2;
		control.uncommonItem3 = true;
		control.rareItem2 = true;
		control.score = 99;
		control.Save();
		// The score stays out of the file, so the reload below keeps the 5 set in memory rather
		// than 99.
		Assert.DoesNotContain("\"score\"", File.ReadAllText("RobotRunStats.json"));
		control.coins = control.gems = control.highScore = control.characterId = control.version = 0;
		control.uncommonItem3 = control.rareItem2 = false;
		control.score = 5;
		control.Load();
		Assert.Equal(new float[] { 42, 3, 80, 11, 2, 5 }, new[] { control.coins, control.gems, control.highScore, control.characterId, control.version, control.score });
		Assert.True(control.uncommonItem3 && control.rareItem2 && !control.rareItem1);

		GameObject copy = new GameObject("GameControl");
		copy.AddComponent<GameControl>();
		copy.SendMessage("Awake");
		// A second GameControl leaves the instance unchanged, and its own object ends up inactive.
		Assert.Same(control, GameControl.control);
		Assert.False(copy.activeSelf);
		Assert.True(control.gameObject.activeSelf);
	}

	[Fact]
	public void MenuSavesAFirstStartThenGrantsTheBonusOnce() {
		host.Run("menu");
		// The first menu in a fresh folder asks for scene 6 and saves version 1.
		Assert.Equal(6, SceneManager.requestedScene);
		Assert.Equal(1, Saved().version);

		host.Run("menu");
		Assert.Null(SceneManager.requestedScene);
		// The second menu asks for no scene and grants 500 coins, moving the saved version to 2.
		Assert.Equal(new float[] { 500, 2 }, new[] { Saved().coins, Saved().version });
		Assert.StartsWith("Thanks for playing", host.menu.SubTitleText.text);
		Assert.Equal(new[] { "500", "0", "Version: 2" }, new[] { host.menu.coinsText.text, host.menu.gemText.text, host.menu.versionText.text });

		host.Run("menu");
		// A third menu leaves 500 coins, so the bonus is granted only once.
		Assert.Equal(500, control.coins);
		Assert.Equal(500, Saved().coins);
	}

	[Fact]
	public void TheRunScoresTimeTimesTheMultiplierAndCarriesDistance() {
		control.characterId = 11;
		control.distance = 5;
		host.Run("play");
		Assert.Equal(Color.clear, host.hud.player.GetComponent<SpriteRenderer>().color);

		host.Run("run 2 4");
		// After twenty 0.1 s frames the score is 60, and the distance grows from the carried 5 to
		// 15 rather than restarting.
		Assert.Equal(60, control.score);
		Assert.Equal(15, control.distance);
		Assert.Equal("60", host.hud.scoreText.text);

		host.Run("points 5");
		// Adding 5 points moves the score from 60 to 75, so more than the 5 given are added.
		Assert.Equal(75, control.score);
		Assert.Equal("75", host.hud.scoreText.text);
	}

	[Fact]
	public void EndingTheRunDropsFractionsAndRaisesOnlyAHigherBest() {
		host.Run("play");
		control.highScore = 100;
		control.Save();
		control.score = 60.7f;
		control.distance = 9.5f;
		host.Run("over");
		// Ending the run drops the fractions, taking 60.7 to 60 and 9.5 to 9. The best stays 100
		// because 60 is lower.
		Assert.Equal(new float[] { 60, 9, 100 }, new[] { control.score, control.distance, control.highScore });

		control.score = 120.5f;
		host.hud.gameObject.SendMessage("OnDisable");
		// Ending the run again with 120.5 raises the best to 120, and the next play keeps it.
		Assert.Equal(120, control.highScore);
		host.Run("play");
		Assert.Equal(120, control.highScore);
	}

	[Fact]
	public void PickupsCountTheCoinMultiplierAndAreSaved() {
		control.characterId = 10;
		host.Run("play");
		Assert.Equal(new Color32(255, 215, 0, 255), host.hud.player.GetComponent<SpriteRenderer>().color);

		host.Run("coin 1");
		// A single coin counts as 5 and reaches the file without any save call from the test.
		Assert.Equal(5, Saved().coins);
		Assert.Equal("5", host.hud.coinsText.text);

		host.Run("gem 2");
		host.Run("gem 1");
		Assert.Equal(3, Saved().gems);
		Assert.Equal("3", host.hud.gemsText.text);
	}

	[Fact]
	public void GameOverContinuesOnlyWithEnoughGems() {
		control.gems = 4;
		control.score = 27;
		control.highScore = 30;
		host.Run("play");
		host.Run("over");
		Assert.Equal(new[] { "x3 To Continue", "0", "4", "Score: 27", "Best: 30" }, new[] { host.gameOver.continueText.text, host.gameOver.coinText.text, host.gameOver.gemText.text, host.gameOver.scoreText.text, host.gameOver.highScoreText.text });

		HUDScript firstRun = host.hud;
		host.Run("continue");
		Assert.Equal(1, SceneManager.requestedScene);
		// Continuing spends 3 of the 4 gems, leaving 1, doubles the cost to 6 and saves; the host
		// then opens a new HUD.
		Assert.Equal(new float[] { 1, 6 }, new[] { control.gems, control.GemCost });
		Assert.Equal(1, Saved().gems);
		Assert.NotSame(firstRun, host.hud);

		host.Run("over");
		host.Run("continue");
		// With 1 gem against a cost of 6, no scene is asked for and nothing changes.
		Assert.Null(SceneManager.requestedScene);
		Assert.Equal(new float[] { 1, 6 }, new[] { control.gems, control.GemCost });
	}

	[Fact]
	public void WithEverySkinOwnedEachDrawCostsAHundredForANonSkinPrize() {
		// Sets every public bool field, so every skin counts as owned.
		foreach (var flag in typeof(GameControl).GetFields().Where(f => f.FieldType == typeof(bool))) {
			flag.SetValue(control, true);
		}
		control.coins = 2000;
		control.Save();
		host.Run("lottery");
		// message: coins won, gems won, colour
		var prizes = new Dictionary<string, (float, float, Color)> {
			["You found nothing. Try Again!"] = (0, 0, new Color32(255, 255, 255, 255)),
			["You found 25 coins!"] = (25, 0, new Color32(246, 255, 0, 255)),
			["You found 1 gem!"] = (0, 1, new Color32(247, 8, 9, 255)),
			["You found 2 gems!"] = (0, 2, new Color32(247, 8, 9, 255)),
		};
		for (int draw = 0; draw < 20; draw++) {
			float coins = control.coins, gems = control.gems;
			host.Run("draw");
			// A message outside the four listed throws KeyNotFoundException and fails the test.
			var (coinsWon, gemsWon, colour) = prizes[host.lottery.winningMessage.text];
			// Each draw costs 100 coins, offset by its prize, so 2000 coins cover all 20 draws.
			Assert.Equal(new[] { coins - 100 + coinsWon, gems + gemsWon }, new[] { control.coins, control.gems });
			Assert.Equal(colour, host.lottery.winningMessage.color);
		}
		Assert.Equal(0, control.characterId);
	}

	[Fact]
	public void DrawingASkinEquipsItAndSavesItsFlag() {
		control.coins = 1000000;
		host.Run("lottery");
		// Draws until a skin is equipped or 1000 draws pass; the million coins cannot run out
		// first.
		for (int draw = 0; draw < 1000 && control.characterId == 0; draw++) {
			host.Run("draw");
		}
		int id = (int)control.characterId;
		// Maps the id to its flag: ids 1 to 5 are commonItem1 to 5, ids 6 to 9 are uncommonItem1
		// to 4, and ids from 10 are rareItem. For example, id 7 gives uncommonItem2.
		string flag = id <= 5 ? "commonItem" + id : id <= 9 ? "uncommonItem" + (id - 5) : "rareItem" + (id - 9);
		PlayerData saved = Saved();
		Assert.Equal(id, saved.characterId);
		// The drawn skin's flag must be the only true bool in the saved file.
		Assert.Equal(new[] { flag }, typeof(PlayerData).GetFields().Where(f => f.FieldType == typeof(bool) && (bool)f.GetValue(saved)).Select(f => f.Name));
		Assert.EndsWith("skin for your character!", host.lottery.winningMessage.text);
	}

	[Fact]
	public void BelowAHundredCoinsTheDrawButtonIsOff() {
		control.coins = 99;
		host.Run("lottery");
		Assert.False(host.lottery.submitButton.interactable);
		Assert.Equal("the draw button is off", host.Run("draw"));
		// At 99 coins the host refuses the draw and no coins are spent.
		Assert.Equal(99, control.coins);
	}

	[Fact]
	public void NextCameraWrapsWithExactlyOneActive() {
		host.Run("cameras a b c");
		Assert.Equal("a", host.cameras.text.text);
		foreach (string name in new[] { "b", "c", "a" }) {
			host.Run("next");
			Assert.Equal(name, host.cameras.text.text);
			// The cameras cycle b, c and back to a, with exactly one active after each step.
			Assert.Equal(name, Assert.Single(host.cameras.objects, o => o.activeSelf).name);
		}
	}

	[Fact]
	public void TheScrollbarSetsItsAxis() {
		host.Run("scroll 0.75");
		// The scrollbar's 0.75 reaches the axis as 0.5, so the value is not passed through
		// unchanged.
		Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("Horizontal"));
	}
}
