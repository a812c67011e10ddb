/*
 * Resizes and shifts its object once at start to fit the screen's width-to-height ratio.
 */
using UnityEngine;

public class Scale : MonoBehaviour
{
	void Start ()
	{
		// The ratio is 480·width over 320·height, so a 960x640 screen gives 2.25. The new x scale
		// is the y scale times this ratio, and the x position is multiplied by it too.
		float ratio = (float)(480 * Screen.width) / (320 * Screen.height);
		float scaleX = transform.localScale.y * ratio;
		float posX = transform.localPosition.x * ratio;
		transform.localScale = new Vector3 (scaleX, transform.localScale.y, 0.1f);
		transform.localPosition = new Vector3 (posX, transform.localPosition.y, 0);
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
