/*
 * Drives the in-run HUD. On waking it tints the player sprite from the stored skin id and sets
 * coin and score multipliers. Each frame it adds time-based score and works out distance from the
 * player's x position. Pickups add to the shared totals and save at once. On disable, score and
 * distance are cut to whole numbers, and a new best score is saved.
 */
using UnityEngine;
using UnityEngine.UI;


public class HUDScript : MonoBehaviour {


	public float previousDistance;
	public Transform player;
	public Text coinsText;
	public Text gemsText;
	public Text scoreText;
	private int CoinMod = 1;
	private int ScoreMod = 1;

	void Awake() {
		// The float id is truncated to an int. Ids 0 or outside 1 to 11 leave the sprite colour as
		// it is and both multipliers at 1.
		switch ((int)GameControl.control.characterId) {
			case 1:
				player.GetComponent<SpriteRenderer> ().color = Color.red;
				break;

			case 2:
				player.GetComponent<SpriteRenderer> ().color = new Color32 (255,115,000,255);
				break;

			case 3:
				player.GetComponent<SpriteRenderer> ().color = Color.green;
				break;

			case 4:
				player.GetComponent<SpriteRenderer> ().color = Color.blue;
				break;

			case 5:
				player.GetComponent<SpriteRenderer> ().color = new Color32 (255, 192, 203,255);
				break;

			case 6:
				player.GetComponent<SpriteRenderer> ().color = Color.cyan;
				break;
			case 7:
				player.GetComponent<SpriteRenderer> ().color = new Color32 (220, 000, 255,255);
				break;

			case 8:
				player.GetComponent<SpriteRenderer> ().color = new Color32 (255, 180, 140,255);
				break;

			case 9:
				player.GetComponent<SpriteRenderer> ().color = new Color32 (94, 38, 18, 255);
				break;

			case 10:
				player.GetComponent<SpriteRenderer> ().color = new Color32 (255, 215, 00, 255);
				// With this skin a pickup worth 10 coins adds 50.
				CoinMod = 5;
				break;

			case 11:
				player.GetComponent<SpriteRenderer> ().color = Color.clear;
				// With this skin every score gain, timed or from pickups, is tripled.
				ScoreMod = 3;
				break;
		}
		// Captured before Start calls Load, from the distance kept in memory. Distance from an
		// earlier run therefore carries into a continued run.
		previousDistance = GameControl.control.distance;
	}

	void Start() {

		// Load restores coins and gems from the file but does not touch score or distance.
		GameControl.control.Load ();

		coinsText.text = GameControl.control.coins.ToString();
		gemsText.text = GameControl.control.gems.ToString();
	}

	void Update () {

		// Adds 10 points per second of play. At 60 frames a second that is about 0.167 a frame, or
		// about 0.5 a frame with ScoreMod 3.
		GameControl.control.score += (Time.deltaTime * 10)*ScoreMod;
		// The +6 offset makes a player at x = -6 count as zero distance beyond previousDistance.
		GameControl.control.distance = previousDistance + player.position.x + 6;

	}

	void LateUpdate () {
		// Runs after Update, so the label shows this frame's score with the fraction dropped.
		scoreText.text = ((int)GameControl.control.score).ToString();
	}
		

	public void IncreaseScore (int amount) {

		GameControl.control.score += amount*ScoreMod;

	}

	public void IncreaseCoins (int amount) {

		GameControl.control.coins += amount*CoinMod;

		GameControl.control.Save ();
		// Calling Start again reloads the file just written and refreshes both labels.
		Invoke ("Start", 0f);
			

	}

	public void IncreaseHearts (int amount) {

		GameControl.control.gems += amount;

		GameControl.control.Save ();
		Invoke ("Start", 0f);
	}
		
	void OnDisable (){
		// Fractions are dropped before comparing with the best. A new best is saved at once, as the
		// next Load would replace it.
		GameControl.control.distance = (int)GameControl.control.distance;
		GameControl.control.score = (int)GameControl.control.score;
		if (GameControl.control.score > GameControl.control.highScore){
			GameControl.control.highScore = GameControl.control.score;
			GameControl.control.Save ();

		}
	}


}
