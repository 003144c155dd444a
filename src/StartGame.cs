/*
 * Drives the selection screen: each select method checks which preview image is active, switches
 * to the next image and writes the matching name into a MemoryScripts static field. The active
 * image is the only record of the current choice. StartTheGame then calls MemoryScripts.Reset and
 * loads the scene named by chosenBattleGround, so choices must be made before it runs.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	public GameObject player_1_RedImage;
	public GameObject player_1_BanditImage;
	public GameObject player_2_BlueImage;
	public GameObject player_2_ColonelImage;
	public GameObject level_TownImage;
	public GameObject level_MoonImage;
	public GameObject level_RaveImage;
	
	/// <summary>
	/// Hiding the alternatives leaves Red, Blue and Town as the visible defaults, which the select
	/// methods read to decide the next choice.
	/// </summary>
	void Start () { 			// making sure that initial image is red
		player_1_BanditImage.SetActive(false);
		player_2_ColonelImage.SetActive(false);
		level_MoonImage.SetActive(false);
		level_RaveImage.SetActive(false);
	}

	void Update() {			// For when debugging, press space, and your level starts
		if (Input.GetKeyDown("space")) {
			StartTheGame ();
		}
	}
	
	public void ClickDebug() { 	// Testing if button works correctly
		Debug.Log("I click yo");
	}
	
	public void Player1Select () { 	// Selecting the character for player1
		// An active Red image means Bandit is next; any other state falls back to Red.
		if (player_1_RedImage.activeSelf) {
			MemoryScripts.player_1 = "Player_1_Bandit";
			player_1_RedImage.SetActive(false);
			player_1_BanditImage.SetActive(true);
		} 
		else {
			MemoryScripts.player_1 = "Player_1_Red";
			player_1_RedImage.SetActive(true);
			player_1_BanditImage.SetActive(false);
		}
	}
	
	public void Player2Select () {	// Selecting the character for player2
		if (player_2_BlueImage.activeSelf) {
			MemoryScripts.player_2 = "Player_2_Colonel";
			player_2_BlueImage.SetActive(false);
			player_2_ColonelImage.SetActive(true);
		}
		else {
			MemoryScripts.player_2 = "Player_2_Blue";
			player_2_BlueImage.SetActive(true);
			player_2_ColonelImage.SetActive(false);
		}
	}
	
		public void LevelSelect () {	// Selecting the level that the game will take place in
		// Cycles Town, MoonLanding, RaveParty, then back to Town, based on whichever image is
		// active.
		if (level_TownImage.activeSelf) {
			MemoryScripts.chosenBattleGround = "MoonLanding";
			level_TownImage.SetActive(false);
			level_RaveImage.SetActive(false);
			level_MoonImage.SetActive(true);
		}
			else if (level_MoonImage.activeSelf){
			MemoryScripts.chosenBattleGround = "RaveParty";
			level_TownImage.SetActive(false);
			level_RaveImage.SetActive(true);
			level_MoonImage.SetActive(false);
		}
		else {
			MemoryScripts.chosenBattleGround = "Town";
			level_TownImage.SetActive(true);
			level_RaveImage.SetActive(false);
			level_MoonImage.SetActive(false);
		}
	}

	public void StartTheGame() {	// Begin the whole melee
		MemoryScripts.Reset ();
		AudioSource.PlayClipAtPoint(Resources.Load("Sounds/SelectSound") as AudioClip, Camera.main.transform.position);
		MemoryScripts.sceneChange = true;
		Application.LoadLevel (MemoryScripts.chosenBattleGround);
	}
}
