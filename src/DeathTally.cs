/*
 * Shows up to three win tokens for the opponent: the player1 panel counts player2Wins and the
 * player2 panel counts player1Wins. It hides every child, then reactivates children 1 to 3 by
 * index; win counts of 0 or above 3 leave all tokens hidden.
 */
using UnityEngine;

public class DeathTally : MonoBehaviour {
	private Transform[] tokens;
	public bool player1 = false;
	public bool player2 = false;
	// Use this for initialization
	void Start () {
		// The array is collected while the children are still active. Its first entry is this
		// object's own transform, which is why the tokens start at index 1.
		tokens = GetComponentsInChildren<Transform>();

		foreach(Transform tok in tokens)
		{
			// Skips the panel itself so only its children are hidden.
			if(tok.gameObject.GetInstanceID() != gameObject.GetInstanceID())
			{
				tok.gameObject.SetActive(false);
			}
		}

		if(player1)
		{
			if(MemoryScripts.player2Wins == 1)
			{
				tokens[1].gameObject.SetActive(true);
			}
			else if(MemoryScripts.player2Wins == 2)
			{
				tokens[1].gameObject.SetActive(true);
				tokens[2].gameObject.SetActive(true);
			}
			else if(MemoryScripts.player2Wins == 3)
			{
				tokens[1].gameObject.SetActive(true);
				tokens[2].gameObject.SetActive(true);
				tokens[3].gameObject.SetActive(true);
			}
		}

		if(player2)
		{
			if(MemoryScripts.player1Wins == 1)
			{
				tokens[1].gameObject.SetActive(true);
			}
			else if(MemoryScripts.player1Wins == 2)
			{
				tokens[1].gameObject.SetActive(true);
				tokens[2].gameObject.SetActive(true);
			}
			else if(MemoryScripts.player1Wins == 3)
			{
				tokens[1].gameObject.SetActive(true);
				tokens[2].gameObject.SetActive(true);
				tokens[3].gameObject.SetActive(true);
			}
		}
	}
}
