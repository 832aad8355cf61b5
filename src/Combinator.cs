/*
 * Runs one attack animation state. Entry clears the per-play flags and the player's three InBattle
 * flags. Each update may play the hit clip once and then open the hit window once. Exit closes the
 * window, ends the swing pad's combo when this state's combo flag is set, and sets WalkSD. The
 * playing flag stays true from the first update until exit, and CombineStart reads it to hold back
 * new triggers.
 */
using UnityEngine;

public class Combinator : StateMachineBehaviour
{
    public bool combo;
    public bool playing;
    public bool hitable;
    private bool soun;
    private PadHit swing;
    public AudioClip hett;
    private AudioSource osu;
    private MovementController ply;

    private void Awake()
    {
        this.osu = GameObject.Find("PlayerVoice").GetComponent<AudioSource>();
        this.swing = GameObject.Find("SWING_TAP").GetComponent<PadHit>();
        this.ply = GameObject.Find("Player1").GetComponent<MovementController>();
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        this.hitable = false;
        this.soun = false;
        this.ply.InBattle = false;
        this.ply.InBattle2 = false;
        this.ply.InBattle3 = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        this.playing = true;
        // Both windows are checked frame by frame, so a frame that jumps over one skips it for
        // that play; e.g. normalizedTime going from 0.38 to 0.52 never opens the hit window.
        if (stateInfo.normalizedTime >= 0.1f && stateInfo.normalizedTime <= 0.2f && !this.soun)
        {
            this.osu.clip = this.hett;
            this.osu.Play();
            this.soun = true;
        }
        if (stateInfo.normalizedTime >= 0.4f && stateInfo.normalizedTime <= 0.5f && !this.hitable)
        {
            this.hitable = true;
            this.ply.InBattle = true;
            this.ply.InBattle2 = true;
            this.ply.InBattle3 = true;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (this.combo)
        {
            this.swing.combo = false;
        }
        this.playing = false;
        this.ply.InBattle = false;
        this.ply.InBattle2 = false;
        this.ply.InBattle3 = false;
        animator.SetBool("WalkSD", true);
    }
}
