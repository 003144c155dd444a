using UnityEngine;

/// <summary>
/// Moves the platform vertically in a repeating pattern. At frame 20 of each 40-frame window it
/// advances the direction through neutral, up, neutral, down, neutral, down, neutral, up. At frame
/// 40 it draws a new speed, so one full pattern lasts 320 frames. Each frame it translates by
/// direction times speed times deltaTime.
/// </summary>
public class Moon_Platform : MonoBehaviour {
	public float platformSpeed = 3f;
	private int count = 0;
	private int cycle = 0;
	private float randMod;
	private Vector3 neutral;
	private Vector3 up;
	private Vector3 down;
	private Vector3 mod;
	// Use this for initialization
	void Start () {
		// The first speed is platformSpeed plus 1 to 2, for example 4 to 5 with the default 3.
		randMod = Random.Range(1f, 2f) + platformSpeed;
		neutral = new Vector3(0f, 0f, 0f);
		up = new Vector3(0f, 1f, 0f);
		down = new Vector3(0f, -1f, 0f);
		mod = neutral;
	}
	
	// Update is called once per frame
	void Update () {
		count++;

		if(count == 40)
		{
			// Later speeds add 1 to platformSpeed instead, giving 4 to 6 with the default 3.
			randMod = Random.Range(1f, platformSpeed) + platformSpeed;
			count = 0;
		}
		else if(count == 20)
		{
			cycle++;

			switch(cycle)
			{
			case 1:
				mod = neutral;
				break;
			case 2:
				mod = up;
				break;
			case 3:
				mod = neutral;
				break;
			case 4:
				mod = down;
				break;
			case 5:
				mod = neutral;
				break;
			case 6:
				mod = down;
				break;
			case 7:
				mod = neutral;
				break;
			case 8:
				mod = up;
				cycle = 0;
				break;
			}
		}

		transform.Translate(mod * randMod * Time.deltaTime);

	}
}
