/*
 * Flies this object around a loop of four scene objects named target1 to target4 and plays the
 * "pigeonf" clip every frame. `to` holds the current waypoint's name. Each frame that object is
 * looked up again, the bird turns to face it and moves toward it, and within 1 unit `to` moves on
 * to the next name.
 */
using UnityEngine;

public class StaticBird : MonoBehaviour {

    Animation anim;
    Transform target;
    /// <summary>
    /// The starting waypoint; Start fails at the GameObject.Find line if no object with this name
    /// exists.
    /// </summary>
    string to = "target1";



    // Use this for initialization
    void Start () {

        anim = gameObject.GetComponent<Animation>();
        target = GameObject.Find(to).transform;

    }



    // Update is called once per frame
    void Update () {
        anim.Play("pigeonf");


        if (to == "target1")
        {
            target = GameObject.Find(to).transform;
            // The distance is taken before this frame's move, so the arrival test uses the
            // position the frame started from.
            float dist = Vector3.Distance(target.transform.position, transform.position);


            transform.LookAt(target);
            // This moves 2 units per second along the facing direction. At 60 frames per second
            // each step is about 0.033 units, so the bird enters the 1-unit radius rather than
            // stepping over it.
            transform.position += transform.forward * 2 * Time.deltaTime;

            // The blocks form an else-if chain, so the bird takes one step a frame and heads for
            // the next waypoint from the frame after the switch.
            if (dist < 1)
            {
                to = "target2";
            }


        }



        else if (to == "target2")
        {
            target = GameObject.Find(to).transform;
            float dist = Vector3.Distance(target.transform.position, transform.position);


            transform.LookAt(target);
            transform.position += transform.forward * 2 * Time.deltaTime;

            if (dist < 1)
            {
                to = "target3";
            }


        }


        else if (to == "target3")
        {
            target = GameObject.Find(to).transform;
            float dist = Vector3.Distance(target.transform.position, transform.position);


            transform.LookAt(target);
            transform.position += transform.forward * 2 * Time.deltaTime;

            if (dist < 1)
            {
                to = "target4";
            }


        }


        else if (to == "target4")
        {
            target = GameObject.Find(to).transform;
            float dist = Vector3.Distance(target.transform.position, transform.position);


            transform.LookAt(target);
            transform.position += transform.forward * 2 * Time.deltaTime;

            if (dist < 1)
            {
                // Reaching target4 wraps the loop back to target1, so the route repeats with no
                // end.
                to = "target1";
            }


        }



    }
}
