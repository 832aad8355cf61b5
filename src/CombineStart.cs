/*
 * While this state runs, turns each press on the swing pad into a combo trigger, but only while
 * the Combinator state is not playing.
 */
using UnityEngine;

public class CombineStart : StateMachineBehaviour
{
    public Animator animatorController;
    public bool InBattle;
    public bool InBattle2;
    public bool InBattle3;
    private GameObject n;
    private Combinator combinator;
    private PadHit swing;

    private void Awake()
    {
        this.swing = GameObject.Find("SWING_TAP").GetComponent<PadHit>();
        this.n = GameObject.Find("CHARACTER");
        this.animatorController = this.n.GetComponent<Animator>();
        this.combinator = this.animatorController.GetBehaviour<Combinator>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The first press sets swing.combo and fires Combo0, and later presses fire Combo1 until
        // Combinator's exit clears combo. Clearing hit consumes the press, so one press fires one
        // trigger.
        if (this.swing.hit && !this.combinator.playing)
        {
            if (!this.swing.combo)
            {
                animator.SetTrigger("Combo0");
                this.swing.combo = true;
            }
            else
            {
                animator.SetTrigger("Combo1");
            }
            this.swing.hit = false;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
