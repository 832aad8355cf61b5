using UnityEngine;

//------------------어퍼컷-----------------//
public class Skill_UPC : StateMachineBehaviour
{
	MovementController ply;
	AudioClip sw;
	AudioSource ss;
	bool hit;
    void Awake()
    {
		ply = GameObject.Find("Player1").GetComponent<MovementController>();
		ss = GameObject.Find("ETC_Sound").GetComponent<AudioSource>();
		sw = Resources.Load<AudioClip>("sound_skill0");
    }

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		// hit keeps this once-per-cast at 0.5 to 0.6 and is set even without enough Pp, so the
		// cast still ends at 0.9 to 1.0.
		if (stateInfo.normalizedTime >= 0.5f && stateInfo.normalizedTime <= 0.6f && hit == false)
		{
			hit = true;
			if (ply.Pp >= 40)
			{
				ss.clip = sw;
				ss.Play();
				ply.Skill0 = GameObject.Find("Skill1");
				ply.uppercut = true;
				ply.throwit = true;
				ply.PlayerDamage = ply.PlayerDamage *2;
				ply.Pp -= 40;
		    }
		}
		// Clears the uppercut flag, ends casting and sends Hit. It only runs after the trigger
		// window set hit.
		if (stateInfo.normalizedTime >= 0.9f && stateInfo.normalizedTime <= 1f && hit)
		{
		    ply.uppercut = false;
			hit = false;
			ply.NowCasting = false;
			ply.animatorController.SetTrigger("Hit");
		}
    }
    }
