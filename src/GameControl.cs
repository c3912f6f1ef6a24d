/*
 * Holds the player's coins, gems, score, distance, chosen skin id, version marker and
 * unlocked-skin flags in one shared instance that the other scripts reach through the static
 * control field. Awake keeps the first instance alive across scene loads and destroys any later
 * copy. Save copies the persistent subset into a PlayerData object and writes it as JSON. Load
 * reads that file back over the same fields. Score, distance and GemCost are not part of
 * PlayerData, so they survive only in memory on the surviving instance.
 */
using UnityEngine;
using System.IO;


public class GameControl : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake and then read by every other script, so scenes that use it assume the
	/// object that owns it has already woken.
	/// </summary>
	public static GameControl control;
	public float coins;
	public float gems;
	public float score;
	public float highScore;
	public float distance;
	/// <summary>
	/// Not saved. GameOverScript doubles it after each paid continue, so the price resets only when
	/// a new instance is created.
	/// </summary>
	public int GemCost;

	public float characterId;

	/// <summary>
	/// MainMenuScript treats 0 as a first run and 1 as an account still owed a bonus.
	/// </summary>
	public float version;

	public bool commonItem1 = false;
	public bool commonItem2 = false;
	public bool commonItem3 = false;
	public bool commonItem4 = false;
	public bool commonItem5 = false;
	public bool uncommonItem1 = false;
	public bool uncommonItem2 = false;
	public bool uncommonItem3 = false;
	public bool uncommonItem4 = false;
	public bool rareItem1 = false;
	public bool rareItem2 = false;


	void Awake() {
		if (control == null) {
			DontDestroyOnLoad (gameObject);
			control = this;
		} else if (control != this) {
			// A copy of the object that arrives with a reloaded scene removes itself, so the first
			// instance keeps its in-memory score and distance.
			Destroy (gameObject);
		}
			
	}

	public void Save() {
		PlayerData data = new PlayerData ();

		data.coins = coins;

		data.gems = gems;

		data.highScore = highScore;

		data.characterId = characterId;
		data.version = version;

		data.commonItem1 = commonItem1;
		data.commonItem2 = commonItem2;
		data.commonItem3 = commonItem3;
		data.commonItem4 = commonItem4;
		data.commonItem5 = commonItem5;

		data.uncommonItem1 = uncommonItem1;
		data.uncommonItem2 = uncommonItem2;
		data.uncommonItem3 = uncommonItem3;
		data.uncommonItem4 = uncommonItem4;

		data.rareItem1 = rareItem1;
		data.rareItem2 = rareItem2;


		// The whole file is rewritten on each call, so anything not copied into PlayerData above
		// is lost from disk.
		File.WriteAllText (Application.persistentDataPath + "/RobotRunStats.json", JsonUtility.ToJson (data));


	}

	public void Load() {
		// With no file yet, Load returns and leaves every field at its current in-memory value.
		if (File.Exists (Application.persistentDataPath + "/RobotRunStats.json")) {
			PlayerData data = JsonUtility.FromJson<PlayerData> (File.ReadAllText (Application.persistentDataPath + "/RobotRunStats.json"));

			coins = data.coins;
			gems = data.gems;

			highScore = data.highScore;
			characterId = data.characterId;
			version = data.version;
			commonItem1 = data.commonItem1;
			commonItem2 = data.commonItem2;
			commonItem3 = data.commonItem3;
			commonItem4 = data.commonItem4;
			commonItem5 = data.commonItem5;
			uncommonItem1 = data.uncommonItem1;
			uncommonItem2 = data.uncommonItem2;
			uncommonItem3 = data.uncommonItem3;
			uncommonItem4 = data.uncommonItem4;
			rareItem1 = data.rareItem1;
			rareItem2 = data.rareItem2;


		} 
	}

}

/// <summary>
/// Marked serializable so JsonUtility writes these public fields under their own names; renaming
/// one stops older files from filling it.
/// </summary>
[System.Serializable]
public class PlayerData {
	public float coins;
	public float gems;
	public float highScore;
	public float characterId;
	public float version;
	public bool commonItem1;
	public bool commonItem2;
	public bool commonItem3;
	public bool commonItem4;
	public bool commonItem5;
	public bool uncommonItem1;
	public bool uncommonItem2;
	public bool uncommonItem3;
	public bool uncommonItem4;
	public bool rareItem1;
	public bool rareItem2;


}
