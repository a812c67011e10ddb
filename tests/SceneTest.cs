/*
 * Base class for the scene tests. Its constructor resets process-wide state before each test:
 * scene registration, a prefs file in the temp folder that is then wiped, time scale and a 640 by
 * 960 screen. Open sets the level, loads a scene, runs one frame and clears the log. The other
 * helpers find active objects, place the ship through reflection and spawn pooled prefabs under
 * decoded names.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class SceneTest
{
	/// <summary>
	/// Pool and prefab names are passed encoded and decoded here through EncryptManager.
	/// </summary>
	protected static string D (string text) => EncryptManager.getInstance ().decode (text);

	protected SceneTest ()
	{
		Scenes.Register ();
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "shooter-test-prefs.txt");
		// Wiping the prefs makes every test start from the cache defaults, not from what an
		// earlier test saved.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Screen.width = 640;
		Screen.height = 960;
	}

	protected static void Open (string scene, int level = 1)
	{
		CacheGame.SetCurrentLevel (level);
		Application.LoadLevel (scene);
		// One 0.02 second step lets the scene start up, and clearing the log after it means Logged
		// only sees lines from the test's own actions.
		Engine.Step (0.02f);
		Debug.lines.Clear ();
	}

	protected static MainScene Main => MainScene.Instance;

	/// <summary>
	/// Inactive objects are skipped and only the first match is returned, or null if there is none.
	/// </summary>
	protected static GameObject Named (string name) => Engine.Objects.FirstOrDefault (g => g.activeInHierarchy && g.name == name);

	protected static EnemyController[] Enemies () =>
		Engine.Objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<EnemyController> ()).Where (e => e != null).ToArray ();

	protected static bool Logged (string text) => Debug.lines.Any (l => l.Contains (text));

	// What the engine would do once ReloadPlayer's Invoke finds PlayerStart: its name is hidden.
	protected static PlayerController PlaceShip ()
	{
		// The non-public PlayerStart is invoked with no arguments on the scene's ReloadPlayer, and
		// the step after it lets the new ship finish starting before it is looked up.
		typeof(ReloadPlayer).GetMethod ("PlayerStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (Main.reloadPlayer, null);
		Engine.Step (0.02f);
		return UnityEngine.Object.FindObjectOfType<PlayerController> ();
	}

	protected static Transform Spawn (string prefabName, Vector3 position) =>
		PathologicalGames.PoolManager.Pools [D ("EjgVPyQ=")].Spawn (D (prefabName), position, Quaternion.identity);
}
