/*
 * Animation state hook. It sets the public hitable flag inside the 50% to 60% part of the state,
 * but only after some earlier pass reached 80% or more. Entering the state clears the flag.
 */
using UnityEngine;

public class HitController : StateMachineBehaviour
{

    public bool hitable = false;

    /// <summary>
    /// Nothing here sets this back to false, so once it is set it stays set.
    /// </summary>
    bool canhit = false;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        hitable = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (stateInfo.normalizedTime >= .5f && stateInfo.normalizedTime <= .6f && hitable == false && canhit==true)
        {
            hitable = true;
            Debug.Log("Hİt");
        }

        if (stateInfo.normalizedTime >= .8f && stateInfo.normalizedTime <= 1f) 
        {
            canhit = true;
        }
       
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
