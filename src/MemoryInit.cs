/*
 * Keeps one object alive across scenes and publishes its AudioSource as MemoryScripts.music.
 * Update acts only when MemoryScripts.sceneChange is set: it picks a clip by the loaded scene name
 * and clears the flag, so each scene change is handled once. A clip is swapped and restarted only
 * when its name differs, so a track carries on across scenes that share it. Settings, the win
 * scenes and Credits keep whatever is playing.
 */
using UnityEngine;

public class MemoryInit : MonoBehaviour {

	void Start()
	{
		MemoryScripts.music = GetComponent<AudioSource>();
		MemoryScripts.music.clip = Resources.Load("MUSIC/193677_Grave_Treder") as AudioClip;
	}

	/// <summary>
	/// Runs before Start, so the object survives loading before any scene switch.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(this);
	}

	void Update()
	{
		if(MemoryScripts.sceneChange)
		{
			switch(Application.loadedLevelName)
			{
			case "Settings":
				break;
			
			case "Town":
				if(MemoryScripts.music.clip.name != "599625_Sunset-Prairie")
				{
					MemoryScripts.music.clip = Resources.Load("MUSIC/599625_Sunset-Prairie") as AudioClip;
					MemoryScripts.music.Play();
				}
				break;

			case "RaveParty":
				if(MemoryScripts.music.clip.name != "684823_2k9-battle-jam")
				{
					MemoryScripts.music.clip = Resources.Load("MUSIC/684823_2k9-battle-jam") as AudioClip;
					MemoryScripts.music.Play();
				}
				break;

			case "MoonLanding":
				if(MemoryScripts.music.clip.name != "661463_Star-Killer")
				{
					MemoryScripts.music.clip = Resources.Load("MUSIC/661463_Star-Killer") as AudioClip;
					MemoryScripts.music.Play();
				}
				break;

			case "Player1_Wins":
				break;

			case "Player2_Wins":
				break;

			case "Credits":
				break;

			default:
				if(MemoryScripts.music.clip.name != "193677_Grave_Treder")
				{
					MemoryScripts.music.clip = Resources.Load("MUSIC/193677_Grave_Treder") as AudioClip;
					MemoryScripts.music.Play();
				}
				break;
			}

			// Clearing the flag stops the music check from running again every frame.
			MemoryScripts.sceneChange = false;
		}
	}
}
