using System.Collections;
using UnityEngine;
using TCore;

/// <summary>
/// Start of the play scene: caches the screen edges, keeps the score, the time and the bullet
/// counts, and shows the HUD and the popups.
/// </summary>
public class MainScene : MonoBehaviour
{
	public float posLeftX_Cache;
	public float posRightX_Cache;
	public float posTopY_Cache;
	public float posBottomY_Cache;
	public int numScore;
	public int timePlay;
	public int numBulletPlayerUse;
	public int numEnemyBulletShow;
	public bool isFinishLevel;
	public bool isGamePause;
	public UILabel lnumLifePlayer;
	public UILabel lnumCombo;
	public UILabel lnumScore;
	public ReloadPlayer reloadPlayer;
	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;
	public GameObject textComboBullet;
	public GameObject player1Prefab;
	public GameObject player2Prefab;
	public GameObject player3Prefab;
	public GameObject player4Prefab;
	public GameObject player5Prefab;
	public GameObject player6Prefab;
	public LevelManager getLevelManager;
	public LevelBoss getLevelBoss;

	private static MainScene _instance;
	public static MainScene Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<MainScene> ();
			}
			return _instance;
		}
	}

	void Awake ()
	{
		// The edges are read by ReloadPlayer's Start, so they are cached before any Start runs.
		Camera cmr = reloadPlayer.tk2dCameraMain.GetComponent<Camera> ();
		Vector3 bottomLeft = cmr.ScreenToWorldPoint (Vector3.zero);
		Vector3 topRight = cmr.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		posLeftX_Cache = bottomLeft.x;
		posBottomY_Cache = bottomLeft.y;
		posRightX_Cache = topRight.x;
		posTopY_Cache = topRight.y;
	}

	void Start ()
	{
		SoundManager.PlayMainBG ();
		// Anything but 1 makes the level list open at the level just played.
		CacheGame.SetToSelectScene (2);
		lnumLifePlayer.text = "" + CacheGame.GetNumberLifePlayer ();
		lnumCombo.text = "" + CacheGame.GetNumberBulletCombo ();
		lnumScore.text = "" + numScore;
		StartCoroutine (CountTimePlay ());
	}

	IEnumerator CountTimePlay ()
	{
		while (!isFinishLevel) {
			yield return new WaitForSeconds (1f);
			if (!isFinishLevel) {
				timePlay++;
			}
		}
	}

	public void StartAddScore (int score)
	{
		numScore += score;
		lnumScore.text = "" + numScore;
	}

	public void StartShowPopupWin ()
	{
		popupWin.SetActive (true);
	}

	public void StartShowPopupLose ()
	{
		popupLose.SetActive (true);
		popupLose.GetComponent<PopupGameLose> ().SetupShowLose ();
	}

	public void ChangeTextComboBullet ()
	{
		textComboBullet.SetActive (true);
		StartCoroutine (HideTextComboBullet ());
	}

	IEnumerator HideTextComboBullet ()
	{
		yield return new WaitForSeconds (2f);
		textComboBullet.SetActive (false);
	}

	public void ButtonPause ()
	{
		SoundManager.PlayClickButton ();
		Time.timeScale = 0.0f;
		isGamePause = true;
		popupPause.SetActive (true);
	}
}
