/*
 * Counts frames and every 60th frame spawns discoBall, so the spawn rate follows the frame rate.
 */
using UnityEngine;

public class Rave_DiscoBall : MonoBehaviour {
	private int count = 0;
	public GameObject discoBall;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		count++;

		if(count >= 60)
		{
			count = 0;
			Fire();
		}
	}

	void Fire()
	{
		GameObject ball;

		// The ball appears at a random x between -10 and 10, at this object's height and depth.
		ball = (GameObject)Instantiate(discoBall, new Vector3(Random.Range(-10f, 10f), transform.position.y, transform.position.z), transform.rotation);
		// The ball travels along this object's up direction at 5 to 6 units per second.
		float newSpeed = 4f + Random.Range(1f, 2f);
		ball.GetComponent<Rigidbody2D>().velocity = transform.up * newSpeed;
	}
}
