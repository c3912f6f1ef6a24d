/*
 * Fills the game-over labels from the shared GameControl state and lets the player pay gems to
 * keep playing. A paid continue doubles the price, saves, and reloads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverScript : MonoBehaviour {

	public Text coinText;
	public Text gemText;
	public Text scoreText;
	public Text highScoreText;
	public Text continueText;
	public Button continueButton;


	void Start() {
		continueText.text = "x"+GameControl.control.GemCost.ToString()+ " To Continue";
		coinText.text = GameControl.control.coins.ToString();
		gemText.text = GameControl.control.gems.ToString();
		scoreText.text = "Score: " + GameControl.control.score.ToString();
		highScoreText.text = "Best: " + GameControl.control.highScore.ToString();
	}

	public void ContinueGame() {
		// If gems are below the cost, nothing happens. With GemCost 2 and 5 gems, a continue
		// leaves 3 gems, and the next one costs 4.
		if (GameControl.control.gems >= GameControl.control.GemCost) {
			GameControl.control.gems -= GameControl.control.GemCost;
			GameControl.control.GemCost *= 2;
			GameControl.control.Save ();

			SceneManager.LoadScene (1);
		}
	}

}
