/*
 * Runs one duelist in a key-press duel. Each frame, Update ticks a 15-frame counter that calls
 * MemoryScripts.MissCheck, then runs Animate, GameLoop and PositionFix in that order. GameLoop
 * counts releases of the randomly chosen goalKey shown on keyMarker; once currentSuccesses reaches
 * goalSuccesses, KeyRandomiser switches the prompt to finalKey, and releasing that fires a bullet
 * and restarts the count. Wrong presses raise the shared MemoryScripts.misClick, which MissCheck
 * turns into the shared totalMiss flag. A hit from an object tagged GameController sets animator
 * State 4; after 30 stay callbacks on the Floor, the character resets and is launched upward.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterBehaviour : MonoBehaviour {
	/// <summary>
	/// Set while MemoryScripts.totalMiss holds, so the miss sound and texture are applied once per
	/// miss rather than every frame.
	/// </summary>
	private bool miss = false;
	/// <summary>
	/// Frames since the last MissCheck. Update clears it at 15, and GameLoop also clears it on a
	/// wrong press or when a miss ends.
	/// </summary>
	private int count = 0;

	public GameObject keyMarker;
	private RawImage keyMarkerImage;
	public string goalKey = "space";
	public int goalSuccesses = 10;
	/// <summary>
	/// Starts at 1 to match the first clock stage. Firing sets it to 0 and landing after a hit sets
	/// it back to 1.
	/// </summary>
	private int currentSuccesses = 1;

	public Transform gun;
	public GameObject bullet;
	private Animator animator;

	public GameObject clock;
	private Animator clockAnimate;
	/// <summary>
	/// The child named "Bang". It is hidden at Start, shown when firing, and hidden again on a
	/// wrong press or at the end of a 15-frame interval.
	/// </summary>
	private Transform bang;

	//key to find
	public string finalKey = "space";
	/// <summary>
	/// Resource path of the prompt texture shown while finalKey is expected. It is kept apart from
	/// finalKey, which is the key name passed to Input.
	/// </summary>
	public string finalKeyString = "space";

	public float bulletSpeed = 50f;

	/// <summary>
	/// Counts OnCollisionStay2D callbacks. OnCollisionExit2D clears it, so the floor reset needs 30
	/// callbacks without a break in contact.
	/// </summary>
	private int collisionCount = 0;

	//recovery: an account for lost of stabalization data
	public float recovery = 2f;
	/// <summary>
	/// Spawn pose recorded in Start; PositionFix pulls the character back toward it.
	/// </summary>
	private Vector3 goalPosition;
	private Quaternion goalRotation;


	void Start() {
		// An object whose name matches neither chosen player name is removed. Unity delays
		// destruction until after the current update, so the rest of Start still runs.
		if (this.gameObject.name != MemoryScripts.player_1 && this.gameObject.name != MemoryScripts.player_2)
		{
			DestroyObject(this.gameObject);
		}

		keyMarkerImage = keyMarker.GetComponent<RawImage>();
		animator = GetComponentInChildren<Animator>();
		clockAnimate = clock.GetComponent<Animator>();
		bang = transform.FindChild("Bang");
		bang.gameObject.SetActive(false);
		// The starting pose becomes the target that PositionFix returns to after knockbacks.
		goalPosition = gameObject.transform.position;
		goalRotation = gameObject.transform.rotation;
	}

    void Update() {
		if(Input.GetKeyDown("escape"))
		{
			Application.LoadLevel("Credits");
		}

		count++;

		// Every instance of this script calls MissCheck on its own counter, so with both players
		// present the shared check runs once per instance per interval.
		if(count >= 15)
		{
			MemoryScripts.MissCheck();
			count = 0;
		}

		// Animate reads currentSuccesses before GameLoop changes it, so the clock shows the value
		// from the previous frame.
		Animate();
		GameLoop();
		PositionFix();
	}

	void PositionFix()
	{
		Debug.Log(goalPosition);
		Debug.Log(gameObject.transform.position);
		// Rotation is corrected only while the position differs. Unity's Vector3 equality is
		// approximate, so the blending stops once the position is within a tiny distance of the
		// goal.
		if(gameObject.transform.position != goalPosition)
		{
			Debug.Log(recovery);
			// Rotation closes recovery + 1 of the gap per second and position closes recovery of
			// it. With recovery 2 and a 0.016 s frame, that is about 4.8% and 3.2% of the
			// remaining gap per frame.
			gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, goalRotation, Time.deltaTime * (recovery + 1));
			gameObject.transform.position = Vector3.Slerp(gameObject.transform.position, goalPosition, Time.deltaTime * (recovery));
		
		}
	}

	void GameLoop()
	{
		// This branch is checked first, so when KeyRandomiser has made goalKey equal finalKey, the
		// release fires instead of counting. Afterwards currentSuccesses is 0, below the goal, so
		// KeyRandomiser picks a random key again.
		if(currentSuccesses >= goalSuccesses && Input.GetKeyUp(finalKey))
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Sounds/GunFire") as AudioClip, Camera.main.transform.position);
			bang.gameObject.SetActive(true);
			FireGun();
			MemoryScripts.misClick = 0;
			currentSuccesses = 0;
			KeyRandomiser();
		}

		else if(Input.GetKeyUp(goalKey))
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Sounds/GunCock") as AudioClip, Camera.main.transform.position);
			currentSuccesses++;
			MemoryScripts.misClick = 0;
			KeyRandomiser();
			Debug.Log(goalKey);

		}

		//check who loses
		else if(MemoryScripts.totalMiss)
		{
			// The sound and picture come once a miss, not every frame of it.
			if(!miss)
			{
				AudioSource.PlayClipAtPoint(Resources.Load("Sounds/MissSound") as AudioClip, Camera.main.transform.position);
				keyMarkerImage.texture = Resources.Load("miss") as Texture;
			}
			miss = true;
		}

		//consecutive check
		else if(Input.anyKey && !Input.GetKeyUp(goalKey) && !Input.GetKeyUp(finalKey) && count <= 15)
		{
			MemoryScripts.misClick++;
			bang.gameObject.SetActive(false);
			count = 0;
		}
		else if(miss && !MemoryScripts.totalMiss)
		{
			miss = false;
			count = 0;
			KeyRandomiser();
		}
		// Update has just reset count at the end of a 15 frame interval.
		else if(count == 0)
		{
			count = 0;
			bang.gameObject.SetActive(false);
			miss = false;
		}
	}


	/// <summary>
	/// Maps currentSuccesses to ClockStop stages 1 to 10, and at 3 and 6 also moves the character
	/// to animator State 2 and 3. Every other value, including 0 right after firing, uses stage 10.
	/// </summary>
	void Animate()
	{
		switch(currentSuccesses)
		{
		case 1:
			clockAnimate.SetInteger("ClockStop", 1);
			break;
		case 2:
			clockAnimate.SetInteger("ClockStop", 2);
			break;
		case 3:
			animator.SetInteger("State", 2);
			clockAnimate.SetInteger("ClockStop", 3);
			break;
		case 4:
			clockAnimate.SetInteger("ClockStop", 4);
			break;
		case 5:
			clockAnimate.SetInteger("ClockStop", 5);
			break;
		case 6:
			animator.SetInteger("State", 3);
			clockAnimate.SetInteger("ClockStop", 6);
			break;
		case 7:
			clockAnimate.SetInteger("ClockStop", 7);
			break;
		case 8:
			clockAnimate.SetInteger("ClockStop", 8);
			break;
		case 9:
			clockAnimate.SetInteger("ClockStop", 9);
			break;
		case 10:
			clockAnimate.SetInteger("ClockStop", 10);
			break;
		default:
			clockAnimate.SetInteger("ClockStop", 10);
			break;
		}
	}

	/// <summary>
	/// A body tagged GameController puts the character into State 4, and that body is destroyed so
	/// it registers only once.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.tag == "GameController")
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Sounds/Hit") as AudioClip, Camera.main.transform.position);
			animator.SetInteger("State", 4);
			DestroyObject(col.gameObject);
		}
	}

	void OnCollisionStay2D(Collision2D col)
	{
		collisionCount++;
		// The reset needs all three conditions: touching the Floor, being in State 4 and 30 stay
		// callbacks. It restores State 1, the count and the clock to 1, then launches the
		// character up at 15 units per second.
		if(col.gameObject.tag == "Floor" && animator.GetInteger("State") == 4 && collisionCount >= 30)
		{
			animator.SetInteger("State", 1);
			currentSuccesses = 1;
			clockAnimate.SetInteger("ClockStop", 1);
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.up * 15;
			collisionCount = 0;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		collisionCount = 0;
	}


	void FireGun()
	{
		GameObject bull;

		// The bullet spawns at the gun's pose and travels along gun.right. With bulletSpeed 50 its
		// speed is between 51 and 52.
		bull = (GameObject)Instantiate(bullet, gun.position, gun.rotation);
		float newSpeed = bulletSpeed + Random.Range(1f, 2f);
		bull.GetComponent<Rigidbody2D>().velocity = gun.right * newSpeed;
		Debug.Log(bull.GetComponent<Rigidbody2D>().velocity);
	}



	void KeyRandomiser()
	{

		// The integer Random.Range excludes the maximum, so keyNumber is 1 to 37. Cases 1 to 36
		// are listed and 37 falls to default, giving each key a 1 in 37 chance.
		int keyNumber = Random.Range(1, 38);
		// Below the goal a random key is drawn. At or above it, the prompt becomes finalKey with
		// the texture named by finalKeyString.
		if(currentSuccesses < goalSuccesses)
		{
			switch(keyNumber)
			{
			case 1:
					goalKey = "x";
					keyMarkerImage.texture = Resources.Load("LETTERS/X") as Texture;
					break;
			case 2:
					goalKey = "w";
					keyMarkerImage.texture = Resources.Load("LETTERS/W") as Texture;
					break;
			case 3:
					goalKey = "v";
					keyMarkerImage.texture = Resources.Load("LETTERS/V") as Texture;
					break;
			case 4:
					goalKey = "u";
					keyMarkerImage.texture = Resources.Load("LETTERS/U") as Texture;
					break;
			case 5:
					goalKey = "t";
					keyMarkerImage.texture = Resources.Load("LETTERS/T") as Texture;
					break;
			case 6:
					goalKey = "s";
					keyMarkerImage.texture = Resources.Load("LETTERS/S") as Texture;
					break;
			case 7:
					goalKey = "r";
					keyMarkerImage.texture = Resources.Load("LETTERS/R") as Texture;
					break;
			case 8:
					goalKey = "q";
					keyMarkerImage.texture = Resources.Load("LETTERS/Q") as Texture;
					break;
			case 9:
					goalKey = "p";
					keyMarkerImage.texture = Resources.Load("LETTERS/P") as Texture;
					break;
			case 10:
					goalKey = "o";
					keyMarkerImage.texture = Resources.Load("LETTERS/O") as Texture;
					break;
			case 11:
					goalKey = "n";
					keyMarkerImage.texture = Resources.Load("LETTERS/N") as Texture;
					break;
			case 12:
					goalKey = "m";
					keyMarkerImage.texture = Resources.Load("LETTERS/M") as Texture;
					break;
			case 13:
					goalKey = "l";
					keyMarkerImage.texture = Resources.Load("LETTERS/L") as Texture;
					break;
			case 14:
					goalKey = "k";
					keyMarkerImage.texture = Resources.Load("LETTERS/K") as Texture;
					break;
			case 15:
					goalKey = "j";
					keyMarkerImage.texture = Resources.Load("LETTERS/J") as Texture;
					break;
			case 16:
					goalKey = "i";
					keyMarkerImage.texture = Resources.Load("LETTERS/I") as Texture;
					break;
			case 17:
					goalKey = "h";
					keyMarkerImage.texture = Resources.Load("LETTERS/H") as Texture;
					break;
			case 18:
					goalKey = "g";
					keyMarkerImage.texture = Resources.Load("LETTERS/G") as Texture;
					break;
			case 19:
					goalKey = "f";
					keyMarkerImage.texture = Resources.Load("LETTERS/F") as Texture;
					break;
			case 20:
					goalKey = "e";
					keyMarkerImage.texture = Resources.Load("LETTERS/E") as Texture;
					break;
			case 21:
					goalKey = "d";
					keyMarkerImage.texture = Resources.Load("LETTERS/D") as Texture;
					break;
			case 22:
					goalKey = "c";
					keyMarkerImage.texture = Resources.Load("LETTERS/C") as Texture;
					break;
			case 23:
					goalKey = "b";
					keyMarkerImage.texture = Resources.Load("LETTERS/B") as Texture;
					break;
			case 24:
					goalKey = "a";
					keyMarkerImage.texture = Resources.Load("LETTERS/A") as Texture;
					break;
			case 25:
					goalKey = "1";
					keyMarkerImage.texture = Resources.Load("NUMBERS/1") as Texture;
					break;
			case 26:
					goalKey = "2";
					keyMarkerImage.texture = Resources.Load("NUMBERS/2") as Texture;
					break;
			case 27:
					goalKey = "3";
					keyMarkerImage.texture = Resources.Load("NUMBERS/3") as Texture;
					break;
			case 28:
					goalKey = "4";
					keyMarkerImage.texture = Resources.Load("NUMBERS/4") as Texture;
					break;
			case 29:
					goalKey = "5";
					keyMarkerImage.texture = Resources.Load("NUMBERS/5") as Texture;
					break;
			case 30:
					goalKey = "6";
					keyMarkerImage.texture = Resources.Load("NUMBERS/6") as Texture;
					break;
			case 31:
					goalKey = "7";
					keyMarkerImage.texture = Resources.Load("NUMBERS/7") as Texture;
					break;
			case 32:
					goalKey = "8";
					keyMarkerImage.texture = Resources.Load("NUMBERS/8") as Texture;
					break;
			case 33:
					goalKey = "9";
					keyMarkerImage.texture = Resources.Load("NUMBERS/9") as Texture;
					break;
			case 34:
					goalKey = "z";
					keyMarkerImage.texture = Resources.Load("LETTERS/Z") as Texture;
					break;
			case 35:
					goalKey = "space";
					keyMarkerImage.texture = Resources.Load("NUMBERS/SPACE") as Texture;
					break;
			case 36:
					goalKey = "tab";
					keyMarkerImage.texture = Resources.Load("TAB") as Texture;
					break;
			default:
					goalKey = "return";
					keyMarkerImage.texture = Resources.Load("ENTER") as Texture;
					break;
			}
		}
		else
		{
			goalKey = finalKey;
			keyMarkerImage.texture = Resources.Load(finalKeyString) as Texture;
		}
		
	}

}
