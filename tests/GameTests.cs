/*
 * Plays the example host through Program.Run commands and checks the returned status text, the
 * lines it prints and the prefs file. Open seeds a test prefs file, resets screen width, time
 * scale and volume, routes console output into this instance's log, then restarts at the Loader
 * level and runs 0.1 s. Play adds a tap at the screen centre and 0.3 s more to reach the game.
 * Engine and Program state is static, so each test starts with Open, and only objects marked kept
 * survive from an earlier test. Count tallies logged lines by how they start, such as sound and
 * screen lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class: the engine's state is static.
public class GameTests {

	readonly StringWriter log = new ();

	string Open (string prefs = "", int width = 1920) {
		// PlayerPrefs rereads this file on every call, so seeding it sets what the game loads;
		// entries are key, tab, value per line.
		File.WriteAllText (PlayerPrefs.file = "TestPrefs.txt", prefs);
		Screen.width = width;
		Time.timeScale = AudioListener.volume = 1;
		Console.SetOut (log);
		Program.Start ();
		return Run ("wait 0.1");
	}

	void Play (string prefs = "") {
		Open (prefs);
		Run ("tap 960 540", "wait 0.3");
	}

	/// <summary>
	/// Runs the commands in order and returns only the last status.
	/// </summary>
	static string Run (params string[] commands) => commands.Aggregate ("", (_, c) => Program.Run (c));
	int Count (string line) => log.ToString ().Split ('\n').Count (l => l.StartsWith (line));
	static float X (string name) => GameObject.Find (name).transform.position.x;
	static string Score => GameObject.Find ("gui_score").GetComponent<GUIText> ().text;

	[Fact]
	public void StartOpensMenuFitsTheScreenAndMutes () {
		Assert.StartsWith ("Menu size 7.2", Open ("Volume\tFalse", 1440));
		Assert.Equal ((0f, -1), (AudioListener.volume, Screen.sleepTimeout));
		Assert.Contains ("Music", Run ("tap 960 540", "wait 0.3"));
	}

	[Fact]
	public void MenuStartsTheGameOnceAndQuits () {
		var menu = Open ("Highscore\t42");
		Assert.StartsWith ("Menu size 5.4", menu);
		Assert.Contains ("Highscore 0 0 42", menu);
		Run ("esc");
		Assert.True (Application.quitting);
		Application.quitting = false;
		Assert.StartsWith ("Menu", Run ("tap 960 540", "tap 960 540", "wait 0.1"));
		Assert.StartsWith ("Game", Run ("wait 0.3"));
		Assert.Equal ((1, 2), (Count ("sound button"), Count ("screen Main Menu")));
	}

	[Fact]
	public void PlayerRunsAndJumpsFromTheGround () {
		Play ();
		var body = GameObject.Find ("Player").GetComponent<Rigidbody2D> ();
		float x = X ("Player"), cam = X ("Main Camera");
		Run ("wait 0.5", "tap 960 540", "tap 960 540", "wait 0.2");
		Assert.Equal ((8, 8, 1), ((int)(X ("Player") - x), (int)(X ("Main Camera") - cam), Count ("sound jump")));
		float y = body.transform.position.y, speed = body.velocity.y;
		Run ("tap 960 540");
		Assert.True (y > -3 && body.velocity.y < speed);
		Run ("wait 1");
		// After a second the player is back at -3.5, resting on the ground top at -4.
		Assert.Equal (-3.5, Math.Round (body.transform.position.y, 3));
	}

	[Fact]
	public void TerrainComesAheadAndGoesBehind () {
		Play ();
		UnityEngine.Object.Destroy (GameObject.Find ("Player"));
		Run ("wait 10");
		var chunks = Engine.objects.Where (g => g.name.EndsWith ("(Clone)")).Select (g => g.transform.position.x);
		Assert.Equal (new float[] { 60, 90, 120 }, chunks);
		var spawner = GameObject.Find ("Terrain Spawner").GetComponent<TerrainSpawner> ();
		var spawn = typeof (TerrainSpawner).GetMethod ("spawnTerrain", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int choice = 1; choice <= 18; choice++)
			spawn.Invoke (spawner, new object[] { choice });
		// The last 18 objects are the chunks just spawned; the slice drops the first four
		// characters and the trailing (Clone).
		var placed = Engine.objects.TakeLast (18).Select (g => g.name[4..^7]);
		Assert.Equal ("easy_1 easy_1 easy_1 easy_1 easy_2 easy_2 easy_2 easy_2 med_1 med_1 med_2 med_2 med_3 med_3 med_4 med_4 hard_1 hard_2", string.Join (" ", placed));
	}

	[Fact]
	public void ScoreCountsTwoASecond () {
		Play ();
		Assert.Contains ("gui_score 0 0 4", Run ("wait 2"));
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1000)]
	public void DeathStopsTheRunKeepsTheHighscoreAndRestarts (int saved) {
		Play ("Highscore\t" + saved);
		// Runs at most 300 frames, 6 s, until the player is gone; then the camera must hold still
		// and the score stay.
		for (int i = 0; i < 300 && GameObject.Find ("Player"); i++)
			Run ("wait 0.02");
		var score = Score;
		float cam = X ("Main Camera");
		Assert.Equal (1, Count ("sound explosion"));
		Assert.Contains ("explosion(Clone)", Run ("wait 0.2"));
		Assert.DoesNotContain ("explosion", Run ("wait 0.2"));
		Assert.Equal ((cam, score, Math.Max (saved, int.Parse (score))), (X ("Main Camera"), Score, PlayerPrefs.GetInt ("Highscore")));
		Assert.Contains ("gui_score 0 0 0", Run ("wait 0.2"));
	}

	[Fact]
	public void ButtonsMutePauseAndGoBack () {
		Play ();
		Assert.Equal ("True", PlayerPrefs.GetString ("Volume"));
		// At size 5.4, pixel 1660, 990 maps to 7, 4.5, the volume button; 1810, 990 to 8.5, 4.5,
		// pause; 110, 990 to -8.5, 4.5, back.
		Assert.Contains ("volume_off", Run ("tap 1660 990"));
		Assert.Equal (("False", 0f), (PlayerPrefs.GetString ("Volume"), AudioListener.volume));
		Assert.Contains ("volume_on", Run ("tap 1660 990"));
		Assert.Equal (("True", 1f), (PlayerPrefs.GetString ("Volume"), AudioListener.volume));
		var paused = Run ("tap 1810 990");
		// With time scale 0, frames skip FixedUpdate and body movement, so the wait leaves the
		// status unchanged.
		Assert.Equal ((0f, paused), (Time.timeScale, Run ("wait 0.5")));
		Assert.NotEqual (paused, Run ("tap 1810 990", "wait 0.1"));
		Assert.StartsWith ("Game", Run ("tap 1810 990", "tap 110 990", "wait 0.1"));
		Assert.StartsWith ("Menu", Run ("wait 0.1"));
		Assert.Equal (6, Count ("sound button"));
		Assert.StartsWith ("Menu", Run ("tap 960 540", "wait 0.3", "tap 1810 990", "esc"));
		Assert.StartsWith ("Game", Run ("tap 960 540", "wait 0.3"));
	}
}
