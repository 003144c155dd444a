/*
 * Plays a random win sound: the integer Random.Range excludes 3, so it loads Sounds/WinSounds/1 or
 * 2.
 */
using UnityEngine;

public class PlayWinAtStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
		int randMod = Random.Range(1, 3);
		AudioSource.PlayClipAtPoint(Resources.Load("Sounds/WinSounds/" + randMod) as AudioClip, Camera.main.transform.position);
	}
}
