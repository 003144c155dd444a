/*
 * Sets this object's RawImage. Below 4 player1 wins it shows one of five taunts at random, and
 * from 4 wins on it shows the RedWin screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomRedWinBackground : MonoBehaviour {
	private RawImage backGround;

	// Use this for initialization
	void Start () {
		backGround = gameObject.GetComponent<RawImage>();
		if(MemoryScripts.player1Wins < 4)
		{
			Texture[] taunts = {Resources.Load("Wintext/RED/CALLTHEDOCTOR") as Texture, Resources.Load("Wintext/RED/GOSHDARN") as Texture,
								Resources.Load("Wintext/RED/HOWRUDE") as Texture, Resources.Load("Wintext/RED/REKT") as Texture,
								Resources.Load("Wintext/RED/SMASH") as Texture};

			// The integer Random.Range excludes the upper bound, so the index is 0 to 4 and every
			// taunt can be picked.
			int randMod = Random.Range(0, taunts.Length);

			backGround.texture = taunts[randMod];
		}
		else
		{
			backGround.texture = Resources.Load("WinScreen/RedWin") as Texture;
		}
	}
}
