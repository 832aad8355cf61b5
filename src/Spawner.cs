/*
 * Puts the player and pack at a named spawn point when a scene loads, then resets some player
 * state and starts music for the scene. Awake caches music clips and scene objects, and Start
 * points the QuestManager at quest item markers from the player's active and main quest values.
 * While spawning is set, Update moves Player1 and PACK to the SpawnPoint object named by
 * ply.TargetSpawn and starts Arrive. Arrive guards itself so it runs once per Spawner, waits,
 * resets TargetSpawn to DEFAULT, clears spawning, calls Tune.load for non-default arrivals, waits
 * again and picks a clip by scene name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//------------------스포너---------------//
//--------캐릭터 맵 이동 관련 구현 스크립트--------//
//-------------각종 음악 설정---------------//
public class Spawner : MonoBehaviour {
  /// <summary>
  /// Re-found by name in every Update branch, so these only hold the last lookup.
  /// </summary>
  GameObject playerObj;
  GameObject packObj;
  Locked_Elements lockedElements;
  bool spawning;
  /// <summary>
  /// Set on the first run of Arrive and never cleared here, so the later StartCoroutine calls that
  /// Update makes each frame exit at once.
  /// </summary>
  bool arriving;
  MovementController ply;
  /// <summary>
  /// Each clip is loaded once in Awake; Arrive decides which scene plays which one.
  /// </summary>
  AudioClip eisya;
  AudioClip mountain;
  AudioClip goblin;
  AudioClip cave;
  AudioClip zelkot;
  AudioClip grave;
  AudioClip grave2;
  AudioClip pub;
  AudioClip temple;
  AudioClip castle;
  AudioClip castle2;
  AudioClip castle_basement;
  AudioClip tree;
  AudioClip zelk0;
  AudioClip zelk1;
  AudioClip inn;
  AudioClip pass;
  AudioClip tow0;
  AudioClip tutorial;
  /// <summary>
  /// The MusicPlayer source: Arrive stops it first and only plays it again after both waits.
  /// </summary>
  AudioSource sou;
  QuestManager qu;
  /// <summary>
  /// TALK transform, hidden in Arrive by scaling it to zero.
  /// </summary>
  Transform talk;
  Tune tn;

  void Awake() {
    eisya = Resources.Load<AudioClip>("music_eisya");
    mountain = Resources.Load<AudioClip>("music_mountain");
    goblin = Resources.Load<AudioClip>("music_goblinhut");
    cave = Resources.Load<AudioClip>("music_cave");
    zelkot = Resources.Load<AudioClip>("music_zelkotboss");
    grave = Resources.Load<AudioClip>("music_grave");
    pub = Resources.Load<AudioClip>("music_pub");
    temple = Resources.Load<AudioClip>("music_temple");
    castle = Resources.Load<AudioClip>("music_castle");
    castle2 = Resources.Load<AudioClip>("music_castleinside1");
    castle_basement = Resources.Load<AudioClip>("music_castleb");
    tree = Resources.Load<AudioClip>("music_tree");
    zelk0 = Resources.Load<AudioClip>("music_zelkot0");
    grave2 = Resources.Load<AudioClip>("music_grave2new");
    zelk1 = Resources.Load<AudioClip>("music_zelkot1");
    inn = Resources.Load<AudioClip>("music_inn");
    pass = Resources.Load<AudioClip>("music_pass");
    tow0 = Resources.Load<AudioClip>("music_tower0");
    tutorial = Resources.Load<AudioClip>("music_tutorial");
    // These lookups need the named objects to be active when Awake runs, since GameObject.Find
    // returns only active objects and GetComponent would then be called on null.
    sou = GameObject.Find("MusicPlayer").GetComponent<AudioSource>();
    qu = GameObject.Find("QUEST").GetComponent<QuestManager>();
    tn = GameObject.Find("TUNE_Panel").GetComponent<Tune>();
    talk = GameObject.Find("TALK").transform;
  }

  void Start() {
    spawning = true;
    // Player1 is looked up here rather than in Awake, and Update and Arrive both rely on ply being
    // set.
    ply = GameObject.Find("Player1").GetComponent<MovementController>();
    // A quest item named after questactive gives the QuestManager a target and sets bn false;
    // without one bn is set true.
    if (GameObject.Find("questitem_" + ply.questactive) != null) {
      qu.objec = GameObject.Find("questitem_" + Convert.ToString(ply.questactive)).transform;
      qu.bn = false;
    } else {
      qu.bn = true;
    }
    // Main quest 14 only has a marker in scene sc and 23 only in ps0; in those cases mainobjec is
    // set, bh is set true and the return skips the reset below.
    if ((ply.questmain == 14) || (ply.questmain == 23)) {
      if (ply.questmain == 14) {
        if (SceneManager.GetActiveScene().name == "sc") {
          qu.mainobjec = GameObject.Find("questitem_main_" + Convert.ToString(ply.questmain)).transform;
          qu.bh = true;
          return;
        }
      }
      if (ply.questmain == 23) {
        if (SceneManager.GetActiveScene().name == "ps0") {
          qu.mainobjec = GameObject.Find("questitem_main_" + Convert.ToString(ply.questmain)).transform;
          qu.bh = true;
          return;
        }
      }
      // Reached only when questmain is 14 or 23 but the scene doesn't match; any other questmain
      // leaves bh unchanged.
      qu.bh = false;
    }
  }

  void Update() {
    // spawning is cleared only inside Arrive after its first half-second wait, so Update places
    // the player every frame until then; Arrive itself runs once.
    if (spawning) {
      // With a null TargetSpawn the loading screen stays and the rotation is not copied, though
      // Arrive is still started by the final else.
      if (ply.TargetSpawn != null) {
        // Hides the loading screen by scaling it to zero rather than deactivating it.
        GameObject.Find("LOADING_SCREEN").transform.localScale = new Vector3(0, 0, 0);
        // Player1 takes this Spawner's rotation, not the spawn point's.
        GameObject.Find("Player1").transform.rotation = transform.rotation;
      }
      // Each code names its spawn object, for example DEFAULT gives SpawnPoint, NORTH gives
      // SpawnPoint_n and "7" gives SpawnPoint_7; player and PACK are put at the same position.
      if (ply.TargetSpawn == "DEFAULT") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "NORTH") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_n").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_n").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "SOUTH") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_s").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_s").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "WEST") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_w").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_w").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "EAST") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_e").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_e").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "1") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_1").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_1").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "2") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_2").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_2").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "3") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_3").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_3").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "4") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_4").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_4").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "5") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_5").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_5").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "6") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_6").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_6").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "7") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_7").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_7").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "8") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_8").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_8").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "9") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_9").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_9").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "0") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_0").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_0").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "z") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_z").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_z").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "x") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_x").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_x").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "c") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_c").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_c").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "v") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_v").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_v").transform.position;
        StartCoroutine(Arrive());
      } else if (ply.TargetSpawn == "b") {
        playerObj = GameObject.Find("Player1");
        packObj = GameObject.Find("PACK");
        playerObj.transform.position = GameObject.Find("SpawnPoint_b").transform.position;
        packObj.transform.position = GameObject.Find("SpawnPoint_b").transform.position;
        StartCoroutine(Arrive());
      } else {
        // Any unmatched code, null included, starts Arrive without moving the player or pack.
        StartCoroutine(Arrive());
      }
    }
  }

  /// <summary>
  /// Runs once per Spawner because of the arriving flag; the two half-second waits put the music
  /// start about one second after the first call.
  /// </summary>
  IEnumerator Arrive() {
    if (arriving) yield break;
    arriving = true;
    sou.Stop();
    // Captured before the wait because TargetSpawn is overwritten with DEFAULT afterwards; null
    // and DEFAULT both leave it false.
    bool loadp = false;
    if (ply.TargetSpawn != null) {
      if (ply.TargetSpawn != "DEFAULT") {
        loadp = true;
      }
    }
    // During this wait spawning is still true, so Update keeps re-placing the player each frame.
    yield return new WaitForSeconds(0.5f);
    // Resetting to DEFAULT means a later scene load with no new target uses the plain SpawnPoint.
    ply.TargetSpawn = "DEFAULT";
    spawning = false;
    ply.TargetInRange = false;
    // Runs only after the player has been placed for half a second.
    ply.Cleanse();
    ply.upp.wallbreaker = false;
    talk.localScale = new Vector3(0, 0, 0);
    // Tune.load is called only for arrivals through a non-default spawn point, as recorded in
    // loadp before the reset.
    if (loadp) {
      tn.load();
    }
    yield return new WaitForSeconds(0.5f);
    // Scene name picks the track, for example hm2 plays inn and gb0 plays pass.
    string nm = SceneManager.GetActiveScene().name;
    if (nm == "sc") {
      sou.clip = eisya; sou.Play();
    } else if (nm == "Mt0") {
      sou.clip = mountain; sou.Play();
    } else if (nm == "gb0") {
      sou.clip = pass; sou.Play();
    } else if (nm == "gr0") {
      sou.clip = grave; sou.Play();
    } else if (nm == "gr1") {
      sou.clip = grave2; sou.Play();
    } else if (nm == "zc2") {
      sou.clip = zelkot; sou.Play();
    } else if (nm == "cv0") {
      sou.clip = cave; sou.Play();
    } else if (nm == "ps0") {
      sou.clip = goblin; sou.Play();
    } else if (nm == "pb0") {
      sou.clip = pub; sou.Play();
    } else if (nm == "in0" || nm == "hm0" || nm == "hm1" || nm == "hm2" || nm == "hm3") {
      sou.clip = inn; sou.Play();
    } else if (nm == "tp0") {
      sou.clip = temple; sou.Play();
    } else if (nm == "cs0") {
      sou.clip = castle; sou.Play();
    } else if (nm == "cs1") {
      sou.clip = castle2; sou.Play();
    } else if (nm == "cs2") {
      sou.clip = castle_basement; sou.Play();
    } else if (nm == "ht0") {
      sou.clip = tree; sou.Play();
    } else if (nm == "zc0") {
      sou.clip = zelk0; sou.Play();
    } else if (nm == "zc1") {
      sou.clip = zelk1; sou.Play();
    } else if (nm == "tutorial") {
      sou.clip = tutorial; sou.Play();
    } else {
      // Unlisted scenes get no clip and stay silent, since the source was stopped at the start of
      // Arrive.
      sou.clip = null;
    }
  }
}
