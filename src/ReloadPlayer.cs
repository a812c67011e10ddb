/*
 * Spawns the player ship as a child of this object and lets the pointer drag it. Start picks the
 * prefab by level band, caches the camera and horizontal limits, and schedules a call by decoded
 * name after 0.6 s. playerDied gates all input: it starts true and is cleared only when
 * PlayerStart or PlayerReload spawns a ship. Dragging keeps the grab offset found on mouse down
 * and clamps the ship to the play area.
 */
using UnityEngine;
using System.Collections;

public class ReloadPlayer : MonoBehaviour
{
	GameObject playerUse;
	bool isClick = false;
	GameObject playerInsComplete;
	Transform playerInsComplete_Transform;	
	public float playerSpeed = 8.0f;
	float posMaxMoveLeft;
	float posMaxMoveRight;
	public bool playerDied = true;
	
	public tk2dCamera tk2dCameraMain;
	Camera cmr;
	Vector3 screenPoint;
	Vector3 offset;

	void Start ()
	{
		// Each block of 20 levels uses its own prefab: level 45 picks player3Prefab, and any level
		// above 100 picks player6Prefab.
		if (CacheGame.GetCurrentLevel () <= 20) {
			playerUse = MainScene.Instance.player1Prefab;
		} else if (CacheGame.GetCurrentLevel () <= 40) {
			playerUse = MainScene.Instance.player2Prefab;
		} else if (CacheGame.GetCurrentLevel () <= 60) {
			playerUse = MainScene.Instance.player3Prefab;
		} else if (CacheGame.GetCurrentLevel () <= 80) {
			playerUse = MainScene.Instance.player4Prefab;
		} else if (CacheGame.GetCurrentLevel () <= 100) {
			playerUse = MainScene.Instance.player5Prefab;
		} else {
			playerUse = MainScene.Instance.player6Prefab;
		}

		cmr = tk2dCameraMain.GetComponent<Camera> ();
		// Keeps the ship 0.26 units inside the cached left and right edges.
		posMaxMoveLeft = MainScene.Instance.posLeftX_Cache + 0.26f;
		posMaxMoveRight = MainScene.Instance.posRightX_Cache - 0.26f;
		
		Invoke (EncryptManager.getInstance().decode("EjsbKjI+ESMbISM="), 0.6f);
	}

	void PlayerStart ()
	{
		GameObject go = Instantiate (playerUse, Vector3.zero, Quaternion.identity)as GameObject;
		go.transform.parent = gameObject.transform;
		// A local z of 21 matches the depth used for screen-to-world conversion while dragging.
		go.transform.localPosition = new Vector3 (0, -4.56f, 21);
		playerInsComplete = go;
		playerInsComplete_Transform = go.transform;

		playerDied = false;
	}

	//bat coroutine
	public void StartRealoadPlayer ()
	{
		this.StartCoroutine (EncryptManager.getInstance().decode("EjsbKjI+EDIWPDYo"));
	}
	//tao mang
	IEnumerator PlayerReload ()
	{
		yield return new WaitForSeconds (1.0f);
		GameObject go = Instantiate (playerUse, Vector3.zero, Quaternion.identity)as GameObject;
		go.transform.parent = gameObject.transform;
		go.transform.localPosition = new Vector3 (0, -4.6f, 21);
		
		// Turns this object's collider back on, which the mouse handlers need in order to receive
		// input.
		gameObject.GetComponent<BoxCollider> ().enabled = true;
		playerInsComplete = go;
		playerInsComplete_Transform = go.transform;
		playerDied = false;
	}

	void OnMouseDown ()
	{
		if (!playerDied) {
			screenPoint = cmr.WorldToScreenPoint (gameObject.transform.position);
			// Stores the gap between the ship and the touch point, so the ship keeps its place
			// under the finger instead of jumping to it.
			offset = playerInsComplete_Transform.position - cmr.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 21));
		}
	}

	void OnMouseUp ()
	{
		if (!playerDied) {
			
		}	
	}
	
	void OnMouseDrag ()
	{
		// Input is ignored while the game is paused as well as while no ship is alive.
		if (!playerDied && !MainScene.Instance.isGamePause) {
			
			Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 21);

			Vector3 currentPosition = cmr.ScreenToWorldPoint (currentScreenPoint) + offset;
			playerInsComplete_Transform.position = currentPosition;

			// Height is clamped to the range -4.68 to 2 and width to posMaxMoveLeft through
			// posMaxMoveRight; z is forced to 21 on each write.
			if (playerInsComplete_Transform.position.y > 2 ) {
				playerInsComplete_Transform.position = new Vector3 (playerInsComplete_Transform.position.x, 2, 21);
			} else if (playerInsComplete_Transform.position.y < -4.68f) {
				playerInsComplete_Transform.position = new Vector3 (playerInsComplete_Transform.position.x, -4.68f, 21);
			}

			if (playerInsComplete_Transform.position.x  > posMaxMoveRight) {
				playerInsComplete_Transform.position = new Vector3 (posMaxMoveRight, playerInsComplete_Transform.position.y, 21);
			} else if (playerInsComplete_Transform.position.x < posMaxMoveLeft) {
				playerInsComplete_Transform.position = new Vector3 (posMaxMoveLeft, playerInsComplete_Transform.position.y, 21);
			}
		}
	}
	
}
