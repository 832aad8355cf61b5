/*
 * Takes control away from the Player1 MovementController while this animator state plays and gives
 * it back on exit, setting the IDLE bool to the opposite of the player's Action flag.
 */
using UnityEngine;

public class Hit : StateMachineBehaviour {

    GameObject n;
    MovementController ply;


    private void Awake()
    {
        n = GameObject.Find("Player1");
        ply = n.GetComponent<MovementController>();
    }


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ply.controller = false;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ply.controller = true;
        if (ply.Action)
        {
            // The two branches cover both values of Action, so IDLE always ends up as !Action.
            ply.animatorController.SetBool("IDLE", false);
        }
        else if (!ply.Action)
        {
            ply.animatorController.SetBool("IDLE", true);
        }
    }
    

}
