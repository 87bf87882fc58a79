// Does Unity's part for KUSO BOUNDS: builds scene 0 in code, plays it one typed line at a time
// (held keys, frames, and the events Unity's physics and camera would raise) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {
	/// <summary>
	/// Build replaces these on each load, so a restart shows up as a new instance; goal and bonus
	/// are kept so Raise can send trigger messages to them.
	/// </summary>
	public static Controller controller;
	public static Player player;
	static GameObject goal, bonus;

	public static void Main () {
		Load ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (Run (line));
		}
	}

	public static void Load () {
		// LoadScene clears the scene and then calls build, so build must be set first; Build
		// ignores the index.
		SceneManager.build = Build;
		SceneManager.LoadScene (0);
	}

	static void Build (int index) {
		controller = new GameObject ("controller").AddComponent<Controller> ();
		player = new GameObject ("paddle").AddComponent<Player> ();
		player.gameObject.tag = "Player";
		player.Obj = Objects ("title", "hard sky", "normal sky", "hard frame", "hard mark");
		var sound = new GameObject ("sound").AddComponent<SoundPlayer> ();
		sound.audioClip = new[] { "bound", "goal", "bonus", "miss", "fanfare" }.Select (n => new AudioClip { name = n }).ToList ();
		// Prefab takes the object out of the scene, so it gets no Start or Update and is not
		// counted; copies made from it join the scene.
		var burst = Prefab ("burst", typeof (ParticleSystem), typeof (ParticleCleanup));
		goal = new GameObject ("goal");
		goal.AddComponent<GoalTrigger> ().Prefab = burst;
		bonus = new GameObject ("bonus goal");
		bonus.AddComponent<gollB> ().Prefab = burst;

		controller.kusoPrefab = Prefab ("kuso", typeof (Kuso), typeof (Renderer), typeof (Collider));
		controller.LifeP = Prefab ("life", typeof (Life));
		controller.LifeITI = new GameObject ("life icons");
		// Positions matter: Screen and the tests pick these objects by index, and the null keeps
		// index 9 empty.
		controller.Obj = Objects ("score", "hi score", "combo", "field", "result", "new record", "flash", "stamp", "result board", null, "walls", "hard-mode label");
		// Score, hi score, combo and a separate result score object each get a Text, and Screen
		// prints them in that order.
		controller.MenuTxt = controller.Obj.Take (3).Append (new GameObject ("result score")).Select (o => o.AddComponent<Text> ()).ToArray ();
		// These start hidden: result, new record, flash, stamp and hard-mode label, then hard sky,
		// hard frame and hard mark.
		foreach (int i in new[] { 4, 5, 6, 7, 11 }) controller.Obj [i].SetActive (false);
		foreach (int i in new[] { 1, 3, 4 }) player.Obj [i].SetActive (false);
	}

	static GameObject[] Objects (params string[] names) => names.Select (n => n == null ? null : new GameObject (n)).ToArray ();

	static GameObject Prefab (string name, params Type[] components) {
		var prefab = new GameObject (name, components);
		Engine.scene.Remove (prefab);
		return prefab;
	}

	// One line: keys held through its frames, a frame count, and events raised on the oldest falling kuso first.
	public static string Run (string line) {
		Input.held.Clear ();
		int frames = 1;
		// A number sets the frame count, the last one winning; an event is raised at once, before
		// any frame runs; any other word is a key held through all frames, as in "left 90".
		foreach (var word in line.Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (int.TryParse (word, out int n)) frames = n;
			else if (new[] { "bounce", "goal", "bonus", "miss" }.Contains (word)) Raise (word);
			else Input.held.Add (word);
		}
		// Each frame is 1/60 s, so 60 frames make one second.
		for (int i = 0; i < frames; i++) Engine.Frame (1 / 60f);
		return Screen ();
	}

	/// <summary>
	/// The scene list keeps creation order, so the first kuso found is the oldest.
	/// </summary>
	public static GameObject Falling () => Engine.scene.FirstOrDefault (g => g.GetComponent<Kuso> () != null);

	static void Raise (string word) {
		var kuso = Falling ();
		if (kuso == null) Console.WriteLine ("no kuso is falling");
		else if (word == "bounce") kuso.SendMessage ("OnCollisionEnter", new Collision ());
		else if (word == "miss") kuso.GetComponent<Renderer> ().isVisible = false;
		else (word == "goal" ? goal : bonus).SendMessage ("OnTriggerEnter", kuso.GetComponent<Collider> ());
	}

	static string Screen () {
		// Only active objects are listed: the paddle's first, then field, walls, result, new
		// record, flash, stamp and hard-mode label.
		var shown = player.Obj.Concat (new[] { 3, 10, 4, 5, 6, 7, 11 }.Select (i => controller.Obj [i])).Where (o => o.activeSelf).Select (o => o.name);
		var paddle = player.transform;
		return string.Join (" ", controller.MenuTxt.Select (t => t.text)) + " | lives " + Count<Life> () + " | kuso " + Count<Kuso> ()
			+ $" | paddle x {paddle.position.x:0.#} tilt {paddle.eulerAngles.z:0.#} | " + string.Join (", ", shown);
	}

	static int Count<T> () where T : Component => Engine.scene.Count (g => g.GetComponent<T> () != null);
}
