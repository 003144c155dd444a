/*
 * Builds each level of the game in code and registers the builders in Engine.Levels under the
 * names that Application.LoadLevel is called with. Every builder starts with Begin, which empties
 * Buttons and adds a tagged main camera. The builder then creates GameObjects, adds components and
 * assigns the scripts' public fields. Buttons then maps a word to a public method of a component
 * made for that level, which Program.cs and the tests call as a click. MoonLanding and RaveParty
 * call Arena first, so they contain the whole Town arena plus their own objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scenes would hold: one builder a level makes its objects and wires the scripts' public
/// fields; Buttons are the current level's buttons by name.
/// </summary>
public static class Levels {
	/// <summary>
	/// Filled by the builder of the level being loaded, and each value is bound to a component of
	/// that level, so an entry left over from a former level would call into a destroyed object.
	/// </summary>
	public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

	/// <summary>
	/// Must run before Application.LoadLevel, which looks the name up in Engine.Levels and throws
	/// KeyNotFoundException for a name not registered. "Settings" is built by ChooseMatch, "Town"
	/// by Arena, and "Credits" by Begin alone, so Credits holds only a camera.
	/// </summary>
	public static void Register() {
		Engine.Levels["Menu"] = Menu;
		Engine.Levels["Settings"] = ChooseMatch;
		Engine.Levels["Town"] = Arena;
		Engine.Levels["MoonLanding"] = MoonLanding;
		Engine.Levels["RaveParty"] = RaveParty;
		Engine.Levels["Player1_Wins"] = Win<RandomRedWinBackground>;
		Engine.Levels["Player2_Wins"] = Win<RandomBlueWinBackground>;
		Engine.Levels["Credits"] = Begin;
	}

	// Every level has a main camera; the buttons of the last level go.
	static void Begin() {
		Buttons.Clear();
		GameObject camera = new GameObject("Main Camera");
		// Camera.main finds the camera by this tag among active objects.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}

	static void Menu() {
		Begin();
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MemoryInit>();
		Buttons["options"] = new GameObject("Menu").AddComponent<OptionsMenu>().LevelSelect;
	}

	static void ChooseMatch() {
		Begin();
		StartGame start = new GameObject("StartGame").AddComponent<StartGame>();
		// These objects carry no components; the script gets the GameObjects themselves, and the
		// tests check which of them GameObject.Find sees, which finds only active ones.
		start.player_1_RedImage = new GameObject("Red");
		start.player_1_BanditImage = new GameObject("Bandit");
		start.player_2_BlueImage = new GameObject("Blue");
		start.player_2_ColonelImage = new GameObject("Colonel");
		start.level_TownImage = new GameObject("Town");
		start.level_MoonImage = new GameObject("Moon");
		start.level_RaveImage = new GameObject("Rave");
		Buttons["player1"] = start.Player1Select;
		Buttons["player2"] = start.Player2Select;
		Buttons["level"] = start.LevelSelect;
		Buttons["start"] = start.StartTheGame;
		Buttons["debug"] = start.ClickDebug;
	}

	static void Arena() {
		Begin();
		new GameObject("Floor").tag = "Floor";
		new GameObject("LossLeft").AddComponent<Loss>();
		new GameObject("LossRight").AddComponent<Loss>();
		// Both characters of a side share one key marker and one clock.
		GameObject key1 = Marker("Player1Key"), key2 = Marker("Player2Key");
		GameObject clock1 = new GameObject("Player1Clock"), clock2 = new GameObject("Player2Clock");
		clock1.AddComponent<Animator>();
		clock2.AddComponent<Animator>();
		// An x of -5 puts player 1 on the left, and 5 puts player 2 on the right; the Bandit and
		// the Colonel are built as well as Red and Blue.
		Character("Player_1_Red", "Player", -5f, key1, clock1);
		Character("Player_1_Bandit", "Player", -5f, key1, clock1);
		Character("Player_2_Blue", "Player2", 5f, key2, clock2);
		Character("Player_2_Colonel", "Player2", 5f, key2, clock2);
		// Each tally gets exactly one of the two flags set.
		Tally("Player1Tally").player1 = true;
		Tally("Player2Tally").player2 = true;
	}

	static void MoonLanding() {
		Arena();
		new GameObject("Platform1").AddComponent<Moon_Platform>();
		new GameObject("Platform2").AddComponent<Moon_Platform>();
	}

	static void RaveParty() {
		Arena();
		GameObject ball = new GameObject("DiscoBall");
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<Disco_ballKill>();
		// Inactive, so the engine sends the ball no Awake, Start or Update; it is only handed to
		// Rave_DiscoBall as its discoBall field.
		ball.SetActive(false);
		GameObject spawner = new GameObject("DiscoBallSpawner");
		spawner.transform.position = new Vector3(0f, -6f, 0f);
		spawner.AddComponent<Rave_DiscoBall>().discoBall = ball;
	}

	/// <summary>
	/// Player1_Wins uses RandomRedWinBackground as T and Player2_Wins uses RandomBlueWinBackground;
	/// new() is required by AddComponent.
	/// </summary>
	static void Win<T>() where T : Component, new() {
		Begin();
		GameObject background = new GameObject("Background");
		background.AddComponent<RawImage>();
		background.AddComponent<T>();
		GameObject round = new GameObject("Round");
		round.AddComponent<PlayWinAtStart>();
		Buttons["restart"] = round.AddComponent<RestartGame>().Restart;
	}

	static GameObject Marker(string name) {
		GameObject marker = new GameObject(name);
		// Resources.Load gives null when no space.png lies under Resources, and the as cast also
		// gives null for an AudioClip.
		marker.AddComponent<RawImage>().texture = Resources.Load("space") as Texture;
		return marker;
	}

	static void Character(string name, string tag, float x, GameObject keyMarker, GameObject clock) {
		// Player 2 is turned half a circle about the vertical axis, so it and its gun face left.
		Quaternion facing = x < 0f ? Quaternion.identity : new Quaternion(0f, 1f, 0f, 0f);
		GameObject player = new GameObject(name);
		player.tag = tag;
		player.transform.position = new Vector3(x, 0f, 0f);
		player.transform.rotation = facing;
		player.AddComponent<Rigidbody2D>();
		GameObject bang = Child(player, "Bang");
		// In the order of RenderLayerSettings' RequireComponent.
		bang.AddComponent<SpriteRenderer>();
		bang.AddComponent<ParticleSystem>();
		bang.AddComponent<ParticleSystemRenderer>();
		bang.AddComponent<RenderLayerSettings>();
		GameObject gun = Child(player, "Gun");
		// The stub's Transform has no parent math, so the gun's world position is set here: for x
		// = -5 it lands at (-4, 1, 0), and for x = 5 at (4, 1, 0).
		gun.transform.position = new Vector3(x * 0.8f, 1f, 0f);
		gun.transform.rotation = facing;
		Child(player, "Body").AddComponent<Animator>();
		// Each character gets its own inactive bullet at the top level, not as a child, tagged
		// GameController like the tests' Bullet helper.
		GameObject bullet = new GameObject("Bullet");
		bullet.tag = "GameController";
		bullet.AddComponent<Rigidbody2D>();
		bullet.SetActive(false);
		CharacterBehaviour duel = player.AddComponent<CharacterBehaviour>();
		duel.keyMarker = keyMarker;
		duel.clock = clock;
		duel.gun = gun.transform;
		duel.bullet = bullet;
	}

	static DeathTally Tally(string name) {
		GameObject tally = new GameObject(name);
		// Children named Token1, Token2 and Token3.
		for (int i = 1; i <= 3; i++) Child(tally, "Token" + i);
		return tally.AddComponent<DeathTally>();
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		// The child's world position stays at the origin unless it is set afterwards.
		child.transform.parent = parent.transform;
		return child;
	}
}
