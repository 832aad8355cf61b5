/*
 * Runs a player character: each frame it sets animator flags from the Action toggle and pad input,
 * ticks HP and PP regeneration on timed coroutines, refreshes the HUD bars and text, and applies a
 * downward pull through the CharacterController. FixedUpdate compares Experience with a threshold
 * for the current level band and starts a level-up, which rebuilds MaxHp, MaxPp and PlayerDamage
 * through SetStats. Other scripts drive combat and travel through Damaged, Died, Debuff, Cleanse,
 * warn, mind, port and TeleportTo. Awake must run before Start and Update, because both use the
 * scene references it looks up by object name. Panels and effects are shown and hidden by setting
 * their localScale to one or to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MovementController : MonoBehaviour {
	private Image photo;
	private float v;
	public string player_name;

	public bool Alive = true;
	public int Level = 1;
	public Transform model;
	private CharacterController ctrl;
	public bool controller = true;
	public float speed = 1f;
	public float Sense = 1.5f;
	public bool died;
	/// <summary>
	/// When set, the next Died call skips the death branch, revives in place and clears the flag;
	/// ReviveMe sets it just before reloading the scene.
	/// </summary>
	public bool Immun;
	public int Hp;
	public int MaxHp;
	public int Def;
	public int Pp;
	public int MaxPp;
	public int PlayerDamage;
	public int WeaponTier;
	public int AdditionalDamage;
	public int acc_dodge;
	public int acc_hp;
	public int acc_pp;
	public int acc_hp_regen;
	public int acc_pp_regen;
	public int Experience;
	/// <summary>
	/// Experience needed for the current level, reset by FixedUpdate on every physics step; it is
	/// also the divisor for the experience bar and percent text.
	/// </summary>
	private int ReqExp = 999999;
	public int gold;
	public int hp_pot;
	public int pp_pot;
	/// <summary>
	/// Combat stance flag flipped by ToggleSwap; it picks the IDLE/Walk animations when false and
	/// WalkSD/Rush when true.
	/// </summary>
	public bool Action;
	public bool TargetInRange;
	public int passive_level = 0;
	/// <summary>
	/// Indexes used here: 0 raises MaxHp, 3 raises MaxPp, 4 divides debuff duration, and a nonzero
	/// 5 prevents the stun on heavy hits.
	/// </summary>
	public int[] passive_skills = new int[7];
	/// <summary>
	/// All ten entries are cleared by levelup whenever the new level is a multiple of 10.
	/// </summary>
	public int[] boss_list = new int[10];
	public int[] chest_list = new int[25];
	public bool targetcontrol;
	public bool teleported;
	public string interacted_npc;
	public int code_chest;
	public bool NowCasting;
	public bool under_effect;
	public int behaviour;
	public Text nick = null;
	public Text hpText = null;
	public Text hpperc;
	public Text ppText = null;
	public Text LevelText = null;
	public Text ExpText = null;
	public Text EnemyInRange;
	public Button Revive;
	public Button ToggleAction;
	private Button ToggleRanged;

	private int updateMode = 1;
	public PadUp upp;
	public PadSensetive pad;
	public playercam pcam;
	public Transform Voice;
	private GameObject spawn;
	public string TargetDestination;
	public string TargetSpawn = "DEFAULT";

	public bool InBattle;
	public bool InBattle2;
	public bool InBattle3;

	public bool throwit;
	public GameObject Skill0;
	public bool windslash;
	public bool uppercut;
	public bool windwhirl;
	public bool dragoncut;
	public Inventory inv;
	public Skillset skl;
	public bool freezetime;
	public bool gtatk;
	public AudioClip taps;
	private AudioSource asource;
	private AudioSource etc_source;

	public Animator animatorController;
	private Vector3 move = Vector3.zero;

	private GameObject body;
	public bool charselection;
	public int charface;
	public int charhair = 1;

	private Transform poison_ef;
	private Transform curse_ef;
	private Transform fear_ef;
	private Transform stpnl;
	private Transform uiblock;
	private Transform contpanel;
	private Transform chae;
	private Transform mwrn;
	private Text mwrntxt;
	private Image hpbr;
	private Image ppbr;
	private Image exbr;
	/// <summary>
	/// Each is true while its regeneration coroutine waits, so Update adds at most one regen tick
	/// per wait window.
	/// </summary>
	private bool reg = false;
	private bool regpp = false;
	private int Regen = 0;
	private int Regen2 = 0;
	private string ee;
	public int questactive;

	public bool questside = false;
	public int questmain = 0;
	public int[] quest = new int[75];
	public int questmob_main;
	public int	questmob_side;

	/// <summary>
	/// GameObject.Find only returns active objects, so every named object must be active when this
	/// runs; ToggleAction and Revive must already be assigned in the inspector.
	/// </summary>
	void Awake(){
		photo = GameObject.Find ("PLAYER_PHOTO").GetComponent<Image> ();
		Skill0 = GameObject.Find ("Skill0");
		body = GameObject.Find ("CHARACTER");
		inv = GameObject.Find ("INVENTORY_Panel").GetComponent<Inventory> ();
		skl = GameObject.Find ("SKILL_Panel").GetComponent<Skillset> ();
		pcam = GameObject.Find ("DynamicCAM").GetComponent<playercam> ();

		animatorController = body.GetComponent<Animator> ();

        // The death panel starts hidden; Died scales it up and both revive paths scale it back to
        // zero.
        GameObject.Find ("DEATH_Panel").transform.localScale = new Vector3 (0, 0, 0);
		ToggleAction.onClick.AddListener (ToggleSwap);
		Revive.onClick.AddListener (ReviveMe);
		spawn = GameObject.Find ("SpawnPoint");
		upp = GameObject.Find ("UP_TAP").GetComponent<PadUp>();
		pad = GameObject.Find ("SENSETIVE_PAD").GetComponent<PadSensetive>();

		stpnl = GameObject.Find("StealthPanel").transform;
		uiblock = GameObject.Find ("UIBLOCK").transform;
		contpanel = GameObject.Find ("INVENTORY_Panel").transform;
		chae = GameObject.Find ("CHARACTER").transform;
		mwrn = GameObject.Find("MIND").transform;
		mwrntxt = GameObject.Find ("MIND").GetComponent<Text>();
		hpbr = GameObject.Find ("HP_BAR_RED").GetComponent<Image>();
		ppbr = GameObject.Find ("PP_BAR_BLU").GetComponent<Image>();
		exbr = GameObject.Find ("PP_BAR_YEL").GetComponent<Image>();
		asource = GameObject.Find ("PlayerVoice").GetComponent<AudioSource>();
		etc_source = GameObject.Find ("ETC_Sound").GetComponent<AudioSource>();
		ToggleRanged = GameObject.Find ("StealthPanel").GetComponent<Button> ();
		ToggleRanged.onClick.AddListener (close_targetinrange);

		poison_ef = GameObject.Find("Player_Poison").transform;
		curse_ef = GameObject.Find("Player_Curse").transform;
		fear_ef = GameObject.Find("Player_Fear").transform;
	}

	// Use this for intilization
	void Start () {	
		ctrl = GetComponent<CharacterController> ();
		// Places the character at the SpawnPoint found in Awake.
		ctrl.transform.position = spawn.transform.position;


		if (charselection) {
			StartCoroutine (Selection ()); 
		} 
	}

	// Update is called once per frame
	void Update () {
		// Animator flags are only driven while control is enabled and the player is alive, so a
		// dead player keeps the flags set by Died.
		if(controller && Alive){
			if (Action) {
				animatorController.SetBool ("IDLE", false);
			} else if (!Action) {
				animatorController.SetBool ("IDLE", true);
			}

				if (!Action && upp.walk) {
				animatorController.SetBool ("Walk", true);
				} else if (!Action && !upp.walk) {
				animatorController.SetBool ("Walk", false);
				animatorController.SetBool ("IDLE", true);
				}

			if (upp.walk && Action) {
				animatorController.SetBool ("WalkSD", true);
				if (pad.das) {
					animatorController.SetBool ("Rush", true);
				}
				if (!Action) {
					animatorController.SetBool ("Walk", true);
				}
			} else if (Action) {
				animatorController.SetBool ("WalkSD", false);
			}

			if(!pad.das){
				animatorController.SetBool ("Rush", false);
			}

		}



		// updateMode is only set at its declaration, so this block runs on every frame.
		if (updateMode == 1) {

			// The horizontal move is zero here, which leaves only the gravity term below in move.
			Vector3 moveDirection = new Vector3 (0.0f, 0.0f, 0.0f);
			move = transform.TransformDirection (moveDirection);



			if (Hp < MaxHp && !reg && Alive) {
				StartCoroutine (Regeneration ());

				    // A tick heals 5% of MaxHp in integer steps, with a minimum of 1: MaxHp 100
				    // heals 5, MaxHp 15 gives 0 and so heals 1.
				    Regen = MaxHp/20;

				    if(Regen > 0){
				    	Hp += Regen;
				    } else {
				    		Hp += 1;
				    }

			}
			if (Hp > MaxHp) {
				Hp = MaxHp;
			}

			if (Pp < MaxPp && !regpp && Alive) {
				StartCoroutine (RegenerationP ());

				Regen2 = MaxPp/20;

				if(Regen2 > 0){
					Pp += Regen2;
				} else {
					Pp += 1;
				}
				
			}
			if (Pp > MaxPp) {
				Pp = MaxPp;
			}
			if (Alive) {
				hpText.text = "" + Hp + "/" + MaxHp;
				// The percentage is computed in integers, so the bar moves in whole-percent steps:
				// Hp 37 of 120 gives 3700/120 = 30, a fill of 0.30.
				hpbr.fillAmount = (Hp * 100 / MaxHp) * 0.01f;
				died = false;
			} else if (!Alive) {
				hpText.text = "DEAD";
				hpbr.fillAmount = 0f;
			}

			ppText.text = "" + Pp + "/" + MaxPp;
			ppbr.fillAmount = (Pp * 100 / MaxPp) * 0.01f;


			LevelText.text = "LEVEL : " + Level;
			// At level 70 and above FixedUpdate no longer changes ReqExp and the bar stays where
			// it was.
			if (Level < 70) {
				exbr.fillAmount = (Experience * 100 / ReqExp) * 0.01f;
				ExpText.text = "%" + Experience * 100 / ReqExp;
			} else {
				ExpText.text = " MAX LEVEL ";
			}


			// Casting forces walking off each frame; the input block only hides while not casting.
			if (NowCasting) {
				upp.walk = false;
			} else {
				uiblock.localScale = new Vector3(0, 0, 0);
			}
		}


		// move was rebuilt from zero above, so this is a fresh downward pull every frame, scaled
		// by deltaTime once here and again in Move.
		move.y -= 3500.0f * Time.deltaTime;
		ctrl.Move (move * Time.deltaTime);


		// The stealth panel is visible exactly while TargetInRange is true; close_targetinrange
		// lets its button clear the flag.
		if (!TargetInRange) {
			stpnl.transform.localScale = new Vector3 (0, 0, 0);
			EnemyInRange.text = null;
		} else if (TargetInRange) {
			
			stpnl.localScale = new Vector3(0.2f, 0.12f, 1);
		}
	}

	/// <summary>
	/// Duration is divided in integers by one plus passive rank 4: 10 seconds at rank 1 becomes 5,
	/// at rank 0 stays 10. Curse and poison tick once per second and stop early once under_effect
	/// is cleared, as Cleanse does; fear only slows movement for the full duration through the
	/// final wait.
	/// </summary>
	public IEnumerator Debuff(string effect_name, int effect_time, int effect_damage){
		under_effect = true;
		effect_time = effect_time / (1 + passive_skills[4]);

		if (effect_name == "fear") {
			photo.sprite = Resources.Load<Sprite> ("debuff_fear");
			fear_ef.localScale = new Vector3 (1, 1, 1);
			speed = 0.3f;
		} else if (effect_name == "curse") {
			photo.sprite = Resources.Load<Sprite> ("debuff_curse");
			curse_ef.localScale = new Vector3 (1, 1, 1);
			for(int i = 0; i < effect_time; i++){
				yield return new WaitForSeconds (1.0f);
				if (!under_effect) break;
				// Each curse tick drains half of effect_damage from PP, but never below 1: Pp 30
				// with damage 20 drops to 20, and Pp 8 with damage 20 drops to 1.
				if (Pp > (effect_damage / 2)) {
					Pp = Pp - (effect_damage / 2);
				} else {
					Pp = 1;
				}
			}
			// Zeroing the time makes the shared wait below instant for the ticking effects.
			effect_time = 0;
			curse_ef.localScale = new Vector3 (0, 0, 0);
		} else if (effect_name == "poison") {
			photo.sprite = Resources.Load<Sprite> ("debuff_poison");
			poison_ef.localScale = new Vector3 (1, 1, 1);
			for(int i = 0; i < effect_time; i++){
				yield return new WaitForSeconds (1.0f);
				if (!under_effect) break;
				// Poison removes a quarter of effect_damage per tick and, like curse, leaves at
				// least 1 so it cannot kill.
				if (Hp > (effect_damage / 4)) {
					Hp = Hp - (effect_damage / 4);
				} else {
					Hp = 1;
				}

			}
			effect_time = 0;
			poison_ef.localScale = new Vector3 (0, 0, 0);
		}

		yield return new WaitForSeconds (effect_time);

		// The portrait is only reset if alive, so the death portrait set by Died is kept.
		if (Alive) {
			photo.sprite = Resources.Load<Sprite> ("debuff_none");
		}
		fear_ef.localScale = new Vector3 (0, 0, 0);

		speed = 1f;
		under_effect = false;
	}

	/// <summary>
	/// Clearing under_effect also makes a running curse or poison loop exit at its next tick.
	/// </summary>
	public void Cleanse(){
		speed = 1f;
		under_effect = false;
		fear_ef.localScale = new Vector3 (0, 0, 0);
		poison_ef.localScale = new Vector3 (0, 0, 0);
		curse_ef.localScale = new Vector3 (0, 0, 0);
		photo.sprite = Resources.Load<Sprite> ("debuff_none");
	}

	private IEnumerator Regeneration (){
		reg = true;
		// The wait uses integer division: acc_hp_regen 0 gives 6 s, 1 gives 3 s, 2 gives 2 s, and
		// 6 or more gives 0.
		int wait = 6 / (1 + acc_hp_regen);
		yield return new WaitForSeconds (wait);
		reg = false;
	}

	private IEnumerator RegenerationP (){
		regpp = true;
		// Same scheme for PP: acc_pp_regen 0 gives 8 s, 1 gives 4 s, 3 gives 2 s.
		int wait = 8 / (1 + acc_pp_regen);
		yield return new WaitForSeconds (wait);
		regpp = false;
	}


	public void ToggleSwap(){
		v = Input.GetAxis("Vertical");
		// The stance only toggles while standing still: the vertical axis must be exactly zero and
		// the pad not walking.
		if (v == 0.0f && !upp.walk) {
			asource.clip = taps;
			asource.Play ();
			if (!Action) {
				Action = true;
			} else if (Action) {
				Action = false;
			}
		}
	}


	public void warn (string text){
		asource.clip = Resources.Load<AudioClip> ("sound_warn");
		asource.Play ();
		StartCoroutine (warn0(text));
	}

	/// <summary>
	/// The panel is looked up on every call; with overlapping warnings the first one to expire
	/// hides the panel, even while a later text is showing.
	/// </summary>
	private IEnumerator warn0 (string tex){
		Transform twrn = GameObject.Find("TEMPWARN_Panel").transform;
		Text twrntxt = GameObject.Find ("TEMPWARN_Text").GetComponent<Text>();

		twrn.localScale = new Vector3(1, 1, 1);
		twrntxt.text = tex;
		yield return new WaitForSeconds (3f);

		twrn.localScale = new Vector3 (0, 0, 0);
	}


	public void mind (string text){
		StartCoroutine (mind0(text));
	}

	/// <summary>
	/// The text is appended, so several thoughts can stack within the 3 seconds. The whole text is
	/// cleared at the first expiry, and each thought takes back its own lift.
	/// </summary>
	private IEnumerator mind0 (string tex){
		// The lift depends on the frame time at the call, which is why the same value is stored to
		// undo the move.
		float lift = Time.deltaTime * 5f;
		mwrn.Translate (0f, lift, 0f);
		
			mwrntxt.text += tex + " ";


		yield return new WaitForSeconds (3f);

		mwrntxt.text = null;
		mwrn.Translate (0f, -lift, 0f);
	}


	/// <summary>
	/// Waits a second, then sets the transform directly, reloads the tune panel, clears targeting
	/// and revives in place if the player was dead.
	/// </summary>
	public IEnumerator port(float x, float y, float z){
		yield return new WaitForSeconds (1f);
		transform.position = new Vector3 (x, y, z);
		GameObject.Find("TUNE_Panel").GetComponent<Tune> ().load ();
		TargetInRange = false;
		if (!Alive) {
			ReviveHere ();
		}
	}

	public void TeleportTo (string tel, string spw){
		StartCoroutine (TeleportThere (tel, spw));
	}
	private IEnumerator TeleportThere (string tel, string spw){
		yield return new WaitForSeconds (3f);
		// TargetSpawn is set before the scene load is requested, after the three-second delay.
		TargetSpawn = spw;
		SceneManager.LoadScene (tel, LoadSceneMode.Single);
	}
	

	public IEnumerator Selection(){
		GameObject.Find ("LOADING_SCREEN").transform.localScale = new Vector3 (1, 1, 1);
		yield return new WaitForSeconds (2f);
		// charselection is checked again after the wait, so clearing it during the loading screen
		// cancels the switch to the Selection scene.
		if (charselection) {
			charselection = false;
			GameObject.Find ("CONTROL_Panel").transform.localScale = new Vector3 (0, 0, 0);
			GameObject.Find ("INFO_Panel").transform.localScale = new Vector3 (0, 0, 0);
			SceneManager.LoadScene ("Selection", LoadSceneMode.Single);
		} 

	}

	void ReviveMe(){
		GameObject.Find ("LOADING_SCREEN").transform.localScale = new Vector3 (1, 1, 1);

		// Sets immunity so the next Died call only revives in place, then restores full stats and
		// reloads the in0 scene.
		Immun = true;
		GameObject.Find ("UIBLOCK").transform.localScale = new Vector3 (0, 0, 0);
		stpnl.transform.localScale = new Vector3 (0, 0, 0);
		TargetInRange = false;

		Hp = MaxHp;
		Pp = MaxPp;
		Alive = true;
		died = false;
		GameObject.Find ("DEATH_Panel").transform.localScale = new Vector3 (0, 0, 0);
		photo.sprite = Resources.Load<Sprite> ("debuff_none");

		if (Alive) {
			animatorController.SetBool ("Alive", true);
		}

		SceneManager.LoadScene ("in0", LoadSceneMode.Single);
	}

	void ReviveHere(){
		GameObject.Find ("UIBLOCK").transform.localScale = new Vector3 (0, 0, 0);
		stpnl.transform.localScale = new Vector3 (0, 0, 0);
		TargetInRange = false;

		Hp = MaxHp;
		Pp = MaxPp;
		Alive = true;
		died = false;
		GameObject.Find ("DEATH_Panel").transform.localScale = new Vector3 (0, 0, 0);
		photo.sprite = Resources.Load<Sprite> ("debuff_none");

		if (Alive) {
			animatorController.SetBool ("Alive", true);
		}

	}

	public void Died(){
		died = true;

		// died was just set, so only Immun decides whether the death branch runs.
		if (died && !Immun) {
			Action = false;
			Alive = false;
			GameObject.Find ("SENSETIVE_PAD").GetComponent<PadSensetive> ().doit = false;
			upp.walk = false;
			etc_source.clip = Resources.Load<AudioClip> ("sound_pdeath");
			etc_source.Play ();
			Hp = 0;
			animatorController.SetTrigger ("Died");
			animatorController.SetBool ("Alive", false);
			GameObject.Find ("DEATH_Panel").transform.localScale = new Vector3 (1, 1, 1);
			// The inventory panel is closed only if it is open at full scale.
			if (contpanel.localScale == new Vector3 (1, 1, 1)) {
				contpanel.localScale = new Vector3 (0, 0, 0);
			}

			photo.sprite = Resources.Load<Sprite> ("debuff_dead");
		}

		if (Immun) {
			ReviveHere ();
			Immun = false;
		}
	}

	public void Damaged(int dmg){

		// damage calc
		if(Def >= dmg){
			// A hit not above defence still costs 1 HP.
			Hp -= 1;
		} else {
			// Damage above defence is cut again by Def percent: dmg 50 and Def 10 gives 40 -
			// 40*10/100 = 36. Hp is not clamped and death is not triggered here.
			Hp -= (dmg - Def) - ((dmg - Def) * Def / 100) ;
		}
		if (Alive) {
			// A hit above 10% of MaxHp stuns with a camera shake unless casting or holding passive
			// 5; in those cases nothing plays, and lighter hits only run hitshake.
			if (dmg > (MaxHp * 0.1f) && controller) {
				if (!NowCasting && passive_skills [5] == 0) {
					uiblock.localScale = new Vector3 (0, 0, 0);
					pcam.StartCoroutine (pcam.shake ());
					animatorController.SetTrigger ("STUN");
				}
			} else {
				StartCoroutine (hitshake ());
			}
		}
	}

	/// <summary>
	/// Nudges the model 0.1 up and right for 0.05 s, then moves it back and clears gtatk.
	/// </summary>
	public IEnumerator hitshake(){
			chae.Translate (0.1f, 0.1f, 0f);
			yield return new WaitForSeconds (0.05f);
			chae.Translate (-0.1f, -0.1f, 0f);
		gtatk = false;
	}

	void close_targetinrange(){
		TargetInRange = false;
	}

	public void SetStats(){

		// Level 5 with passive rank 2 and acc_hp 15 gives 50 + 20 + 15 = 85 MaxHp.
		MaxHp = (Level * 10) + (Level * passive_skills [0] * 2) + acc_hp;
		MaxPp = (Level * 5) + (Level * passive_skills [3] * 2) + acc_pp;
		PlayerDamage = (WeaponTier * Level) + AdditionalDamage;

	}

	private IEnumerator levelup(){
		etc_source.clip = Resources.Load<AudioClip> ("sound_level");
		etc_source.Play();
		mind ("+LVL ");
		// Level and Experience change before the first yield, so the next FixedUpdate sees the new
		// level with zero experience and does not level up again.
		Level ++;
		// The inventory check runs before SetStats, so stats are rebuilt after it at the new
		// level.
		inv.Check ();
		SetStats ();
		Hp = MaxHp;
		Pp = MaxPp;
		Experience = 0;
		if (Level % 10 == 0) {
			for (int b = 0; b < 10; b++) {
				boss_list [b] = 0;
			}
		}
		GameObject.Find ("levelingeffect").transform.localScale = new Vector3 (1, 1, 1);
		yield return new WaitForSeconds (5f);
		GameObject.Find ("levelingeffect").transform.localScale = new Vector3 (0, 0, 0);
	}


	void FixedUpdate(){

		/* LEVEL - EXP */
		if (Level >= 0 && Level < 5) {

			// Each band multiplies Level by its own rate: level 12 needs 12*30 = 360. At level 0
			// the threshold is 0, so a level-up starts at once.
			if (Experience >= (Level * 10)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 10;

		} else if (Level >= 5 && Level < 10) {

			if (Experience >= (Level * 20)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 20;

		} else if (Level >= 10 && Level < 20) {

			if (Experience >= (Level * 30)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 30;

		}  else if (Level >= 20 && Level < 30) {

			if (Experience >= (Level * 50)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 50;

		} else if (Level >= 30 && Level < 40) {

			if (Experience >= (Level * 75)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 75;

		} else if (Level >= 40 && Level < 50) {

			if (Experience >= (Level * 125)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 125;

		} else if (Level >= 50 && Level < 60) {

			if (Experience >= (Level * 250)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 250;

		} else if (Level >= 60 && Level < 70) {

			if (Experience >= (Level * 500)) {
				StartCoroutine (levelup ());
			}
			ReqExp = Level * 500;

		}
	}

}
