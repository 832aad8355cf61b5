/*
 * Each frame, hides this panel and disables player input when the player dies, and restores both
 * when the player is alive again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Control : MonoBehaviour
{
    MovementController ply;

    PadUp upp;
    PadHit swing;

    /// <summary>
    /// Tracks whether the panel is shown, so hidepanel and showpanel run only on alive/dead
    /// transitions rather than every frame.
    /// </summary>
    bool doit = true;

    private void Start()
    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        upp = GameObject.Find("UP_TAP").GetComponent<PadUp>();
        swing = GameObject.Find("SWING_TAP").GetComponent<PadHit>();
    }

    void hidepanel()
    {
        transform.localScale = new Vector3(0, 0, 0);
        doit = false;
    }

    void showpanel()
    {
        transform.localScale = new Vector3(1, 1, 1);
        doit = true;
    }

    private void Update()
    {
        if (ply.Alive == false) // 사망하면
        {
            // These resets repeat every frame while dead, so input set elsewhere is cleared again.
            upp.walk = false;
            swing.hit = false;
            ply.controller = false;
        }
        if (!ply.Alive && doit)
        {
            hidepanel();
            upp.walk = false;
            swing.hit = false;
        }
        else if (ply.Alive && !doit)
        {
            showpanel();
            ply.controller = true;
        }
    }
}
