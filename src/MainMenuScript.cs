/*
 * Checks the saved version marker on entering the menu. A first run is sent to scene 6, and a save
 * still at marker 1 gets a one-time 500-coin bonus before the marker moves on. It then shows
 * coins, gems and this build's version.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour {
	public Text versionText;
	public Text SubTitleText;

	public Text coinsText;
	public Text gemText;
	private float version = 2;

	public void Start() {

		GameControl.control.Load ();

		// A marker of 0 means no file yet or a file saved before the marker was set. It is saved
		// as 1 before leaving, so the next visit goes to the bonus branch.
		if (GameControl.control.version == 0) {
			GameControl.control.version = 1;
			GameControl.control.Save ();

			SceneManager.LoadScene (6);
		} else if (GameControl.control.version == 1) {
			SubTitleText.text = "Thanks for playing. As a bonus we granted you 500 free coins.";
			GameControl.control.coins += 500;
			GameControl.control.version = version;
		GameControl.control.Save ();
		// The repeated Start sees the marker as 2 and only refreshes the labels.
		Invoke ("Start", 0f);
		}
		coinsText.text = GameControl.control.coins.ToString ();
		gemText.text = GameControl.control.gems.ToString ();
		versionText.text = "Version: " + version.ToString();
	}

}
