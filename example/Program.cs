// The start: stands in for the Unity player on a phone. It builds each scene in code as the
// editor's scenes would hold it, loads scene 0 and plays frames on the commands read from standard
// input (tap NAME, touch X Y, tilt X, release, run SECONDS, show).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Invariant culture makes a number read as "0.5" and print with a dot on any machine locale,
	/// for both the commands and the positions shown.
	/// </summary>
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
	// What each button's OnClick calls.
	static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();

	static void Main()
	{
		// Null makes the engine use the prefs file beside the program.
		Start(null);
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>Resets the engine on a prefs file (null: the one beside the program), gives it the scenes and opens scene 0.</summary>
	public static void Start(string prefsFile)
	{
		Host.Reset(prefsFile);
		// The array index is the build index. 0 is the menu, 2 level select, 1 and 3 to 7 the
		// levels, 8 options and 9 the quit scene; index 7 gets the survival randomizer instead of
		// level spacing.
		Action[] scenes = { Menu, () => Level(1, 2, 0), LevelSelect, () => Level(3, 4, 0), () => Level(4, 5, 1),
			() => Level(5, 6, 1), () => Level(6, 7, 2), () => Level(7, 0, 0), Options, () => New("Quit").AddComponent<Quit>() };
		for (int i = 0; i < scenes.Length; i++) {
			// A local copy gives each lambda its own builder; capturing the loop variable would
			// make every lambda read its final value.
			Action build = scenes[i];
			// Clearing first drops the old scene's buttons, whose objects the swap destroys, so a
			// tap cannot reach a button that is no longer shown.
			Host.Scenes[i] = () => { clicks.Clear(); build(); };
		}
		// LoadScene only marks the scene as pending. The first frame swaps it in and builds it,
		// and the second runs OnEnable and Start on its new behaviours.
		SceneManager.LoadScene(0);
		Host.Frame();
		Host.Frame();
	}

	public static void Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w[0]) {
		case "tap":
			// The name is taken from the raw line, not from w, so a name with spaces such as
			// "Button (9)" stays whole.
			string name = line.Trim().Substring(3).Trim();
			GameObject button = GameObject.Find(name);
			// Find returns the first active object with that name, and clicks holds only the
			// current scene's buttons, so a name from another scene is reported as absent.
			if (button == null || !clicks.ContainsKey(button)) Console.WriteLine("no button " + name + " here");
			else {
				clicks[button]();
				// A click that loads a scene only marks it as pending; two frames swap the scene
				// in and start it, as in Start.
				Host.Frame();
				Host.Frame();
			}
			break;
		case "touch": Host.SetInput(new Vector2(Number(w[1]), Number(w[2])), 0); break;
		case "tilt": Host.SetInput(null, Number(w[1])); break;
		case "release": Host.SetInput(null, 0); break;
		case "run":
			// Seconds become whole frames of the fixed 0.02 s step; for example, "run 1" gives 1 /
			// 0.02 = 50 frames, and zero or a negative time runs none.
			for (int i = Mathf.RoundToInt(Number(w[1]) / Time.deltaTime); i > 0; i--) Host.Frame();
			break;
		case "show": Show(); break;
		case "": break;
		default: Console.WriteLine("unknown command " + w[0]); break;
		}
	}

	static float Number(string s) { return float.Parse(s, Invariant); }

	static string Position(GameObject go)
	{
		Vector3 p = go.transform.position;
		return string.Format(Invariant, "({0:0.00}, {1:0.00}, {2:0.00})", p.x, p.y, p.z);
	}

	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
		foreach (string label in Host.Labels) Console.WriteLine("label " + label);
		// Only active objects are listed; labels come from the last frame's OnGUI calls.
		foreach (GameObject go in Host.Objects.Where(o => o.activeSelf)) {
			Text text = go.GetComponent<Text>();
			Button button = go.GetComponent<Button>();
			if (text != null) Console.WriteLine("text " + go.name + ": " + text.text.Replace("\n", " "));
			if (button != null) Console.WriteLine("button " + go.name + ": " + (button.image.sprite == null ? "no sprite" : button.image.sprite.name));
			if (go.GetComponent<Canvas>() != null) Console.WriteLine("banner " + go.name);
		}
		GameObject ball = GameObject.Find("Body");
		if (ball != null) Console.WriteLine("ball " + Position(ball) + " camera " + Position(Camera.main.gameObject));
		GameObject music = GameObject.FindGameObjectWithTag("BackMusic");
		if (music != null) Console.WriteLine(music.GetComponent<AudioSource>().isPlaying ? "music playing" : "music stopped");
	}

	static GameObject New(string name, string tag = "Untagged")
	{
		return new GameObject(name) { tag = tag };
	}

	/// <summary>
	/// The Image is added before the Button, because Button.image reads the Image on the same
	/// object.
	/// </summary>
	static GameObject Button(string name, Action onClick)
	{
		GameObject go = New(name);
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		clicks[go] = onClick;
		return go;
	}

	// A button with CarregaCenaButao: it loads its scene, or calls what onClick picks.
	static void Loader(string name, int scene, Func<CarregaCenaButao, Action> onClick = null)
	{
		// The null click set by Button is replaced at once below. Leaderboard and music pass scene
		// 0 but call another method of the component.
		CarregaCenaButao b = Button(name, null).AddComponent<CarregaCenaButao>();
		b.NivelACarregar = scene;
		clicks[b.gameObject] = onClick == null ? () => b.carregaCena(scene) : onClick(b);
	}

	static void Menu()
	{
		New("Instantiator").AddComponent<Instantiator>().adsGO = (GameObject)Resources.Load("Ads");
		New("loginHandlerGPservices").AddComponent<loginHandlerGPservices>();
		// The BackMusic tag is what Show looks up to report whether music plays.
		GameObject music = New("BackGroundMusic", "BackMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<BackGroundMusic>();
		Loader("Tutorial", 1);
		Loader("Play", 2);
		Loader("Options", 8);
		Loader("Quit", 9);
		Loader("Leaderboard", 0, b => b.callLeaderboard);
		Loader("Button (9)", 0, b => b.startOrStopMusic);
	}

	static void LevelSelect()
	{
		scoreshowoff scores = New("scoreshowoff").AddComponent<scoreshowoff>();
		GameObject[] labels = new[] { "Easy", "Medium", "Hard", "Insane", "Survival" }.Select(n => {
			GameObject label = New(n + "Best");
			label.AddComponent<Text>().text = "NO SCORE";
			return label;
		}).ToArray();
		// The labels are made in the order Easy, Medium, Hard, Insane, Survival, and the indexes
		// here follow that order.
		scores.easy = labels[0];
		scores.medium = labels[1];
		scores.hard = labels[2];
		scores.insane = labels[3];
		scores.survival = labels[4];
		Loader("Easy", 3);
		Loader("Medium", 4);
		Loader("Hard", 5);
		Loader("Insane", 6);
		Loader("Survival", 7);
		Loader("Back", 0);
	}

	static void Options()
	{
		ChangeControlls options = New("ChangeControlls").AddComponent<ChangeControlls>();
		// Each of these buttons carries a Text, so Show prints its caption.
		Button("controlBtn", options.changeTheControlls).AddComponent<Text>();
		Button("muteOrPlay", options.musicControl).AddComponent<Text>();
		Button("muteOrPlayFX", options.fxControl).AddComponent<Text>();
		Loader("Back", 0);
	}

	static void Follow(GameObject go, float y, float z)
	{
		AccompanyPlayer follow = go.AddComponent<AccompanyPlayer>();
		follow.distanciaY = y;
		follow.distanciaZ = z;
		// The start height is the ball's 3 plus y; for example, the camera (3, -8) starts at (0,
		// 6, -8) and the spawner (0, 20) at (0, 3, 20).
		go.transform.position = new Vector3(0, 3 + y, z);
	}

	// The ball starts above a row of blocks; a block it bounces on jumps ahead to the Spawner.
	static void Level(int index, int sideways, int height)
	{
		GameObject body = New("Body", "Player");
		body.transform.position = new Vector3(0, 3, 0);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		body.AddComponent<AudioSource>();
		PlaySound sound = body.AddComponent<PlaySound>();
		sound.som1 = new AudioClip { name = "bounce1" };
		sound.som2 = new AudioClip { name = "bounce2" };
		sound.som3 = new AudioClip { name = "bounce3" };
		body.AddComponent<PlayerControlls>();
		// x = -4, 0, 4 with width 4 makes three blocks touching edge to edge, a row from x -6 to
		// 6.
		for (int x = -4; x <= 4; x += 4) {
			GameObject block = New("Block", "Ground");
			block.transform.position = new Vector3(x, 0, 6);
			block.transform.localScale = new Vector3(4, 1, 3);
			block.AddComponent<Collider>();
			block.AddComponent<Renderer>();
			block.AddComponent<RepositionCube>();
		}
		Follow(New("Spawner", "Spawner"), 0, 20);
		GameObject camera = New("Main Camera", "MainCamera");
		Follow(camera, 3, -8);
		camera.AddComponent<Camera>();
		New("ScoreScreen").AddComponent<ScoreScreen>();
		// Build index 7, the survival scene, gets the randomizer and no level spacing.
		if (index == 7) New("RandomizadorSurvival", "SurvivalRandomizador").AddComponent<RandomizadorSurvival>();
		else {
			LevelInitializer spacing = New("LevelInitializer").AddComponent<LevelInitializer>();
			spacing.DistanciasLaterais = sideways;
			spacing.DistanciasAltura = height;
		}
	}
}
