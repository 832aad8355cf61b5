using UnityEngine;

//------------용 베기----------//
public class Skill_DRC : StateMachineBehaviour
{
	MovementController ply;
	AudioClip sw;
	AudioSource ss;
	bool hit;

    void Awake()
    {
		ply = GameObject.Find("Player1").GetComponent<MovementController>();
		ss = GameObject.Find("ETC_Sound").GetComponent<AudioSource>();
		sw = Resources.Load<AudioClip>("sound_skill3");
    }

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // hit makes the cost and damage boost apply at most once in the 0.7 to 0.8 window, even
        // over many frames. hit is still set when Pp is short, so the end-of-state reset runs
        // either way.
        if (stateInfo.normalizedTime >= 0.7f && stateInfo.normalizedTime <= 0.8f && hit == false)
		{
			hit = true;
			if (ply.Pp >= 100)
			{
				ss.clip = sw;
				ss.Play();
				ply.Skill0 = GameObject.Find("Skill3");
			    ply.dragoncut = true;
				
			    ply.throwit = true;
				ply.PlayerDamage *= 4;
			    ply.Pp -= 100;
		    }
		}
		// Ends the cast and sends the Hit trigger. This only runs if the window above was reached,
		// because it needs hit to be set.
		if (stateInfo.normalizedTime >= 0.9f && stateInfo.normalizedTime <= 1f && hit)
		{
		    ply.dragoncut = false;
			
			hit = false;
			ply.NowCasting = false;
			ply.animatorController.SetTrigger("Hit");
		}
    }
}
