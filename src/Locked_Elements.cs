/*
 * Saves the player's state to a single binary file in the persistent data path and restores it.
 * Awake wires Save and Load to two buttons, and Start keeps this object and the UI object alive
 * across scene loads. Save copies values from the player controller, the tune panel, the quest
 * manager and the sprite names of UI slot images into a PlayerInfo, then serializes it. Load
 * deserializes through a binder that admits only PlayerInfo and writes every value back. It then
 * loads the saved scene and hands the saved position to the player's port coroutine, which runs on
 * this persisting component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public class Locked_Elements : MonoBehaviour
{

	/// <summary>
	/// Found by name in Awake and marked in Start to survive scene loads, together with this
	/// object.
	/// </summary>
	GameObject UI;
	Spawner Spawn;

	/// <summary>
	/// GameObject.Find returns only active objects, so GAME_SAVE and GAME_LOAD must be active when
	/// this object wakes, or GetComponent is called on null.
	/// </summary>
	void Awake(){
		UI = GameObject.Find ("UI");
		Button savebutt = GameObject.Find ("GAME_SAVE").GetComponent<Button> ();
		savebutt.onClick.AddListener (Save);
		Button loadbutt = GameObject.Find ("GAME_LOAD").GetComponent<Button> ();
		loadbutt.onClick.AddListener (Load);
	}

	void Start () {
		DontDestroyOnLoad (transform.gameObject);
		DontDestroyOnLoad (UI);
	}

	/// <summary>
	/// Each loop bound equals the length of the matching PlayerInfo array, so raising a bound past
	/// that length throws IndexOutOfRangeException before the file is created, and the earlier save
	/// stays intact.
	/// </summary>
	public void Save(){
		MovementController mov = GameObject.Find ("Player1").GetComponent<MovementController> ();
		Tune tune = GameObject.Find ("TUNE_Panel").GetComponent<Tune> ();
		QuestManager quest = GameObject.Find ("QUEST").GetComponent<QuestManager> ();
		BinaryFormatter formatter = new BinaryFormatter();
		PlayerInfo data = new PlayerInfo ();
		data.graphics=tune.grap;
		data.distance=tune.dis;
		data.details=tune.det;
		data.scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		Transform playerpos = GameObject.Find ("Player1").transform;
		data.playername = mov.nick.text;
		data.x = playerpos.position.x;
		data.y = playerpos.position.y;
		data.z = playerpos.position.z;
		data.rot = playerpos.localEulerAngles.y;
		data.camrot = GameObject.Find ("FocusPoint").transform.localEulerAngles.y;
		data.MaxHp = mov.MaxHp;
		data.Hp = mov.Hp;
		data.MaxPp = mov.MaxPp;
		data.Pp = mov.Pp;
		data.Level = mov.Level;
		data.Experience = mov.Experience;
		data.gold = mov.gold;
		data.behaviour = mov.behaviour;
		// Always stored as false; Load also sets charselection to false without reading this
		// value.
		data.charselection = false;
		data.action = mov.Action;
		// Equipment is kept as sprite names. Load turns each name back into a sprite with
		// Resources.Load, so the round trip holds only when a sprite's name is also its Resources
		// path.
		data.weapon = GameObject.Find ("SLOT_WEAPON").GetComponent<Image> ().sprite.name;
		data.armor = GameObject.Find ("SLOT_ARMOR").GetComponent<Image> ().sprite.name;
		data.accessory = GameObject.Find ("SLOT_ACCESSORY").GetComponent<Image> ().sprite.name;
		data.hair = mov.charhair;
		data.face = mov.charface;
		for (int i = 0; i < 16; i++) {
			data.InvSlot [i] = GameObject.Find ("ITEM_SLOTS").transform.GetChild (i).GetComponent<Image> ().sprite.name;
		}
		for (int i = 0; i < 14; i++) {
			data.SkillSlot [i] = GameObject.Find ("SKILL_MENU").transform.GetChild (i).GetComponent<Image> ().sprite.name;
		}
		for (int i = 0; i < 4; i++) {
			data.SkillPlayer [i] = GameObject.Find ("SKILL_PLAYER").transform.GetChild (i).GetComponent<Image> ().sprite.name;
		}
		// Children 1 to 4 of SWING map to Casts[0] to Casts[3]; child 0 is not saved.
		for (int i = 1; i < 5; i++) {
			data.Casts [i-1] = GameObject.Find ("SWING").transform.GetChild (i).GetComponent<Image> ().sprite.name;
		}
		for (int i = 0; i < 7; i++) {
			data.PassiveSkill[i] = mov.passive_skills[i];
		}
		for (int i = 0; i < 75; i++) {
			data.quest[i] = mov.quest[i];
		}
		for (int i = 0; i < 10; i++) {
			data.bosses [i] = mov.boss_list [i];
		}
		for (int i = 0; i < 25; i++) {
			data.chests [i] = mov.chest_list [i];
		}
		data.qmob_main = mov.questmob_main;
		data.qmob_side = mov.questmob_side;
		data.questactive = mov.questactive;
		data.questmainprogress = mov.questmain;
		data.questside = mov.questside;
		data.dia_holy = quest.dia_holy.text;
		data.dia_side = quest.dia_side.text;
		data.obj_holy = quest.questicon_holy.sprite.name;
		data.obj_side = quest.questicon_side.sprite.name;
		data.hp_pot = mov.hp_pot;
		data.pp_pot = mov.pp_pot;
		// File.Create truncates any earlier save, so only one slot exists. It is opened only once
		// the data is gathered, and closed even if Serialize throws.
		FileStream stream = File.Create(Application.persistentDataPath + "/pinfo.dat");
		try {
			formatter.Serialize (stream, data);
		} finally {
			stream.Close ();
		}
		// Reached only if Serialize returned, so the message never appears after a failed write.
		mov.warn ("GAME SAVED");
	}

	/// <summary>
	/// Does nothing when no save file exists. Deserialization comes first, so a file that fails to
	/// read throws out of Load after the stream is closed and before any scene state changes.
	/// </summary>
	public void Load(){
		if (File.Exists (Application.persistentDataPath + "/pinfo.dat")) {
			MovementController mov = GameObject.Find ("Player1").GetComponent<MovementController> ();
			Tune tune = GameObject.Find ("TUNE_Panel").GetComponent<Tune> ();
			QuestManager quest = GameObject.Find ("QUEST").GetComponent<QuestManager> ();
			BinaryFormatter formatter = new BinaryFormatter ();
			formatter.Binder = new PlayerInfoBinder ();
			FileStream stream = File.Open (Application.persistentDataPath + "/pinfo.dat", FileMode.Open);
			PlayerInfo data;
			try {
				data = (PlayerInfo)	formatter.Deserialize (stream);
			} finally {
				stream.Close ();
			}
			// The loading screen is shown before restoring and is not hidden anywhere in this
			// method.
			GameObject.Find ("LOADING_SCREEN").transform.localScale = new Vector3 (1, 1, 1);
			tune.grap=data.graphics;
			tune.det=data.details;
			tune.dis=data.distance;
			// Only y angles are saved, so the player and the camera focus come back with x and z
			// rotation zeroed.
			GameObject.Find ("Player1").transform.localEulerAngles = new Vector3(0f,data.rot,0f);
			GameObject.Find ("FocusPoint").transform.localEulerAngles = new Vector3(0f,data.camrot,0f);
			mov.nick.text = data.playername;
			mov.MaxHp = data.MaxHp;
			mov.Hp = data.Hp;
			mov.MaxPp = data.MaxPp;
			mov.Pp = data.Pp;
			mov.Level = data.Level;
			mov.Experience = data.Experience;
			mov.gold = data.gold;
			mov.behaviour = data.behaviour;
			mov.charselection = false;
			// ToggleSwap flips the action state, so it is called only when the current and saved
			// values differ; calling it unconditionally would invert a matching state.
			if (mov.Action != data.action) {
				mov.ToggleSwap ();
			}
			GameObject.Find ("SLOT_WEAPON").GetComponent<Image> ().sprite = Resources.Load<Sprite> (data.weapon);
			GameObject.Find ("SLOT_ARMOR").GetComponent<Image> ().sprite = Resources.Load<Sprite> (data.armor);
			GameObject.Find ("SLOT_ACCESSORY").GetComponent<Image> ().sprite = Resources.Load<Sprite> (data.accessory);

			mov.charface = data.face;
			// The texture name is the prefix plus the face number, so face 2 loads the texture
			// named "test3face_2".
			string facetexture = ("test3face_" + Convert.ToString (data.face));
			GameObject.Find ("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", Resources.Load<Texture>(facetexture));

			mov.charhair = data.hair;
			string hairname = Convert.ToString (data.hair) + "_Hair";
			// All nine hair objects are hidden, then only the saved one is shown. Indices 0 to 3
			// carry a SkinnedMeshRenderer and 4 to 8 a MeshRenderer, so hair 5 enables the
			// MeshRenderer on "5_Hair".
			GameObject.Find ("0_Hair").GetComponent<SkinnedMeshRenderer> ().enabled = false;
			GameObject.Find ("1_Hair").GetComponent<SkinnedMeshRenderer> ().enabled = false;
			GameObject.Find ("2_Hair").GetComponent<SkinnedMeshRenderer> ().enabled = false;
			GameObject.Find ("3_Hair").GetComponent<SkinnedMeshRenderer> ().enabled = false;
			GameObject.Find ("4_Hair").GetComponent<MeshRenderer> ().enabled = false;
			GameObject.Find ("5_Hair").GetComponent<MeshRenderer> ().enabled = false;
			GameObject.Find ("6_Hair").GetComponent<MeshRenderer> ().enabled = false;
			GameObject.Find ("7_Hair").GetComponent<MeshRenderer> ().enabled = false;
			GameObject.Find ("8_Hair").GetComponent<MeshRenderer> ().enabled = false;
			if (mov.charhair < 4) {
				GameObject.Find (hairname).GetComponent<SkinnedMeshRenderer>().enabled=true;
			} else {
				GameObject.Find (hairname).GetComponent<MeshRenderer>().enabled=true;
			}

			for (int i = 0; i < 16; i++) {
				// A slot saved as "UIMask" takes the DESTROY image's sprite instead of a Resources
				// lookup, while SlotData.currency always receives the saved name.
				if (data.InvSlot [i] != "UIMask") {
					GameObject.Find ("ITEM_SLOTS").transform.GetChild (i).GetComponent<Image> ().sprite = Resources.Load<Sprite> (data.InvSlot [i]);
				} else {
					GameObject.Find ("ITEM_SLOTS").transform.GetChild (i).GetComponent<Image> ().sprite = GameObject.Find ("DESTROY").GetComponent<Image> ().sprite;
				}
				GameObject.Find ("ITEM_SLOTS").transform.GetChild (i).GetComponent<SlotData> ().currency = data.InvSlot [i];
			}
			for (int i = 0; i < 14; i++) {
				GameObject.Find ("SKILL_MENU").transform.GetChild (i).GetComponent<Image> ().sprite = Resources.Load<Sprite> (data.SkillSlot [i]);
			}
			for (int i = 0; i < 4; i++) {
				GameObject.Find ("SKILL_PLAYER").transform.GetChild (i).GetComponent<Image> ().sprite = Resources.Load<Sprite> (data.SkillPlayer [i]);
			}
			for (int i = 1; i < 5; i++) {
				GameObject.Find ("SWING").transform.GetChild (i).GetComponent<Image> ().sprite = Resources.Load<Sprite> (data.Casts [i-1]);
			}
			for (int i = 0; i < 7; i++) {
				mov.passive_skills[i] = data.PassiveSkill[i];
			}
			for (int i = 0; i < 75; i++) {
				mov.quest[i] = data.quest [i];
			}
			for (int i = 0; i < 10; i++) {
				mov.boss_list [i] = data.bosses [i];
			}
			for (int i = 0; i < 25; i++) {
				mov.chest_list [i] = data.chests [i];
			}
			mov.questmob_main = data.qmob_main;
			mov.questmob_side = data.qmob_side;
			mov.questactive = data.questactive;
			mov.questmain = data.questmainprogress;
			mov.questside = data.questside;
			quest.dia_holy.text = data.dia_holy;
			quest.dia_side.text = data.dia_side;
			quest.questicon_holy.sprite = Resources.Load<Sprite>(data.obj_holy);
			quest.questicon_side.sprite = Resources.Load<Sprite>(data.obj_side);
			mov.hp_pot = data.hp_pot;
			mov.pp_pot = data.pp_pot;
			// Called after both potion counts are restored, so checkpots sees the loaded values.
			mov.upp.checkpots ();
			// Zero scale is how these panels are hidden; Load closes them so none stays open over
			// the loaded game.
			GameObject.Find ("DESTROY_WINDOW").transform.localScale = new Vector3 (0,0,0);
			GameObject.Find ("SETTING_MENU").transform.localScale = new Vector3 (0,0,0);
			GameObject.Find ("TUNE_Panel").transform.localScale = new Vector3 (0,0,0);
			GameObject.Find ("INVENTORY_Panel").transform.localScale = new Vector3 (0,0,0);
			// The inventory selection is cleared before Check runs, so no item chosen before the
			// load stays selected.
			mov.inv.selected = false;
			mov.inv.selectedname= null;
			mov.inv.Check ();
			mov.TargetSpawn = null;
			mov.Immun = true;
			// Single mode replaces the current scene. The saved position is not set directly: it
			// goes to mov.port, started as a coroutine on this component, which Start kept alive
			// through the load.
			UnityEngine.SceneManagement.SceneManager.LoadScene(data.scene,UnityEngine.SceneManagement.LoadSceneMode.Single);
			StartCoroutine(mov.port (data.x, data.y, data.z));

		}
	}
}

/// <summary>
/// Admits only PlayerInfo. BindToType returns that type when the stored full name matches and
/// throws SerializationException for any other name, which aborts Load before it changes anything.
/// </summary>
class PlayerInfoBinder : SerializationBinder {
	public override Type BindToType(string assemblyName, string typeName){
		if (typeName == typeof(PlayerInfo).FullName) {
			return typeof(PlayerInfo);
		}
		throw new SerializationException ("Unexpected type in save file: " + typeName);
	}
}

/// <summary>
/// Written and read whole by BinaryFormatter, so its field names and types form the layout of the
/// save file. Save and Load copy each field by hand in both directions.
/// </summary>
[System.Serializable]
class PlayerInfo{
	public int graphics;
	public int distance;
	public int details;

	public string scene;

	public float x;
	public float y;
	public float z;
	public float rot;
	public float camrot;

	public string playername;
	public int Hp;
	public int MaxHp;
	public int Pp;
	public int MaxPp;
	public int hp_pot;
	public int pp_pot;
	public int Level;
	public int Experience;
	public int gold;

	public bool charselection;


	public string weapon;
	public string armor;
	public string accessory;
	public int behaviour;
	public int hair;
	public int face;
	public bool action;

	public int qmob_side;
	public int qmob_main;
	public int questmainprogress;
	public bool questside;
	public int questactive;


	public string obj_holy;
	public string obj_side;
	public string dia_holy;
	public string dia_side;

	/// <summary>
	/// These lengths fix the loop bounds in Save and Load: 16 inventory, 14 skill menu, 7 passive,
	/// 4 cast, 4 player skill, 10 boss, 25 chest and 75 quest entries.
	/// </summary>
	public string[] InvSlot = new string[16];
	public string[] SkillSlot = new string[14];
	public int[] PassiveSkill = new int[7];
	public string[] Casts = new string[4];
	public string[] SkillPlayer = new string[4];

	public int[] bosses = new int[10];
	public int[] chests = new int[25];
	public int[] quest = new int[75];
}
