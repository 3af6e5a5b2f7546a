// The host: builds the levels and plays them from commands.
using System;
using System.Reflection;
using UnityEngine;

public static class Program {

	public static void Main (string[] args) {
		// Two arguments set the screen size in pixels that tap positions are read against.
		if (args.Length == 2)
			(Screen.width, Screen.height) = (int.Parse (args[0]), int.Parse (args[1]));
		Start ();
		// One command per input line, each answered with the status after it, until input ends or
		// Application.Quit sets quitting.
		for (string line; !Application.quitting && (line = Console.ReadLine ()) != null;)
			Console.WriteLine (Run (line));
	}

	public static void Start () {
		Engine.levels["Loader"] = BuildLoader;
		Engine.levels["Menu"] = BuildMenu;
		Engine.levels["Game"] = BuildGame;
		// LoadLevel only records the name, so Loader is built at the end of the first frame.
		Application.LoadLevel ("Loader");
	}

	public static string Run (string command) {
		var word = command.Split (' ');
		// Every command resets the input flags, so a tap holds the button down for its single
		// frame and any other command releases it.
		Input.escape = word[0] == "esc";
		Input.mouseDown = word[0] == "tap";
		Input.touchCount = Input.mouseDown ? 1 : 0;
		if (Input.mouseDown) Input.mousePosition = new (float.Parse (word[1]), float.Parse (word[2]));
		// wait s runs 0.02 s frames while more than 0.001 s remains, so wait 0.1 gives five frames
		// despite float drift; any other command runs exactly one frame.
		for (float t = word[0] == "wait" ? float.Parse (word[1]) : 0.01f; t > 0.001f; t -= 0.02f)
			Engine.Frame ();
		var status = $"{Application.loadedLevelName} size {Camera.main?.orthographicSize:0.##}";
		foreach (var g in Engine.objects)
			status += $"\n  {g.name} {g.transform.position.x:0.##} {g.transform.position.y:0.##} {g.GetComponent<GUIText> ()?.text}{g.GetComponent<SpriteRenderer> ()?.sprite?.name}";
		return status;
	}

	static T Add<T> (string name) where T : Component, new() => new GameObject (name).AddComponent<T> ();

	static AudioClip Clip (string name) => new () { name = name };

	static void BuildLoader () {
		Add<Loader> ("Loader");
		Add<MusicManager> ("Music");
		UnityEngine.Object.DontDestroyOnLoad (Add<GoogleAnalytics> ("Analytics").gameObject);
	}

	static GameObject MainCamera () => Add<Camera> ("Main Camera").gameObject.AddComponent<CameraSetup> ().gameObject;

	static void BuildMenu () {
		MainCamera ();
		Add<AudioSource> ("Menu").gameObject.AddComponent<Menu> ().buttonSound = Clip ("button");
		Add<GUIText> ("Highscore").gameObject.AddComponent<Highscore> ();
	}

	static void BuildGame () {
		var cam = MainCamera ();
		var run = cam.AddComponent<CameraVelocity> ();
		// With no collider, the camera body moves at its velocity untouched by collisions, and
		// zero gravity keeps it level.
		cam.AddComponent<Rigidbody2D> ().gravityScale = 0;
		var nav = Add<AudioSource> ("Nav").gameObject.AddComponent<GameNav> ();
		nav.buttonSound = Clip ("button");
		// As camera children the buttons follow it; at size 5.4 on 1920 by 1080, a tap at 1660,
		// 990 maps to the camera position plus 7, 4.5, the volume box.
		nav.back = Box ("back", -8.5f, 4.5f, cam.transform);
		nav.volume = Box ("volume", 7, 4.5f, cam.transform);
		nav.pause = Box ("pause", 8.5f, 4.5f, cam.transform);
		nav.spriteRendererVolume = nav.volume.AddComponent<SpriteRenderer> ();
		nav.volumeOn = new () { name = "volume_on" };
		nav.volumeOff = new () { name = "volume_off" };

		// A 1 by 1 box at y -3.5 has its bottom at -4, the ground's top, so the player starts
		// resting.
		var player = Box ("Player", 0, -3.5f);
		player.tag = "Player";
		player.AddComponent<AudioSource> ();
		var body = player.AddComponent<Rigidbody2D> ();
		body.mass = 2;
		body.gravityScale = 3;
		var control = player.AddComponent<PlayerControl> ();
		control.speed = run.speed;
		control.jumpSound = Clip ("jump");
		control.groundCheck = new Transform { parent = player.transform, localPosition = new (0, -0.5f) };
		// 256 is 1 << 8, the ground layer; the field is private, so it is set by reflection.
		typeof (PlayerControl).GetField ("whatIsGround", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (control, (LayerMask)256);
		Ground ("Start ground", -33, 63);

		Add<GameOver> ("Game Over");
		Add<GUIText> ("gui_score").gameObject.AddComponent<Score> ();
		var spawner = Add<TerrainSpawner> ("Terrain Spawner");
		spawner.spawnYPos = -4.5f;
		int place = 5;
		// Eight chunks that differ only in where their obstacle stands.
		foreach (var field in typeof (TerrainSpawner).GetFields ())
			if (field.FieldType == typeof (GameObject)) {
				// Each public GameObject field of TerrainSpawner gets a chunk named after it, kept
				// out of the level as a prefab.
				var chunk = Ground (field.Name, 0, 30, true);
				chunk.AddComponent<AudioSource> ();
				chunk.AddComponent<Collision> ().explosion = Clip ("explosion");
				var obstacle = chunk.AddComponent<Collider2D> ();
				obstacle.isTrigger = true;
				// place rises before use, so obstacles stand at x 8, 11, 14 and onward, one unit
				// above the chunk's origin; each chunk has its solid ground collider first and
				// this trigger second.
				obstacle.center = new (place += 3, 1);
				field.SetValue (spawner, chunk);
			}
		var explosion = new GameObject ("explosion", true).AddComponent<ParticleSystem> ();
		explosion.startLifetime = 0.3f;
		Add<ParticleEffectHelper> ("Particle Effects").particleEffect = explosion;
	}

	static GameObject Box (string name, float x, float y, Transform parent = null, bool prefab = false) {
		var box = new GameObject (name, prefab);
		box.AddComponent<Collider2D> ();
		box.transform.parent = parent;
		box.transform.localPosition = new (x, y);
		return box;
	}

	// Ground on layer 8 with its top at y = -4, from x to x + width.
	static GameObject Ground (string name, float x, float width, bool prefab = false) {
		var ground = Box (name, x, -4.5f, null, prefab);
		ground.layer = 8;
		var box = ground.GetComponent<Collider2D> ();
		// Start ground at -33 with width 63 centres at -1.5 and so spans -33 to 30.
		box.center = new (width / 2, 0);
		box.size = new (width, 1);
		ground.AddComponent<TerrainDestroyer> ();
		return ground;
	}
}
