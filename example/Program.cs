// The host: starts in the level list and reads commands from standard input, one a line:
//   wait SECONDS | click NAME | key escape | drag X Y (screen pixels)
// After each it prints what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Application.LoadLevel (Scenes.LevelList);
		Engine.Step (0.02f);
		Show ("start");
		for (string line; (line = Console.ReadLine ()) != null;) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words [0]) {
			case "wait":
				Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
				break;
			case "click":
				Click (words.Length > 1 ? words [1] : "");
				break;
			case "key":
				Input.keysHeld.Add (KeyCode.Escape);
				Engine.Step (0.02f);
				Input.keysHeld.Clear ();
				Engine.Step (0.02f);
				break;
			case "drag":
				Drag (float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture));
				break;
			default:
				Console.WriteLine ("commands: wait SECONDS | click NAME | key escape | drag X Y");
				continue;
			}
			Show (line);
		}
	}

	static GameObject[] Active () => Engine.Objects.Where (g => g.activeInHierarchy).ToArray ();

	// NGUI sends OnClick to the object under the finger, if its collider is enabled.
	static void Click (string name)
	{
		GameObject go = Active ().FirstOrDefault (g => g.name == name && g.GetComponent<BoxCollider> () != null);
		if (go == null || !go.GetComponent<BoxCollider> ().enabled) {
			Console.WriteLine ($"nothing clickable named '{name}'");
			return;
		}
		go.SendMessage ("OnClick");
		Engine.Step (0.02f);
		Engine.Step (0.02f);
	}

	static void Drag (float x, float y)
	{
		PlayerController ship = UnityEngine.Object.FindObjectOfType<PlayerController> ();
		if (ship == null) {
			Console.WriteLine ("no ship to drag");
			return;
		}
		Camera camera = UnityEngine.Object.FindObjectOfType<Camera> ();
		Engine.Mouse ("OnMouseDown", camera.WorldToScreenPoint (ship.transform.position));
		Engine.Step (0.02f);
		Engine.Mouse ("OnMouseDrag", new Vector3 (x, y, 0));
		Engine.Step (0.02f);
		Engine.Mouse ("OnMouseUp", new Vector3 (x, y, 0));
	}

	static void Show (string command)
	{
		GameObject[] active = Active ();
		Console.WriteLine ($"> {command}");
		Console.WriteLine ($"scene: {Application.loadedLevelName}, time scale {Time.timeScale}");
		Console.WriteLine ("labels: " + string.Join (" | ", active.Where (g => g.GetComponent<UILabel> () != null)
			.Select (g => (g.transform.parent != null ? g.transform.parent.name + "/" : "") + g.name + "=" + g.GetComponent<UILabel> ().text)));
		Console.WriteLine ("popups: " + string.Join (", ", active.Where (g => g.name.StartsWith ("Popup")).Select (g => g.name)));
		GameObject[] enemies = active.Where (g => g.GetComponent<EnemyController> () != null).ToArray ();
		Console.WriteLine ($"enemies: {enemies.Length} " + string.Join (" ", enemies.Select (g => g.transform.position)));
		Console.WriteLine ($"enemy bullets: {active.Count (g => g.GetComponent<BulletEnemy> () != null)}");
		PlayerController ship = UnityEngine.Object.FindObjectOfType<PlayerController> ();
		Console.WriteLine (ship != null ? $"ship: {ship.transform.position}" : "ship: none");
		foreach (string line in Debug.lines) Console.WriteLine ("log: " + line);
		Debug.lines.Clear ();
	}
}
