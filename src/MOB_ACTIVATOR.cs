/*
 * Shows and enables a group of mobs only while the player's quest entry at index code1 equals
 * code2; for code1 3 and code2 2, the group is active while quest[3] is 2. Start checks once, and
 * FixedUpdate switches the group on or off whenever that comparison changes. The first Count
 * children each hold the MOB on their own first child.
 */
using UnityEngine;

public class MOB_ACTIVATOR : MonoBehaviour
{
	public int Count;
	public int code1;
	public int code2;
	MovementController ply;
	bool spawn;

	void Start(){
		ply = GameObject.Find ("Player1").GetComponent<MovementController> ();
		if (ply.quest [code1] == code2) {
			spawn = true;
			transform.localScale = new Vector3 (1, 1, 1);
			for (int i = 0; i < Count; i++) {
				transform.GetChild (i).GetChild (0).GetComponent<MOB> ().enabled = true;
			}
		}
	}
	void FixedUpdate(){
		if (spawn == false) {
			if (ply.quest [code1] == code2) {
				// Only a switch-on in FixedUpdate sets the player immune; the same match found in
				// Start does not.
				ply.Immun = true;
				spawn = true;
				transform.localScale = new Vector3 (1, 1, 1);
				for (int i = 0; i < Count; i++) {
					// A mob destroyed while the group was shown has no MOB to enable.
					if(transform.GetChild (i).GetChild (0).GetComponent<MOB> ()!= null){
						transform.GetChild (i).GetChild (0).GetComponent<MOB> ().enabled = true;
					}
				}
			}
		} else {
			if (ply.quest [code1] != code2) {
				spawn = false;
				transform.localScale = new Vector3 (0, 0, 0);
				for (int i = 0; i < Count; i++) {
					if(transform.GetChild (i).GetChild (0).GetComponent<MOB> ()!= null){
						transform.GetChild (i).GetChild (0).GetComponent<MOB> ().enabled = false;
					}
				}
			}
		}
	}
}
