/*
 * Runs the main menu: a three-second splash followed by menu music, buttons for new game, load and
 * credits, and a tap that reveals the menu. Both game buttons open CharScene. A load then
 * completes in Update, which calls Locked_Elements.Load and destroys MEN0, while a new game keeps
 * setting charselection to true on the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.IO;

public class MENUSTART : MonoBehaviour, IPointerUpHandler {
	bool splashed;
	/// <summary>
	/// Set only by startnew and by the CharScene branch of Update, which it limits to a single run;
	/// startload leaves it false so that branch performs the load.
	/// </summary>
	bool load;
	bool newgame;

	AudioClip mus;
	AudioSource sou;
	Transform credscreen;

	void Awake(){
		Button newbutt = GameObject.Find ("NEW_GAME").GetComponent<Button> ();
		newbutt.onClick.AddListener (startnew);
		Button loadbutt = GameObject.Find ("LOAD_GAME").GetComponent<Button> ();
		loadbutt.onClick.AddListener (startload);
		Button cred = GameObject.Find ("CREDITS").GetComponent<Button> ();
		cred.onClick.AddListener (credits);
		mus=Resources.Load<AudioClip> ("menu");
		sou=GameObject.Find ("statue0").GetComponent<AudioSource> ();
		credscreen=GameObject.Find ("CREDITS_SCREEN").transform;
	}

	/// <summary>
	/// Keeps MEN0 across scene loads so that Update can finish a load after CharScene opens.
	/// </summary>
	void Start(){
		if (load == false) {
			DontDestroyOnLoad (GameObject.Find ("MEN0"));
		}
		GameObject.Find ("LOADING_START").transform.localScale = new Vector3(1,1,1);
		Screen.SetResolution (1136, 640, true);
	}

	public void OnPointerUp(PointerEventData eventData){
		GameObject.Find ("MENU0").transform.localScale = new Vector3(1f,1f,1f);
		GameObject.Find ("TAP").transform.localScale = new Vector3(0f,0f,0f);
	}

	void Update(){
		// Runs the splash coroutine once; splashed is set here too so a second frame does not start it
		// again.
		if (splashed == false) {
			StartCoroutine(startscr ());
			splashed = true;
		}
		// On the first frame in CharScene with load still false, charselection is cleared, the
		// game panels are shown, the saved file is restored and MEN0 is destroyed.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "CharScene") {
			if (load == false) {
				GameObject.Find ("Player1").GetComponent<MovementController> ().charselection = false;
				load = true;
				GameObject.Find ("LOADING_SCREEN").transform.localScale = new Vector3 (1, 1, 1);
				GameObject.Find ("CONTROL_Panel").transform.localScale = new Vector3 (1, 1, 1);
				GameObject.Find ("INFO_Panel").transform.localScale = new Vector3 (1, 1, 1);
				GameObject.Find ("PACK").GetComponent<Locked_Elements> ().Load ();
				Destroy (GameObject.Find ("MEN0"), 0);
			}
			// Repeated every frame in CharScene after a new game, so charselection stays true even
			// if something else clears it.
			if (newgame) {
				GameObject.Find ("Player1").GetComponent<MovementController> ().charselection = true;
			}
		}
	}

	/// <summary>
	/// Setting load first keeps Update from treating CharScene as a load.
	/// </summary>
	void startnew(){
		load = true;
		newgame=true;
		UnityEngine.SceneManagement.SceneManager.LoadScene("CharScene",UnityEngine.SceneManagement.LoadSceneMode.Single);
		Destroy (GameObject.Find ("MEN0"), 0);
	}

	/// <summary>
	/// Without a save file the button does nothing.
	/// </summary>
	void startload(){
		if (File.Exists (Application.persistentDataPath + "/pinfo.dat")) {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("CharScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
		}
	}

	/// <summary>
	/// Any scale other than zero counts as open, so the next press hides the credits.
	/// </summary>
	void credits(){
		if (credscreen.localScale == new Vector3 (0f, 0f, 0f)) {
			credscreen.localScale = new Vector3 (1f, 1f, 1f);
		} else {
			credscreen.localScale = new Vector3 (0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Keeps the start screen up for three seconds, then hides it and starts the menu clip on
	/// statue0's AudioSource.
	/// </summary>
	IEnumerator startscr(){
		GameObject.Find ("LOADING_START").transform.localScale = new Vector3(1,1,1);
		yield return new WaitForSeconds(3);
		GameObject.Find ("LOADING_START").transform.localScale = new Vector3(0,0,0);
		splashed = true;
		sou.clip = mus;
		sou.Play ();
	}
}
