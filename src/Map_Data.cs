/*
 * Opens the map list from this button and, in scene "sc" only, the map itself; a click on the map
 * closes the list. Each fixed step hides the map once the list is closed and, while the map is at
 * full scale, moves the marker to the player's x and z halved. A player at (40, 0, 10) puts the
 * marker at (20, 5, 0).
 */
using UnityEngine;
using UnityEngine.UI;


public class Map_Data : MonoBehaviour
{
	Button openmap;
	Button clos;
	CharacterController ctrl;
	Transform eisya;
	Transform point;
	Transform list;
	float y;
	float x;
	bool shown;

	void Start(){
		openmap = GetComponent<Button> ();
		openmap.onClick.AddListener (viewmap);
		clos = GameObject.Find ("MAP_EISYA").GetComponent<Button> ();
		clos.onClick.AddListener (closmap);
		ctrl = GameObject.Find ("Player1").GetComponent<CharacterController> ();
		eisya = GameObject.Find ("MAP_EISYA").transform;
		point = GameObject.Find ("MAP_PLAYER").transform;
		list = GameObject.Find ("MAP_LIST").transform;
	}

	void FixedUpdate(){
		// When the list closes, the map is hidden once, on the next fixed step, using shown as the
		// flag.
		if (list.localScale == new Vector3 (0, 0, 0)) {
			if (shown) {
				eisya.localScale = new Vector3 (0, 0, 0);
				shown = false;
			}
		}
		// The world z becomes the map's y before the halving.
		if (eisya.localScale == new Vector3 (1, 1, 1)) {
			y = ctrl.transform.position.z;
			x = ctrl.transform.position.x;
			point.position = new Vector3 (x, y, 0);
			point.position /= 2;
			shown = true;
		}
	}

	void viewmap(){
		list.localScale = new Vector3(1,1,1);
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "sc") {
			eisya.localScale = new Vector3 (1, 1, 1);
		}
	}
	void closmap(){
		list.localScale = new Vector3(0,0,0);
	}
}
