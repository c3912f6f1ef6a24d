/*
 * Runs a paid draw that spends 100 coins per roll. It picks a whole number from 1 to 1000 and maps
 * bands of it to a prize tier and item number. Awake loads the saved flags and lists the skins
 * already owned in each tier. A tier method that lands on an owned skin refunds the 100 coins and
 * draws again. Every prize path ends by calling Start again, which refreshes the labels and saves
 * the changed totals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LotteryScriptNew : MonoBehaviour {

	private int RandomValue;
	private int ObjectNumber;
	public Text winningMessage;
	public Text coinsText;
	public Text gemText;
	public Button submitButton;
	/// <summary>
	/// Item numbers already owned in each tier. They are filled from the saved flags and also grow
	/// during a session, so a skin cannot be won twice.
	/// </summary>
	List<int> usedRareValues = new List<int>();
	List<int> usedUncommonValues = new List<int>();
	List<int> usedCommonValues = new List<int>();

	void Awake() {
		winningMessage.text = string.Empty;

		// Loading first makes the flags checked below match the saved file rather than stale
		// in-memory values.
		GameControl.control.Load ();

		if (GameControl.control.commonItem1) {
			usedCommonValues.Add (1);
		}
		if(GameControl.control.commonItem2) {
			usedCommonValues.Add (2);
		}
		if(GameControl.control.commonItem3) {
			usedCommonValues.Add (3);
		}
		if(GameControl.control.commonItem4) {
			usedCommonValues.Add (4);
		}
		if(GameControl.control.commonItem5) {
			usedCommonValues.Add (5);
		}
		if(GameControl.control.uncommonItem1) {
			usedUncommonValues.Add (1);
		}
		if(GameControl.control.uncommonItem2) {
			usedUncommonValues.Add (2);
		}
		if(GameControl.control.uncommonItem3) {
			usedUncommonValues.Add (3);
		}
		if(GameControl.control.uncommonItem4) {
			usedUncommonValues.Add (4);
		}
		if(GameControl.control.rareItem1) {
			usedRareValues.Add (1);
		}
		if(GameControl.control.rareItem2) {
			usedRareValues.Add (2);
		}
	}

	void Start() {
		coinsText.text = GameControl.control.coins.ToString ();
		gemText.text = GameControl.control.gems.ToString ();
		// Writing then reading back is how each draw's coin, gem and skin changes reach the file,
		// because the tier methods call Start again when they finish.
		GameControl.control.Save ();
		GameControl.control.Load ();

		// The threshold equals the price of one draw.
		if (GameControl.control.coins < 100) {
			submitButton.interactable = false;
		}
	}

	public void SelectRarity() {
		// The cost is taken before rolling. The refund in a tier's default case adds it back
		// before the repeated roll takes it again, so a duplicate costs nothing extra.
		GameControl.control.coins -= 100;
		// The integer overload excludes its upper bound, giving 1 to 1000.
		RandomValue = Random.Range (1, 1001);

		// The bands give these chances: 25% nothing, 25% coins, 20% one gem, and 10% two gems.
		// Each common skin has 3%, each uncommon 1% and each rare 0.5%. For example, a roll of 975
		// falls in 971 to 980 and gives uncommon item 3.
		if (RandomValue <= 250) {
			ObjectNumber = 1;
			NonSkinItem ();

		} else if (RandomValue <= 500) {
			ObjectNumber = 2;
			NonSkinItem ();
		} else if (RandomValue <= 700) {
			ObjectNumber = 3;
			NonSkinItem ();
		} else if (RandomValue <= 800) {
			ObjectNumber = 4;
			NonSkinItem ();
		} else if (RandomValue <= 830) {
			ObjectNumber = 1;
			CommonItem ();
		} else if (RandomValue <= 860) {
			ObjectNumber = 2;
			CommonItem ();
		} else if (RandomValue <= 890) {
			ObjectNumber = 3;
			CommonItem ();
		} else if (RandomValue <= 920) {
			ObjectNumber = 4;
			CommonItem ();
		} else if (RandomValue <= 950) {
			ObjectNumber = 5;
			CommonItem ();
		} else if (RandomValue <= 960) {
			ObjectNumber = 1;
			UncommonItem ();
		} else if (RandomValue <= 970) {
			ObjectNumber = 2;
			UncommonItem ();
		} else if (RandomValue <= 980) {
			ObjectNumber = 3;
			UncommonItem ();
		} else if (RandomValue <= 990) {
			ObjectNumber = 4;
			UncommonItem ();
		} else if (RandomValue <= 995) {
			ObjectNumber = 1;
			RareItem ();
		} else if (RandomValue <= 1000) {
			ObjectNumber = 2;
			RareItem ();
		} else {
			Debug.Log ("Error " + RandomValue);
		}
	}


	/// <summary>
	/// Item 1 is the empty prize. Items 2 to 4 change coins or gems.
	/// </summary>
	void NonSkinItem() {
		switch (ObjectNumber) {
		
			case 1:
				winningMessage.color = new Color32 (255, 255, 255, 255);
				winningMessage.text = "You found nothing. Try Again!";
			break;

			case 2:
				winningMessage.color = new Color32 ( 246, 255, 000, 255);
				winningMessage.text = "You found 25 coins!";
				GameControl.control.coins += 25;
			break;

			case 3: 
				winningMessage.color = new Color32 (247, 008, 009, 255);
				winningMessage.text = "You found 1 gem!";
				++GameControl.control.gems;
			break;

			case 4: 
				winningMessage.color = new Color32 (247, 008, 009, 255);
				winningMessage.text = "You found 2 gems!";
				GameControl.control.gems += 2;
			break;
		}

		Invoke ("Start", 0f);

	}
		
	/// <summary>
	/// Each new skin also becomes the equipped characterId, which HUDScript reads to colour the
	/// player.
	/// </summary>
	void CommonItem() {
		winningMessage.color = Color.green;
		// An owned item is turned into 0 so it falls to the default case instead of being granted
		// again.
		if (usedCommonValues.Contains (ObjectNumber)) {
			ObjectNumber = 0;
		}
		switch (ObjectNumber) {

			case 1: 
				winningMessage.text = "You found a red skin for your character!";
				GameControl.control.characterId = 1;
				usedCommonValues.Add (ObjectNumber);
				GameControl.control.commonItem1 = true;
			break;

			case 2: 
				winningMessage.text = "You found an orange skin for your character!";
				GameControl.control.characterId = 2;
				usedCommonValues.Add (ObjectNumber);
				GameControl.control.commonItem2 = true;
			break;

			case 3: 
				winningMessage.text = "You found a green skin for your character!";
				GameControl.control.characterId = 3;
				usedCommonValues.Add (ObjectNumber);
				GameControl.control.commonItem3 = true;
			break;

			case 4: 
				winningMessage.text = "You found a blue skin for your character!";
				GameControl.control.characterId = 4;
				usedCommonValues.Add (ObjectNumber);
				GameControl.control.commonItem4 = true;
			break;

			case 5: 
				winningMessage.text = "You found a pink skin for your character!";
				GameControl.control.characterId = 5;
				usedCommonValues.Add (ObjectNumber);
				GameControl.control.commonItem5 = true;
			break;

			// This refunds and rolls the whole table again, not only this tier. For example, with
			// all five common skins owned and a roll of 850, the 100 coins come back and a new
			// roll follows. A non-skin band can always come up, so the repeats end.
			default: 
				GameControl.control.coins += 100;
				SelectRarity();
			break;
		}

		// When the default case recursed, the inner call has already run this step, so Start can
		// be queued more than once for one draw.
		Invoke ("Start", 0f);

	}

	void UncommonItem() {
		winningMessage.color = new Color(0.11764706f, 0.5647059f, 1, 1);
		if (usedUncommonValues.Contains (ObjectNumber)) {
			ObjectNumber = 0;
		}
		switch (ObjectNumber) {

			case 1: 
				winningMessage.text = "You found a cyan skin for your character!";
				// Uncommon skins use ids 6 to 9, which match the colour cases in HUDScript.
				GameControl.control.characterId = 6;
				usedUncommonValues.Add (ObjectNumber);
				GameControl.control.uncommonItem1 = true;
			break;

			case 2: 
				winningMessage.text = "You found a magenta skin for your character!";
				GameControl.control.characterId = 7;
				usedUncommonValues.Add (ObjectNumber);
				GameControl.control.uncommonItem2 = true;
			break;

			case 3: 
				winningMessage.text = "You found a tan skin for your character!";	
				GameControl.control.characterId = 8;
				usedUncommonValues.Add (ObjectNumber);
				GameControl.control.uncommonItem3 = true;	
			break;

			case 4: 
				winningMessage.text = "You found a sepia skin for your character!";
				GameControl.control.characterId = 9;
				usedUncommonValues.Add (ObjectNumber);
				GameControl.control.uncommonItem4 = true;
			break;

			default: 
				GameControl.control.coins += 100;
				SelectRarity();
			break;
		}

		Invoke ("Start", 0f);
	}

	void RareItem() {
		winningMessage.color = new Color32 (255, 215, 000, 255);
		if (usedRareValues.Contains (ObjectNumber)) {
			ObjectNumber = 0;
		}
		Debug.Log (ObjectNumber);
		switch (ObjectNumber) {

			case 1:
				winningMessage.text = "You found a gold skin for your character!";
				// Ids 10 and 11 are the only skins that also set HUDScript's coin or score
				// multiplier.
				GameControl.control.characterId = 10;
				usedRareValues.Add (ObjectNumber);
				GameControl.control.rareItem1 = true;
			break;

			case 2: 
				winningMessage.text = "You found an invisibility skin for your character!";
				GameControl.control.characterId = 11;
				usedRareValues.Add(ObjectNumber);
				GameControl.control.rareItem2 = true;
			break;

			default:
				GameControl.control.coins += 100;
				SelectRarity();
			break;
		}


		Invoke ("Start", 0f);
	}
		
}
