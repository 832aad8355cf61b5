using UnityEngine;

//------------바람의 소용돌이--------------//
public class Skill_WW : StateMachineBehaviour
{
	MovementController ply;
	AudioClip sw;
	AudioSource ss;
	bool hit;

    void Awake()
    {
		ply = GameObject.Find("Player1").GetComponent<MovementController>();
		ss = GameObject.Find("ETC_Sound").GetComponent<AudioSource>();
		sw = Resources.Load<AudioClip>("sound_skill2");
    }

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The earliest window of the four, at 0.2 to 0.3. hit makes it run once and is set even
        // without enough Pp, so the cast still ends.
        if (stateInfo.normalizedTime >= 0.2f && stateInfo.normalizedTime <= 0.3f && hit == false)
		{
			hit = true;
			if (ply.Pp >= 60)
			{
				ss.clip = sw;
				ss.Play();
				ply.Skill0 = GameObject.Find("Skill2");
			    ply.windwhirl = true;
			    ply.throwit = true;
				ply.PlayerDamage = ply.PlayerDamage *2 + (ply.PlayerDamage / 2);
			    ply.Pp -= 60;
		    }
		}
		// Clears the windwhirl flag, ends casting and sends Hit. It only runs after the trigger
		// window set hit.
		if (stateInfo.normalizedTime >= 0.9f && stateInfo.normalizedTime <= 1f && hit)
		{
		    ply.windwhirl = false;
			
			hit = false;
			ply.NowCasting = false;
			ply.animatorController.SetTrigger("Hit");
		}
    }
    }
