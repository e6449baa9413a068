// The host: does Unity's part. It builds the scenes Loading, Menu and Main with the project's
// components, loads the one that Application.LoadLevel names, runs 60 frames a second and feeds
// the pointer, keys and buttons from standard input, printing what the screen shows after each line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Yamatan;

/// <summary>
/// Runs the game's scenes as a command-driven loop over the stub engine's static state. launch
/// clears the quit flag, builds the Loading scene and steps one frame. After that, frame carries
/// out any scene change a script has put in Application.next, so the host never picks the next
/// scene itself. run turns one command into Input fields or a reflective call, steps frames and
/// returns screen's summary line. load first wipes the scene, coroutines and contacts, so each
/// scene holds only what it builds, and prefab pulls templates out of the live scene so only their
/// copies run.
/// </summary>
public static class host {
	public static void Main() {
		launch();
		Console.WriteLine(screen());
		string line;
		// The quit flag is checked before each read, so once Quit is called the remaining input
		// lines are never read or run.
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(run(line));
	}

	public static void launch() {
		Application.quit = false;
		load("Loading");
		frame();
	}

	public static string run(string line) {
		// An empty line gives a null first word, and an unknown word matches no case; both just
		// return the screen.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault()) {
			case "down": case "drag": case "up":
				Input.mousePosition = new Vector3(number(w[1]), number(w[2]), 0);
				// Fire stays held for down and drag; the one-frame down and up flags are cleared
				// again at the end of PlayerLoop.Frame.
				Input.fire = w[0] != "up";
				Input.down = w[0] == "down";
				Input.up = w[0] == "up";
				frame();
				break;
			case "wait":
				// Seconds become whole frames at 60 a second: wait 0.6 runs 36 frames, and wait
				// 0.01 rounds up to 1.
				for (int i = 0; i < Math.Round(number(w[1]) * 60); i++) frame();
				break;
			case "key":
				Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
				frame();
				break;
			case "button":
				MonoBehaviour b = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().First(c => c is loadgame || c is gameController);
				// The method is looked up on the first loadgame or gameController in scene order,
				// and the remaining words go in as string arguments, so button load Menu calls
				// load("Menu"). First throws when neither component exists, and an unknown name
				// leaves GetMethod null, so the call throws.
				b.GetType().GetMethod(w[1]).Invoke(b, w.Skip(2).ToArray());
				frame();
				break;
		}
		return screen();
	}

	public static void frame() {
		PlayerLoop.Frame();
		// A scene that LoadLevel names is loaded at the frame's end and shown after its first frame.
		if (Application.next != null) {
			load(Application.next);
			// The new scene's first frame runs at once; if that frame names yet another scene,
			// this recurses, which is how one launch ends in Menu.
			frame();
		}
	}

	public static void load(string scene) {
		PlayerLoop.Clear();
		Application.next = null;
		Application.loadedLevelName = scene;
		if (scene == "Loading") {
			GameObject start = make("start", "Untagged", 0, 0);
			start.AddComponent<init>();
			start.AddComponent<loadmenuscene>();
			return;
		}
		make("camera", "MainCamera", 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		if (scene == "Menu") {
			make("menu", "Untagged", 0, 0).AddComponent<loadgame>().onoffsound = new[] { new Sprite { name = "sound on" }, new Sprite { name = "sound off" } };
			make("sound", "buttonSound", 6, 3).AddComponent<Image>();
			return;
		}
		Sprite[] bg = { new Sprite { name = "bg0" }, new Sprite { name = "bg1" }, new Sprite { name = "bg2" } };
		GameObject dot = prefab(make("dot", "sled", 0, 0));
		dot.AddComponent<SpriteRenderer>();
		GameObject stuck = prefab(make("stuck arrow", "Untagged", 0, 0));
		stuck.AddComponent<SpriteRenderer>();
		stuck.AddComponent<strelaincell>().k = 2;
		GameObject cell = make("target", "cell", 0, 0);
		cell.AddComponent<Rigidbody2D>();
		// The target and the bullseye are both triggers with a hit: the 1.6 box scores 10 and the
		// inner 0.8 box 50. The bullseye is made later, so Physics meets it first.
		collider(cell, 1.6f, 1.6f).isTrigger = true;
		movecell m = cell.AddComponent<movecell>();
		m.distance = 4;
		m.minx = 0;
		m.maxx = 8;
		m.speed = 2;
		m.wt = 1;
		hit h = cell.AddComponent<hit>();
		h.points = 10;
		h.obj = stuck;
		GameObject eye = make("bullseye", "Untagged", 0, 0);
		eye.transform.parent = cell.transform;
		collider(eye, 0.8f, 0.8f).isTrigger = true;
		h = eye.AddComponent<hit>();
		h.points = 50;
		h.obj = stuck;
		// The target is taken out only after the bullseye is attached, so prefab's recursion
		// removes both and the controller holds the whole target as a template.
		prefab(cell);

		gameController gc = make("controller", "GameController", 0, 0).AddComponent<gameController>();
		gc.cellobj = cell;
		gc.addbonusscore = 2000;
		gc.bg = bg;
		gc.streli = 10;
		GameObject ach = make("achievements", "achivment", 0, 0);
		ach.AddComponent<GoogleAchievements>();
		ach.AddComponent<GoogleLeaderboards>();
		make("background", "bg", 0, 0).AddComponent<SpriteRenderer>().sprite = bg[0];
		make("body", "body", -8, -2);
		lookatmause bow = make("bow", "luk", -8, -2).AddComponent<lookatmause>();
		bow.min_angle = -160;
		bow.max_angle = -20;
		bow.gameObject.AddComponent<LineRenderer>();
		GameObject head = make("head", "Untagged", -8, -1);
		head.AddComponent<headrotate>().k = 3;
		GameObject face = make("face", "Untagged", -8, -1);
		face.AddComponent<SpriteRenderer>().enabled = false;
		face.transform.parent = head.transform;

		GameObject arrow = make("arrow", "strela", -8, -2);
		arrow.AddComponent<SpriteRenderer>();
		arrow.AddComponent<Rigidbody2D>().isKinematic = true;
		arrow.AddComponent<DistanceJoint2D>();
		arrow.AddComponent<AudioSource>();
		collider(arrow, 0.3f, 0.3f);
		fly f = arrow.AddComponent<fly>();
		f.speedshot = 15;
		f.min_distance = 0.5f;
		f.max_distance = 2;
		f.addAngle = 45;
		rotate r = arrow.AddComponent<rotate>();
		r.enabled = false;
		r.k = 20;
		r.obj = dot;
		arrow.AddComponent<miss>();

		text("text", "0", -6, 6);
		text("textstreli", "", -2, 6);
		text("textlevel", "1", 2, 6);
		scoremove popup = text("textscore", "", 0, 0).gameObject.AddComponent<scoremove>();
		popup.enabled = false;
		popup.speed = 0.02f;
		popup.speedcolor = 0.02f;
		text("textLR", "LR", 8, 6);
		text("textRL", "RL", 10, 6).color = new Color(0.5f, 0.5f, 0.5f, 1);
		// Game over waits at y 20, off the play area; screen shows GAME OVER only once it has been
		// moved to y 0.
		make("game over", "GameOver", 0, 20);
		text("scoreval", "", 0, 20);
		text("bestscoreval", "", 0, 19);
		// The play area's border: four solid walls.
		collider(make("wall", "Untagged", 0, 7.5f), 26, 1);
		collider(make("wall", "Untagged", 0, -7.5f), 26, 1);
		// Top and bottom sit at ±7.5 and span 26, the sides at ±12.5 and span 16, so the corners
		// close. None is a trigger, so contact arrives as OnCollisionEnter2D, which miss handles.
		collider(make("wall", "Untagged", -12.5f, 0), 1, 16);
		collider(make("wall", "Untagged", 12.5f, 0), 1, 16);
	}

	static GameObject make(string name, string tag, float x, float y) {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static Text text(string tag, string value, float x, float y) {
		Text t = make(tag, tag, x, y).AddComponent<Text>();
		t.text = value;
		return t;
	}

	static Collider2D collider(GameObject g, float width, float height) {
		Collider2D c = g.AddComponent<Collider2D>();
		c.size = new Vector2(width, height);
		return c;
	}

	// Takes an object and its children out of the live scene.
	static GameObject prefab(GameObject g) {
		GameObject.scene.Remove(g);
		for (int i = 0; i < g.transform.childCount; i++) prefab(g.transform.GetChild(i).gameObject);
		return g;
	}

	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Prints up to two decimals with trailing zeros dropped: 89.996 prints as 90, and 0.5 as 0.5.
	/// </summary>
	static string f(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

	// One line of what the screen shows.
	public static string screen() {
		string s = Application.loadedLevelName;
		foreach (Text t in GameObject.scene.Select(g => g.GetComponent<Text>()))
			if (t != null && t.text != "") s += " " + t.tag + "=" + t.text;
		GameObject bow = GameObject.FindGameObjectWithTag("luk");
		if (bow != null) s += " | bow " + f(bow.transform.rotation.eulerAngles.z) + "°";
		GameObject arrow = GameObject.FindGameObjectWithTag("strela");
		if (arrow != null)
			s += " | arrow " + f(arrow.transform.position.x) + "," + f(arrow.transform.position.y) + (arrow.GetComponent<fly>().enabled ? " armed" : arrow.GetComponent<rotate>().enabled ? " flying" : " stopped");
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("cell"))
			s += " | target " + f(g.transform.position.x) + "," + f(g.transform.position.y);
		GameObject sound = GameObject.FindGameObjectWithTag("buttonSound");
		if (sound != null) s += " | " + sound.GetComponent<Image>().sprite?.name;
		if (Application.loadedLevelName == "Main") s += " | volume " + f(AudioListener.volume);
		// A missing GameOver object gives null, which never equals 0, so nothing is added.
		if (GameObject.FindGameObjectWithTag("GameOver")?.transform.position.y == 0) s += " | GAME OVER";
		if (Camera.main?.transform.rotation.eulerAngles.y == 180) s += " | mirrored";
		return s;
	}
}
