/*
 * Spins its object around z at a speed chosen once in Awake from typeItem.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour
{
	public TypeItemRotate typeItem;
	float speedRotare;
	Transform trans_Cache;

	// Use this for initialization
	void Awake ()
	{
		// live turns at 186 degrees per second one way and shieldLeft the other way. Any other
		// type keeps speed 0 and does not turn.
		if (typeItem == TypeItemRotate.live) {
			speedRotare = 186;
		} else if (typeItem == TypeItemRotate.shieldLeft) {
			speedRotare = -186;
		} else if (typeItem == TypeItemRotate.bullet) {
			speedRotare = 88888;
		}
		
		trans_Cache = transform;
		
	}

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		trans_Cache.Rotate (0, 0, -speedRotare * Time.deltaTime);
	}
}
