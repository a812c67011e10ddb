/*
 * Back button for the level-select screen that plays a click and loads a scene chosen by a decoded
 * name.
 */
using UnityEngine;
using TCore;

public class SelectLevelButton : MonoBehaviour
{
	public void ButtonBack ()
	{
		SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("CjgXNg=="));
	}
	void Start ()
	{
	}
}
