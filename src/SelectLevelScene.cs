/*
 * Sets up the level-select scene. On Start it swaps the background music to the home track, sets
 * the time scale to 1 and resets the player's loadout. On each frame while Escape is held, it
 * plays a click and loads a scene by decoded name.
 */
using UnityEngine;
using TCore;

public class SelectLevelScene : MonoBehaviour
{
	public UIPanel panelBG;
	
	private static SelectLevelScene _instance;
	public static SelectLevelScene Instance {
		get {
			// The instance is looked up on first use and cached; the property returns null if no
			// such component exists in the scene.
			if (_instance == null) {
				_instance = FindObjectOfType<SelectLevelScene> ();
			}
			return _instance;
		}
	}

	void Start ()
	{	
		SoundManager.StopMainBG ();
		SoundManager.StopMain2BG ();
		SoundManager.StopMainChickenBG ();
		SoundManager.PlayHomeBG ();
		Time.timeScale = 1.0f;

		CacheGame.SetNumberLifePlayer (3);
		CacheGame.SetNumberBulletShoot (1);
		CacheGame.SetTypeBullet (1);
		CacheGame.SetNumberBulletCombo (0);
		CacheGame.SetShield (2);
	}

	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			SoundManager.PlayClickButton ();
			Application.LoadLevel (EncryptManager.getInstance().decode("CjgXNg=="));
		}
	}
	
}
