/*
 * Static state shared across scenes and objects: misclick and miss tracking, win counts, chosen
 * player object names, the music source and the scene-change flag. Reset clears the counters but
 * keeps the names and music.
 */
using UnityEngine;

public static class MemoryScripts {
	public static int misClick = 0;
	public static bool totalMiss = false;
	public static int player1Wins = 0;
	public static int player2Wins = 0;
	public static string chosenBattleGround = "Town";
	public static string player_1 = "Player_1_Red";
	public static string player_2 = "Player_2_Blue";
	public static AudioSource music;
	public static bool sceneChange = false;

	/// <summary>
	/// Two or more misclicks raise totalMiss. On the next call, any misclick is cleared, and a call
	/// with none clears totalMiss. For example, misClick 2 sets totalMiss, the next call zeroes
	/// misClick, and the one after ends the miss.
	/// </summary>
	public static void MissCheck()
	{
		if(misClick >= 2 && !totalMiss)
		{
			totalMiss = true;
		}
		else if(misClick >= 1)
		{
			misClick = 0;
		}
		else
		{
			totalMiss = false;
		}
	}

	public static void Reset()
	{
		totalMiss = false;
		misClick = 0;
		player1Wins = 0;
		player2Wins = 0;
	}
}
