/*
 * Runs the tutorial cues and its skip button. A "blocked" marker appears at scale 20, facing the
 * camera, while Player1 is near blockfence. Target_Arrow faces the camera and bobs up and down.
 * Skipping shows the loading screen, hides the button, zeroes the player's gold, sets Immun and
 * loads scene "sc".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour {

    Button skip;
    MovementController ply;
    Transform arrow;
    Transform block;
    Transform fence;
    Transform cam;
    Transform ctrl;

    bool flash = false;

    private void Awake()
    {
        skip = GameObject.Find("SkipTutorial").GetComponent<Button>();
        skip.onClick.AddListener(skiptutorial);
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        arrow = GameObject.Find("Target_Arrow").transform;
        block = GameObject.Find("blocked").transform;
        fence = GameObject.Find("blockfence").transform;
        cam = GameObject.Find("DynamicCAM").transform;
        ctrl = GameObject.Find("Player1").transform;
    }


    void FixedUpdate () {
        float dist = Dizt(fence.position, ctrl.position);

        // Dizt gives the squared x/z distance, so 25 is a 5-unit radius.
        if(dist < 25)
        {
            block.localScale = new Vector3(20, 20, 20);
            block.LookAt(cam);
        }
        else
        {
            block.localScale = new Vector3(0,0,0);
        }

                arrow.LookAt(cam);





        // The arrow drops 2 units on one step and rises 2 on the next, so it returns to its start
        // every two fixed steps. With a 0.02 s step, that is 25 cycles per second.
        if (flash == false)
        {
            arrow.position = new Vector3(arrow.position.x, arrow.position.y - 2, arrow.position.z);
            flash = true;
        }
        else
        {
            arrow.position = new Vector3(arrow.position.x, arrow.position.y + 2, arrow.position.z);
            flash = false;
        }


    }


    void skiptutorial()
    {
        GameObject.Find("LOADING_SCREEN").transform.localScale = new Vector3(1, 1, 1);
        GameObject.Find("SkipTutorial").transform.localScale = new Vector3(0, 0, 0);
        ply.gold = 0;
        // Immun is the flag Teleporter.FixedUpdate checks before opening its prompt.
        ply.Immun = true;
        SceneManager.LoadScene("sc", LoadSceneMode.Single);
    }

    static float Dizt(Vector3 t1, Vector3 t2)
    {
        float d = (t1.x - t2.x) * (t1.x - t2.x) + (t1.z - t2.z) * (t1.z - t2.z);
        if (d < 0) d *= -1;
        return d;

    }
}
