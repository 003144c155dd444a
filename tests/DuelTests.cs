/*
 * xUnit tests that load levels with Application.LoadLevel, step Engine.Frame, press keys with
 * Input.Press and call the Levels.Buttons entries. They then check MemoryScripts, the components
 * found by GameObject.Find, and the lines the stub engine prints. The constructor, which xUnit
 * runs before each test, redirects standard output and error, so each test reads only its own
 * sound, music, picture and log lines. It also resets MemoryScripts and fixes the match choices.
 * Collisions are delivered by SendMessage with a Collision2D built from the object that hit.
 */
using System;
using System.IO;
using System.Linq;
using Settings;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and MemoryScripts are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each part of the game, through the levels of the start. Collisions, which the
/// stand-in's missing physics never raises, are sent as the engine would.
/// </summary>
public class DuelTests {
	/// <summary>
	/// output receives the level, sound, music and picture lines the stubs print; log receives
	/// Debug.Log, which the stub writes to standard error.
	/// </summary>
	readonly StringWriter output = new StringWriter(), log = new StringWriter();

	public DuelTests() {
		Console.SetOut(output);
		Console.SetError(log);
		Levels.Register();
		// The Menu's music holder stays through every later load.
		if (MemoryScripts.music == null) Application.LoadLevel("Menu");
		// Reset comes first and the fixed choices after it, so every test starts as a Town match
		// of Red against Blue with no scene change pending, whatever the former test left.
		MemoryScripts.Reset();
		MemoryScripts.sceneChange = false;
		MemoryScripts.chosenBattleGround = "Town";
		MemoryScripts.player_1 = "Player_1_Red";
		MemoryScripts.player_2 = "Player_2_Blue";
	}

