/*
 * Caches the UISprite on this object, then starts coroutines whose names come from EncryptManager
 * at run time. ChangeBeak loops forever, stepping spriteName through a fixed cycle of decoded
 * names every 17 seconds.
 */
using UnityEngine;
using System.Collections;

public class ChangeSpriteBreak : MonoBehaviour {
	public float timeDelay;
	public UISprite spriteCache;
	// Use this for initialization
	void Awake()
	{
		// Awake runs before Start, so spriteCache is set before any coroutine reads it.
		spriteCache = this.gameObject.GetComponent<UISprite>();
	}
	void Start () {
		StartCoroutine(EncryptManager.getInstance().decode("AT8bPTApFj4XNhMpLjYD"));
	}

	IEnumerator ChangeTimeDelay()
	{
		yield return new WaitForSeconds(timeDelay);
		// After waiting timeDelay seconds, starts another coroutine, also named by a decoded
		// string.
		StartCoroutine(EncryptManager.getInstance().decode("AT8bPTApADIbOA=="));
	}

	IEnumerator ChangeBeak()
	{
		while(true)
		{
			yield return new WaitForSeconds(17);
			// A name that matches none of these four decoded names leaves the sprite unchanged,
			// and the loop just waits again.
			if(spriteCache.spriteName == EncryptManager.getInstance().decode("IDIbOAh9"))
			{
				spriteCache.spriteName = EncryptManager.getInstance().decode("IDIbOAh+");
			}
			else if(spriteCache.spriteName == EncryptManager.getInstance().decode("IDIbOAh+"))
			{
				spriteCache.spriteName = EncryptManager.getInstance().decode("IDIbOAh/");
			}
			else if(spriteCache.spriteName == EncryptManager.getInstance().decode("IDIbOAh/"))
			{
				spriteCache.spriteName = EncryptManager.getInstance().decode("IDIbOAh4");
			}
			else if(spriteCache.spriteName == EncryptManager.getInstance().decode("IDIbOAh4"))
			{
				spriteCache.spriteName = EncryptManager.getInstance().decode("IDIbOAh+");
			}
		}
	}	
}
