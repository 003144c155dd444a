/*
 * Ends the round on contact: tag Player gives player 2 a win and tag Player2 gives player 1 one,
 * and the matching win scene is loaded. sceneChange lets MemoryInit pick the music for the new
 * scene, and any other body is destroyed.
 */
using UnityEngine;

public class Loss : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			Debug.Log("player 2 won");
			MemoryScripts.player2Wins++;
			MemoryScripts.sceneChange = true;
			Application.LoadLevel("Player2_Wins");
		}
		else if(col.gameObject.tag == "Player2")
		{
			Debug.Log("player 1 won");
			MemoryScripts.player1Wins++;
			MemoryScripts.sceneChange = true;
			Application.LoadLevel("Player1_Wins");
		}
		else
		{
			DestroyObject(col.gameObject);
		}
	}
}
