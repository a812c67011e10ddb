using UnityEngine;
using TCore;

/// <summary>
/// One level in the level list: its number, and a lock above the highest unlocked level.
/// </summary>
public class LevelItemObj : MonoBehaviour
{
	public UILabel lNumLevel;
	public GameObject objLock;
	private int numLevel;
	private bool isLock;

	public void SetLevel (int level)
	{
		numLevel = level;
		isLock = level > CacheGame.GetMaxLevel ();
		lNumLevel.text = "" + level;
		lNumLevel.gameObject.SetActive (!isLock);
		objLock.SetActive (isLock);
	}

	void OnClick ()
	{
		if (!isLock) {
			SoundManager.PlayClickButton ();
			CacheGame.SetCurrentLevel (numLevel);
			Application.LoadLevel (EncryptManager.getInstance().decode("DzYTPQ=="));
		}
	}
}
