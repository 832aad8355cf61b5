/*
 * Sets caming while a pointer is held on this element; release also hides CAMROTPAD and clears w.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MoveCamera : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool caming;
	Transform main;
	playercam pp;
	public bool w;

	void Awake(){
		main = GameObject.Find ("CAMROTPAD").transform;
	}

	public void OnPointerDown(PointerEventData eventData){
		caming = true;
	}
	public void OnPointerUp(PointerEventData data){
		caming = false;
		main.transform.localScale = new Vector3(0f,0f,0f);
		w = false;
	}
}