	static void Frames(int count) {
		// Each Engine.Frame advances the keys, sends Awake and Start to new active behaviours and
		// Update to all active ones, then removes destroyed objects.
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	// Down in the first frame, up in the second.
	static void Press(string key) {
		// Traced through Input.Advance: frame one moves the key from pressed into held and down,
		// and frame two moves it from down into up and out of held. After Press the key is no
		// longer held, but GetKeyUp stays true until the next frame.
		Input.Press(key);
		Frames(2);
	}

	static T Find<T>(string name) where T : Component {
		// GameObject.Find returns only active objects, so an inactive or missing name makes this
		// throw NullReferenceException instead of returning null.
		return GameObject.Find(name).GetComponent<T>();
	}

	static GameObject Bullet() {
		// A bare tagged object with no Rigidbody2D, separate from the bullets the Character
		// builder makes, handed to collision handlers as the thing that hit them.
		GameObject bullet = new GameObject("Bullet");
		bullet.tag = "GameController";
		return bullet;
	}

	[Fact]
	public void MenuGoesToSettingsBySpaceOrButton() {
		Application.LoadLevel("Menu");
		// One press of space, down and up over two frames, is enough for the menu to load
		// Settings.
		Press("space");
		Assert.Equal("Settings", Application.loadedLevelName);
		Application.LoadLevel("Menu");
		Levels.Buttons["options"]();
		Assert.Equal("Settings", Application.loadedLevelName);
		// The stub's PlayClipAtPoint prints each played clip as a sound line.
		Assert.Contains("sound: SelectSound", output.ToString());
	}

	[Fact]
	public void SettingsTogglesTheChoicesAndStartsAFreshMatch() {
		Application.LoadLevel("Settings");
		// Each button call toggles a choice: one player1 call turns Red into Bandit, and two
		// player2 calls come back to Blue.
		Levels.Buttons["player1"]();
		Assert.Equal("Player_1_Bandit", MemoryScripts.player_1);
		Assert.Null(GameObject.Find("Red"));
		Assert.NotNull(GameObject.Find("Bandit"));
		Levels.Buttons["player2"]();
		Levels.Buttons["player2"]();
		Assert.Equal("Player_2_Blue", MemoryScripts.player_2);
		Assert.Null(GameObject.Find("Colonel"));
		// The level button steps from Town to MoonLanding, RaveParty, Town and MoonLanding again;
		// Substring(0, 4) turns each name into its picture object, "Moon", "Rave" or "Town".
		foreach (string arena in new[] { "MoonLanding", "RaveParty", "Town", "MoonLanding" }) {
			Levels.Buttons["level"]();
			Assert.Equal(arena, MemoryScripts.chosenBattleGround);
			Assert.NotNull(GameObject.Find(arena.Substring(0, 4)));
		}
		Levels.Buttons["debug"]();
		Assert.Contains("I click yo", log.ToString());
		// Starting must set the wins back to zero and load the chosen arena with the chosen
		// characters.
		MemoryScripts.player2Wins = 3;
		Levels.Buttons["start"]();
		Assert.Equal("MoonLanding", Application.loadedLevelName);
		Assert.Equal(0, MemoryScripts.player2Wins);
		Assert.Null(GameObject.Find("Player_1_Red"));
		Assert.NotNull(GameObject.Find("Player_1_Bandit"));
	}

	[Fact]
	public void ShownKeysCockAndTheFinalKeyFires() {
		Application.LoadLevel("Town");
		Assert.Null(GameObject.Find("Player_2_Colonel"));
		GameObject red = GameObject.Find("Player_1_Red");
		CharacterBehaviour duel = red.GetComponent<CharacterBehaviour>();
		// With three successes set, the asserts expect a gun cock sound, ClockStop 2 on player 1's
		// clock and the key's picture after the first correct key, and space as the goal after the
		// second.
		duel.goalSuccesses = 3;
		Press(duel.goalKey);
		Frames(1);
		Assert.Contains("sound: GunCock", output.ToString());
		Assert.Equal(2, Find<Animator>("Player1Clock").GetInteger("ClockStop"));
		// The picture of the return key is named ENTER; any other key's picture is its name in
		// capitals.
		Assert.Equal(duel.goalKey == "return" ? "ENTER" : duel.goalKey.ToUpper(), Find<RawImage>("Player1Key").texture.name);
		Press(duel.goalKey);
		Assert.Equal("space", duel.goalKey);
		Press("space");
		Assert.Contains("sound: GunFire", output.ToString());
		Assert.True(red.transform.FindChild("Bang").gameObject.activeSelf);
		Vector3 velocity = Find<Rigidbody2D>("Bullet").velocity;
		// Only a range is checked for the bullet's speed along x, and y must be zero to three
		// decimal places.
		Assert.InRange(velocity.x, 51f, 52f);
		Assert.Equal(0f, velocity.y, 3);
		// The spawn pose pulls the player back.
		red.transform.position = new Vector3(-5f, 3f, 0f);
		Frames(1);
		// After one frame y lies between 0.5 and 2.99, so the player has moved toward the spawn
		// height 0 but not all the way.
		Assert.InRange(red.transform.position.y, 0.5f, 2.99f);
	}

	[Fact]
	public void TwoMisclicksShowTheMissPictureToBoth() {
		Application.LoadLevel("Town");
		Press("x");
		Frames(15);
		// Per the test's name, the single press of x counts as a misclick for each player, which
		// sets totalMiss and shows the miss picture on both key markers.
		Assert.True(MemoryScripts.totalMiss);
		Assert.Equal("miss", Find<RawImage>("Player1Key").texture.name);
		Assert.Equal("miss", Find<RawImage>("Player2Key").texture.name);
		// The miss sound comes once a player, not every frame of the miss.
		Frames(5);
		// Splitting around the text gives one more piece than there are occurrences, so 2 means
		// the sound was printed exactly twice.
		Assert.Equal(2, output.ToString().Split("sound: MissSound").Length - 1);
	}

	[Fact]
	public void MissCheckSetsTheMissThenClearsTheCountThenTheMiss() {
		// MissCheck is static, so it is driven here without loading a level.
		MemoryScripts.misClick = 2;
		MemoryScripts.MissCheck();
		Assert.True(MemoryScripts.totalMiss);
		MemoryScripts.MissCheck();
		Assert.Equal(0, MemoryScripts.misClick);
		Assert.True(MemoryScripts.totalMiss);
		MemoryScripts.MissCheck();
		Assert.False(MemoryScripts.totalMiss);
	}

	[Fact]
	public void BulletKnocksDownAndThirtyFloorStaysGetUp() {
		Application.LoadLevel("Town");
		Press("space");
		// One more frame after space lets player 2's clock reach ClockStop 2 before the bullet
		// hits.
		Frames(1);
		Assert.Equal(2, Find<Animator>("Player2Clock").GetInteger("ClockStop"));
		GameObject blue = GameObject.Find("Player_2_Blue");
		Animator body = blue.transform.FindChild("Body").GetComponent<Animator>();
		blue.SendMessage("OnCollisionEnter2D", new Collision2D(Bullet()));
		Assert.Equal(4, body.GetInteger("State"));
		Assert.Contains("sound: Hit", output.ToString());
		Frames(1);
		// GameObject.Find skips destroyed objects, so null here means the collision destroyed the
		// bullet.
		Assert.Null(GameObject.Find("Bullet"));
		Collision2D floor = new Collision2D(GameObject.Find("Floor"));
		// Per the asserts, 29 floor stays leave State 4, and the thirtieth sets State 1, sets the
		// clock back to 1 and launches Blue upward at 15.
		for (int i = 0; i < 29; i++) blue.SendMessage("OnCollisionStay2D", floor);
		Assert.Equal(4, body.GetInteger("State"));
		blue.SendMessage("OnCollisionStay2D", floor);
		Assert.Equal(1, body.GetInteger("State"));
		Assert.Equal(1, Find<Animator>("Player2Clock").GetInteger("ClockStop"));
		// Assert.Equal goes through Vector3.Equals, which uses the stub's == and so accepts a
		// difference below 1e-5.
		Assert.Equal(Vector3.up * 15f, blue.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void LossZoneGivesTheOtherPlayerTheWinOrDestroys() {
		// Both losses come through the LossLeft zone: Red losing gives Player2_Wins, and Blue
		// losing gives Player1_Wins.
		foreach ((string loser, string screen) in new[] { ("Player_1_Red", "Player2_Wins"), ("Player_2_Blue", "Player1_Wins") }) {
			Application.LoadLevel("Town");
			GameObject.Find("LossLeft").SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find(loser)));
			Assert.Equal(screen, Application.loadedLevelName);
		}
		// One win each after the two rounds, since the constructor reset both counts.
		Assert.Equal(1, MemoryScripts.player1Wins);
		Assert.Equal(1, MemoryScripts.player2Wins);
		Assert.True(MemoryScripts.sceneChange);
		Application.LoadLevel("Town");
		// Any other object entering a loss zone is expected to be destroyed instead of ending the
		// round.
		GameObject.Find("LossRight").SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Rock")));
		Frames(1);
		Assert.Null(GameObject.Find("Rock"));
	}

	[Fact]
	public void WinScreensTauntBelowFourWinsAndEndAtFour() {
		MemoryScripts.player1Wins = 3;
		Application.LoadLevel("Player1_Wins");
		Assert.Contains(Find<RawImage>("Background").texture.name, new[] { "CALLTHEDOCTOR", "GOSHDARN", "HOWRUDE", "REKT", "SMASH" });
		// The pattern matches a sound line whose clip name begins with 1 or 2.
		Assert.Matches("sound: [12]", output.ToString());
		MemoryScripts.player2Wins = 4;
		Application.LoadLevel("Player2_Wins");
		Assert.Equal("BlueWin", Find<RawImage>("Background").texture.name);
	}

	[Fact]
	public void RestartReplaysTheArenaBelowFourWinsElseCredits() {
		MemoryScripts.chosenBattleGround = "RaveParty";
		MemoryScripts.player1Wins = 3;
		Application.LoadLevel("Player1_Wins");
		// Space on the win screen with 3 wins reloads the arena named in chosenBattleGround.
		Press("space");
		Assert.Equal("RaveParty", Application.loadedLevelName);
		MemoryScripts.player2Wins = 4;
		Application.LoadLevel("Player2_Wins");
		// At four wins the same restart gives Credits instead.
		Levels.Buttons["restart"]();
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void TalliesShowTheOpponentsWins() {
		MemoryScripts.player1Wins = 2;
		MemoryScripts.player2Wins = 1;
		Application.LoadLevel("Town");
		// GetComponentsInChildren includes the tally's own Transform, hence the minus one. With
		// player1Wins 2 and player2Wins 1, Player1Tally shows 1 active token and Player2Tally
		// shows 2, so each tally counts the other player's wins.
		Assert.Equal(1, Find<Transform>("Player1Tally").GetComponentsInChildren<Transform>().Count(t => t.gameObject.activeSelf) - 1);
		Assert.Equal(2, Find<Transform>("Player2Tally").GetComponentsInChildren<Transform>().Count(t => t.gameObject.activeSelf) - 1);
	}

	[Fact]
	public void MusicHolderStaysAndSwitchesTheTrackPerArena() {
		// Resources.Load gives the clip only if its .wav file lies under Resources beside the
		// assemblies.
		MemoryScripts.music.clip = Resources.Load("MUSIC/599625_Sunset-Prairie") as AudioClip;
		Application.LoadLevel("Settings");
		// A pending scene change in Settings is expected to leave this clip playing and clear the
		// flag.
		MemoryScripts.sceneChange = true;
		Frames(1);
		Assert.Equal("599625_Sunset-Prairie", MemoryScripts.music.clip.name);
		Assert.False(MemoryScripts.sceneChange);
		MemoryScripts.chosenBattleGround = "MoonLanding";
		Levels.Buttons["start"]();
		Frames(1);
		// After the start button loads MoonLanding, one frame is enough for the music holder to
		// play that arena's track, and the holder survives the load.
		Assert.Contains("music: 661463_Star-Killer", output.ToString());
		Assert.NotNull(GameObject.Find("Music"));
	}

	[Fact]
	public void PlatformsFollowTheirPatternAndDiscoBallsRiseAndStopBullets() {
		Application.LoadLevel("MoonLanding");
		Transform platform = GameObject.Find("Platform1").transform;
		// 19 frames come first, then eight phases of 40 frames each. Each phase adds the sign of
		// the platform's height change, so "010-10-101" reads still, up, still, down, still, down,
		// still, up.
		Frames(19);
		string moves = "";
		for (int phase = 0; phase < 8; phase++) {
			float y = platform.position.y;
			Frames(40);
			moves += Math.Sign(platform.position.y - y);
		}
		Assert.Equal("010-10-101", moves);
		Application.LoadLevel("RaveParty");
		Frames(60);
		GameObject ball = GameObject.Find("DiscoBall");
		// After 60 frames the ball is expected to rise at 5 to 6 along y.
		Assert.InRange(ball.GetComponent<Rigidbody2D>().velocity.y, 5f, 6f);
		ball.SendMessage("OnCollisionEnter2D", new Collision2D(Bullet()));
		Frames(1);
		Assert.Null(GameObject.Find("Bullet"));
	}

	[Fact]
	public void RenderLayerSettingsCopiesTheSpriteSortingToTheParticles() {
		Application.LoadLevel("Town");
		GameObject bang = GameObject.Find("Player_1_Red").transform.FindChild("Bang").gameObject;
		bang.GetComponent<SpriteRenderer>().sortingLayerID = 3;
		bang.GetComponent<SpriteRenderer>().sortingOrder = 7;
		// The sorting is set on the SpriteRenderer before the frame in which the bang runs, and
		// the ParticleSystemRenderer must then hold the same 3 and 7.
		bang.SetActive(true);
		Frames(1);
		Assert.Equal(3, bang.GetComponent<ParticleSystemRenderer>().sortingLayerID);
		Assert.Equal(7, bang.GetComponent<ParticleSystemRenderer>().sortingOrder);
	}

	[Fact]
	public void KeysLoadTheFileOverTheDefaultsSaveAndReadInput() {
		// Credits holds only a camera, so no level script reads keys while this test drives Keys
		// directly.
		Application.LoadLevel("Credits");
		// A value that names no KeyCode is skipped, and the rest still loads.
		File.WriteAllText("keys.ini", "fire F2\nmoveleft Nope\nextra Slash\n");
		// keys.ini is a relative path, so it lies in the working directory of the test run.
		Assert.Equal(KeyCode.F2, Keys.GetKeyCode("fire"));
		Assert.Equal(KeyCode.Slash, Keys.GetKeyCode("extra"));
		// The skipped entry keeps its default A, and the file is written back with it.
		Assert.Contains("moveleft A", File.ReadAllText("keys.ini"));
		Keys.SetKey("extra", KeyCode.Z);
		Assert.Contains("extra Z", File.ReadAllText("keys.ini"));
		Input.Press("a");
		Frames(1);
		Assert.True(Keys.GetKey("moveleft") && Keys.GetKeyDown("moveleft"));
		// While a, the moveleft default, is held, Horizontal gives -1.
		Assert.Equal(-1f, Keys.Horizontal());
		Frames(1);
		Assert.True(Keys.GetKeyUp("moveleft"));
		Input.Press("a");
		Input.Press("d");
		Frames(1);
		// a and d held together cancel to 0.
		Assert.Equal(0f, Keys.Horizontal());
		Frames(1);
		Input.Press("right");
		Frames(1);
		// The right arrow alone also gives 1.
		Assert.Equal(1f, Keys.Horizontal());
		// Each extra frame lets the keys of the former step go up before the next press.
		Frames(1);
		// A line without a space is skipped; a blank line ends loading.
		File.WriteAllText("keys.ini", "moveleft Z\nnospace\n\nmoveright Z\n");
		Keys.Load();
		Assert.Equal(KeyCode.Z, Keys.GetKeyCode("moveleft"));
		// moveright comes after the blank line, so it keeps its default D.
		Assert.Equal(KeyCode.D, Keys.GetKeyCode("moveright"));
	}

	[Fact]
	public void EscapeDuringADuelGoesToCredits() {
		Application.LoadLevel("Town");
		Press("escape");
		Assert.Equal("Credits", Application.loadedLevelName);
	}
}
