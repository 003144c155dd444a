/*
 * Reloads the battleground stored in MemoryScripts for another round, either on a space press or
 * when Restart is called directly.
 */
using UnityEngine;

public class RestartGame : MonoBehaviour {
	void Update () {
		if (Input.GetKeyDown("space")) {
			Restart();
		}
	}
	
	public void Restart () { 	// Restarting the game 
		Debug.Log(MemoryScripts.player1Wins);
		Debug.Log(MemoryScripts.player2Wins);
		// Play goes on only while both counts are below 4; a count of 4 or more for either player
		// ends in Credits.
		if (MemoryScripts.player1Wins < 4 && MemoryScripts.player2Wins < 4) {
			AudioSource.PlayClipAtPoint(Resources.Load("Sounds/SelectSound") as AudioClip, Camera.main.transform.position);
			MemoryScripts.sceneChange = true;
			Application.LoadLevel (MemoryScripts.chosenBattleGround);
		}
		else {
			Application.LoadLevel("Credits");
		}
	}	
}
