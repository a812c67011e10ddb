using UnityEngine;

public class Scale : MonoBehaviour
{
	void Start ()
	{
		// Screen aspect relative to 320x480; a 640x960 screen gives 1.
		float A = (float)(480 * Screen.width) / (float)(320 * Screen.height);
		float newY = transform.localScale.y * A;
		float newX = transform.localPosition.x * A;
		// The x scale comes from the y scale times the ratio, which overwrites the original x.
		transform.localScale = new Vector3 (newY, transform.localScale.y, 0.1f);
		transform.localPosition = new Vector3 (newX, transform.localPosition.y, 0);
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
