/*
 * Builds the level-select list and positions its scroll bar. On Start, a cached flag decides
 * whether the bar follows the highest unlocked level or the current level, then SetNumLevel fills
 * each child slot of listLevel with a numbered item. Both scroll methods use the same band table,
 * so changing one without the other makes the list open at a different spot depending on how the
 * scene was entered.
 */
using UnityEngine;

public class GetListLevel : MonoBehaviour
{
	public GameObject listLevel;
	public GameObject levelItem;
	public GameObject levelBossItem;

	public UIScrollBar scrollBar;

	void Start ()
	{
		// The scroll position is set before the items are spawned; the two steps do not depend on
		// each other.
		if (CacheGame.GetToSelectScene () == 1) {
			ScrollBarFromHome ();
		} else {
			ScrollBarFromMain ();
		}
		
		SetNumLevel ();
	}
	
	public void SetNumLevel ()
	{
		// Counting starts at 1, so the first child becomes level 1 and the twentieth becomes level
		// 20.
		int indexLevel = 0;
		
		foreach (Transform child in listLevel.transform) {
			
			indexLevel += 1;
			// Hides the slot's own sprite so that only the spawned item shows.
			child.gameObject.GetComponent<UISprite> ().enabled = false;
			
			// Every twentieth slot (20, 40, 60, ...) gets the boss prefab and every other slot
			// gets the normal one.
			if (indexLevel % 20 == 0) {
				GameObject idItem = NGUITools.AddChild (child.gameObject, levelBossItem);
				// The name is a decoded prefix plus the number, so slot 7 ends in "7".
				idItem.name = EncryptManager.getInstance().decode("DjIMNjsFLCRa") + indexLevel;
				idItem.GetComponent<LevelItemObj> ().SetLevel (indexLevel);
				
			} else {
				
				GameObject idItem = NGUITools.AddChild (child.gameObject, levelItem);
				idItem.name = EncryptManager.getInstance().decode("DjIMNjsFLCRa") + indexLevel;
				idItem.GetComponent<LevelItemObj> ().SetLevel (indexLevel);
			}
		}
		
	}
	
	public void ScrollBarFromHome ()
	{
		// Each band maps a level to a fixed bar value, from 1.0 at the top for levels up to 10
		// down to 0.0 above 99. For example, max level 30 falls in the 27–34 band and gives 0.76.
		// The bands are uneven, so each threshold pairs with its own value.
		if (CacheGame.GetMaxLevel () <= 10) {
			scrollBar.value = 1.0f;
		} else if (CacheGame.GetMaxLevel () <= 20) {
			scrollBar.value = 0.91f;
		} else if (CacheGame.GetMaxLevel () <= 26) {
			scrollBar.value = 0.83f;
		} else if (CacheGame.GetMaxLevel () <= 34) {
			scrollBar.value = 0.76f;
		} else if (CacheGame.GetMaxLevel () <= 41) {
			scrollBar.value = 0.676f;
		} else if (CacheGame.GetMaxLevel () <= 48) {
			scrollBar.value = 0.6f;
		} else if (CacheGame.GetMaxLevel () <= 55) {
			scrollBar.value = 0.535f;
		} else if (CacheGame.GetMaxLevel () <= 62) {
			scrollBar.value = 0.454f;
		} else if (CacheGame.GetMaxLevel () <= 68) {
			scrollBar.value = 0.386f;
		} else if (CacheGame.GetMaxLevel () <= 77) {
			scrollBar.value = 0.315f;
		} else if (CacheGame.GetMaxLevel () <= 85) {
			scrollBar.value = 0.232f;
		} else if (CacheGame.GetMaxLevel () <= 91) {
			scrollBar.value = 0.154f;
		} else if (CacheGame.GetMaxLevel () <= 99) {
			scrollBar.value = 0.086f;
		} else {
			scrollBar.value = 0.0f;
		}
	}
	
	public void ScrollBarFromMain ()
	{
		// Uses the same table as ScrollBarFromHome, but keyed on the current level instead of the
		// maximum.
		if (CacheGame.GetCurrentLevel () <= 10) {
			scrollBar.value = 1.0f;
		} else if (CacheGame.GetCurrentLevel () <= 20) {
			scrollBar.value = 0.91f;
		} else if (CacheGame.GetCurrentLevel () <= 26) {
			scrollBar.value = 0.83f;
		} else if (CacheGame.GetCurrentLevel () <= 34) {
			scrollBar.value = 0.76f;
		} else if (CacheGame.GetCurrentLevel () <= 41) {
			scrollBar.value = 0.676f;
		} else if (CacheGame.GetCurrentLevel () <= 48) {
			scrollBar.value = 0.6f;
		} else if (CacheGame.GetCurrentLevel () <= 55) {
			scrollBar.value = 0.535f;
		} else if (CacheGame.GetCurrentLevel () <= 62) {
			scrollBar.value = 0.454f;
		} else if (CacheGame.GetCurrentLevel () <= 68) {
			scrollBar.value = 0.386f;
		} else if (CacheGame.GetCurrentLevel () <= 77) {
			scrollBar.value = 0.315f;
		} else if (CacheGame.GetCurrentLevel () <= 85) {
			scrollBar.value = 0.232f;
		} else if (CacheGame.GetCurrentLevel () <= 91) {
			scrollBar.value = 0.154f;
		} else if (CacheGame.GetCurrentLevel () <= 99) {
			scrollBar.value = 0.086f;
		} else {
			scrollBar.value = 0.0f;
		}
	}
}
