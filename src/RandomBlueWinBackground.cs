using UnityEngine;
using UnityEngine.UI;

public class RandomBlueWinBackground : MonoBehaviour {
	private RawImage backGround;

	// Use this for initialization
	void Start () {
		backGround = gameObject.GetComponent<RawImage>();
		// At 4 or more wins the final win screen is shown instead of a random taunt.
		if(MemoryScripts.player2Wins < 4)
		{
			Texture[] taunts = {Resources.Load("Wintext/BLUE/BLUE") as Texture, Resources.Load("Wintext/BLUE/GOSHDARNBLUE") as Texture,
								Resources.Load("Wintext/BLUE/HOWRUDEBLUE") as Texture, Resources.Load("Wintext/BLUE/REKTBLUE") as Texture,
								Resources.Load("Wintext/BLUE/CALLTHEDOCTORBLUE") as Texture};

			// The upper bound is left out, so every taunt can be picked.
			int randMod = Random.Range(0, taunts.Length);

			backGround.texture = taunts[randMod];
		}
		else
		{
			backGround.texture = Resources.Load("WinScreen/BlueWin") as Texture;
		}
	}
}
