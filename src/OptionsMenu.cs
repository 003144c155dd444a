/*
 * Pressing space or calling LevelSelect plays the select sound, flags a scene change for the music
 * and loads Settings.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {
	void Update () {
		if(Input.GetKeyDown("space"))
		{
			LevelSelect();
		}
	}

	public void LevelSelect()
	{
		AudioSource.PlayClipAtPoint(Resources.Load("Sounds/SelectSound") as AudioClip, Camera.main.transform.position);
		MemoryScripts.sceneChange = true;
		Application.LoadLevel("Settings");
	}
}
