/*
 * Offers a teleport while the object named PlayerVoice is near this object, and on confirmation
 * loads the scene named after this object. FixedUpdate opens the shared TELEPORT_Panel and writes
 * this object's name and `post` into the player's MovementController. The DYES button hides the
 * panel and starts Teleport, which loads the scene after 0.3 s. DNO hides the panel and keeps it
 * closed for 5 s by clearing `far`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Teleporter : MonoBehaviour {

    Transform Range;
    public string post = "DEFAULT";
    /// <summary>
    /// Tracks whether the panel is shown, so leaving range closes it only once instead of every
    /// step.
    /// </summary>
    bool close = true;
    bool far = true;
    Button Apply;
    Button Deny;
    MovementController ply;
    AudioSource sou;

    private void Awake()
    {
        Range = GameObject.Find("PlayerVoice").transform;
        Apply = GameObject.Find("DYES").GetComponent<Button>();
        Apply.onClick.AddListener(Enterance);
        Deny = GameObject.Find("DNO").GetComponent<Button>();
        Deny.onClick.AddListener(TClose);
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        sou = GameObject.Find("MusicPlayer").GetComponent<AudioSource>();

    }


    void Enterance()
    {
        far = false;
        ply.Immun = true;
        CloseWindow();
        StartCoroutine(Teleport());
    }

    void TClose()
    {
        StartCoroutine(TempClose());
    }

    void CloseWindow()
    {
        GameObject.Find("TELEPORT_Panel").transform.localScale = new Vector3(0, 0, 0);
        close = true;

    }


    void FixedUpdate () {
        float dist = Dizt(transform.position, Range.transform.position);

        // With Immun set, for example by Enterance, the panel stays shut.
        if (dist < 9 && far && !ply.Immun) {

            GameObject.Find("TELEPORT_Panel").transform.localScale = new Vector3(1, 1, 1);

            close = false;

            ply.TargetDestination = gameObject.name;

            
            ply.TargetSpawn = gameObject.GetComponent<Teleporter>().post;
        }
        else if (dist > 9 && close == false)
        {
            CloseWindow();
        }

    }


    IEnumerator TempClose()
    {
        far = false;
        GameObject.Find("TELEPORT_Panel").transform.localScale = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(5f);
        far = true;
    }

    IEnumerator Teleport()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("LOADING_SCREEN").transform.localScale = new Vector3(1, 1, 1);
        sou.Stop();
        far = true;
        // The scene name comes from the player's TargetDestination, which is the name of whichever
        // teleporter last wrote it in FixedUpdate.
        SceneManager.LoadScene(ply.TargetDestination, LoadSceneMode.Single);
    }

    /// <summary>
    /// Returns the squared distance on x and z only, ignoring height. The threshold 9 therefore
    /// means 3 units.
    /// </summary>
    static float Dizt(Vector3 t1, Vector3 t2)
    {
        float d = (t1.x - t2.x) * (t1.x - t2.x) + (t1.z - t2.z) * (t1.z - t2.z);
        if (d < 0) d *= -1;
        return d;

    }
}
