/*
 * Turns a touch on the walk pad into a facing direction for Player1, and into a dash when that is
 * allowed. While a press is held, Update moves the on-screen pointer with touch t, finds which of
 * eight joint markers lies nearest the pointer, and copies the matching direction marker's
 * rotation onto the player. Walking itself is done by PadUp; this class only sets PadUp's walk
 * flag. Release hides the pointer and the dash marker, parks the pointer on WALKPAD, and clears
 * walk, das and t.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PadSensetive : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    private PadUp upp;
    private MovementController ply;
    private Transform pointer;
    private Vector2 pointerposition;
    private CharacterController ctrl;
    private float mouse_y;
    private float mouse_x;
    private float b;
    private Transform joint_up;
    private Transform joint_down;
    private Transform joint_left;
    private Transform joint_leftup;
    private Transform joint_leftdown;
    private Transform joint_right;
    private Transform joint_rightup;
    private Transform joint_rightdown;
    private Transform dir_up;
    private Transform dir_down;
    private Transform dir_left;
    private Transform dir_right;
    private Transform dir_rightup;
    private Transform dir_rightdown;
    private Transform dir_leftdown;
    private Transform dir_leftup;
    private Transform stock;
    private Transform dash;
    /// <summary>
    /// doit is true between a press and a release on this pad, and Update only acts while it is
    /// set.
    /// </summary>
    public bool doit;
    /// <summary>
    /// das is true on frames where the pointer points up and sits nearer the dash marker than the
    /// up joint, so the player dashes.
    /// </summary>
    public bool das;
    private int t;
    private float up;
    private float down;
    private float left;
    private float leftup;
    private float leftdown;
    private float right;
    private float rightup;
    private float rightdown;
    private string closest;

    private void Awake()
    {
        this.upp = GameObject.Find("UP_TAP").GetComponent<PadUp>();
        this.ply = GameObject.Find("Player1").GetComponent<MovementController>();
        this.pointer = GameObject.Find("FINGER_POINT").transform;
        this.ctrl = this.ply.GetComponent<CharacterController>();
        this.joint_up = GameObject.Find("JOINT_UP").transform;
        this.joint_down = GameObject.Find("JOINT_DOWN").transform;
        this.joint_left = GameObject.Find("JOINT_LEFT").transform;
        this.joint_leftup = GameObject.Find("JOINT_LEFTUP").transform;
        this.joint_leftdown = GameObject.Find("JOINT_LEFTDOWN").transform;
        this.joint_right = GameObject.Find("JOINT_RIGHT").transform;
        this.joint_rightup = GameObject.Find("JOINT_RIGHTUP").transform;
        this.joint_rightdown = GameObject.Find("JOINT_RIGHTDOWN").transform;
        this.dir_up = GameObject.Find("u_dir").transform;
        this.dir_down = GameObject.Find("d_dir").transform;
        this.dir_left = GameObject.Find("l_dir").transform;
        this.dir_right = GameObject.Find("r_dir").transform;
        this.dir_rightup = GameObject.Find("ru_dir").transform;
        this.dir_rightdown = GameObject.Find("rd_dir").transform;
        this.dir_leftdown = GameObject.Find("ld_dir").transform;
        this.dir_leftup = GameObject.Find("lu_dir").transform;
        this.stock = GameObject.Find("WALKPAD").transform;
        this.dash = GameObject.Find("DASH_POINT").transform;
    }

    /// <summary>
    /// Touch count is sampled here. Update reads the last touch (index t - 1), on the assumption
    /// that the newest finger is the one on this pad; t is kept within the touches held then.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        this.doit = true;
        // The pointer is shown and hidden by scaling: 1 here shows it, and 0 in OnPointerUp hides
        // it.
        this.pointer.transform.localScale = new Vector3(1f, 1f, 1f);
        // The dash marker only appears when the player's Action flag is set at the moment of the
        // press.
        if (this.ply.Action)
        {
            this.dash.localScale = new Vector3(1f, 1f, 1f);
        }
        // A press clears Immun, which the teleport in PadSettingsOn sets before it loads the
        // scene.
        if (this.ply.Immun)
        {
            this.ply.Immun = false;
        }
        this.t = 0;
        for (int i = 0; i < Input.touchCount; i++)
        {
            this.t++;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.doit = false;
        this.upp.walk = false;
        this.pointer.transform.localScale = new Vector3(0f, 0f, 0f);
        this.dash.localScale = new Vector3(0f, 0f, 0f);
        this.das = false;
        // Parking the pointer on WALKPAD means the next press starts it from there.
        this.pointer.transform.position = this.stock.position;
        this.t = 0;
    }

    private void Update()
    {
        if (this.doit && Input.touchCount > 0)
        {
            // A finger lifted since the press, or a press with none down, leaves t outside the
            // touches held now.
            this.t = Math.Max(1, Math.Min(this.t, Input.touchCount));
            // dist is measured from the touch to this pad's position in X and Y, and it chooses
            // the behaviour below.
            float dist = Vector2.Distance(Input.GetTouch(this.t - 1).position, this.transform.position);
            this.pointerposition = Input.GetTouch(this.t - 1).position;
            // Within 250 the pointer jumps to the touch. Beyond 250 the mouse axes nudge it
            // instead. At exactly 250 it stays where it was.
            if (dist < 250f)
            {
                this.pointer.transform.position = this.pointerposition;
            }
            else if (dist > 250f)
            {
                this.mouse_x = Input.GetAxis("Mouse X");
                this.mouse_y = Input.GetAxis("Mouse Y");
                this.pointer.transform.Translate(this.mouse_x, this.mouse_y, 0f);
            }
            // dashdist uses the pointer after it has moved this frame.
            float dashdist = Vector2.Distance(this.dash.position, this.pointer.position);
            // Joint distances are refreshed only past 40. The branch at 50 needs dist > 50, which
            // implies dist > 40, so it always reads this frame's values.
            if (dist > 40f)
            {
                this.up = Vector2.Distance(this.joint_up.position, this.pointer.position);
                this.down = Vector2.Distance(this.joint_down.position, this.pointer.position);
                this.left = Vector2.Distance(this.joint_left.position, this.pointer.position);
                this.leftup = Vector2.Distance(this.joint_leftup.position, this.pointer.position);
                this.leftdown = Vector2.Distance(this.joint_leftdown.position, this.pointer.position);
                this.right = Vector2.Distance(this.joint_right.position, this.pointer.position);
                this.rightup = Vector2.Distance(this.joint_rightup.position, this.pointer.position);
                this.rightdown = Vector2.Distance(this.joint_rightdown.position, this.pointer.position);
                // Past 40 the player starts walking, even between 40 and 50, where the facing is
                // left unchanged.
                this.upp.walk = true;
            }
            if (dist > 50f)
            {
                this.das = false;
                // Each branch needs its joint strictly nearer than all seven others. On a tie for
                // nearest, no branch runs and the rotation stays as it was; e.g. up at 30 and
                // right at 30, with the rest larger, turns nothing.
                if (this.up < this.down && this.up < this.left && this.up < this.right && this.up < this.leftup && this.up < this.rightup && this.up < this.leftdown && this.up < this.rightdown)
                {
                    this.ctrl.transform.rotation = this.dir_up.rotation;
                    // Only the up direction can dash. It needs the pointer closer to the dash
                    // marker than to the up joint, Action set and no wall from PadUp. The speed is
                    // passive_skills[1] * 1.5 + 5 per second, so a value of 2 gives 8.
                    if (dashdist < this.up && this.ply.Action && !this.upp.wall)
                    {
                        this.ctrl.transform.Translate(0f, 0f, (this.ply.passive_skills[1] * 1.5f + 5f) * Time.deltaTime);
                        this.das = true;
                    }
                    else
                    {
                        this.das = false;
                    }
                }
                else if (this.down < this.up && this.down < this.left && this.down < this.right && this.down < this.leftup && this.down < this.rightup && this.down < this.leftdown && this.down < this.rightdown)
                {
                    this.ctrl.transform.rotation = this.dir_down.rotation;
                }
                else if (this.left < this.up && this.left < this.down && this.left < this.right && this.left < this.leftup && this.left < this.rightup && this.left < this.leftdown && this.left < this.rightdown)
                {
                    this.ctrl.transform.rotation = this.dir_left.rotation;
                }
                else if (this.right < this.up && this.right < this.down && this.left > this.right && this.right < this.leftup && this.right < this.rightup && this.right < this.leftdown && this.right < this.rightdown)
                {
                    this.ctrl.transform.rotation = this.dir_right.rotation;
                }
                else if (this.rightup < this.up && this.rightup < this.down && this.rightup < this.left && this.rightup < this.leftup && this.rightup < this.right && this.rightup < this.leftdown && this.rightup < this.rightdown)
                {
                    this.ctrl.transform.rotation = this.dir_rightup.rotation;
                    this.das = false;
                }
                else if (this.rightdown < this.up && this.rightdown < this.down && this.rightdown < this.left && this.rightdown < this.leftup && this.rightdown < this.right && this.rightdown < this.leftdown && this.rightdown < this.rightup)
                {
                    this.ctrl.transform.rotation = this.dir_rightdown.rotation;
                }
                else if (this.leftdown < this.up && this.leftdown < this.down && this.leftdown < this.left && this.leftdown < this.leftup && this.leftdown < this.right && this.leftdown < this.rightdown && this.leftdown < this.rightup)
                {
                    this.ctrl.transform.rotation = this.dir_leftdown.rotation;
                }
                else if (this.leftup < this.up && this.leftup < this.down && this.leftup < this.left && this.leftup < this.leftdown && this.leftup < this.right && this.leftup < this.rightdown && this.leftup < this.rightup)
                {
                    this.ctrl.transform.rotation = this.dir_leftup.rotation;
                    this.das = false;
                }
                // A wall reported by PadUp stops walking for this frame. Between 40 and 50 this
                // check is not reached, so walk stays set there.
                if (this.upp.wall)
                {
                    this.upp.walk = false;
                }
            }
        }
        else
        {
            this.t = 0;
        }
        // A dead player ends the press even while the finger stays down, so Update does nothing
        // until the next press.
        if (!this.ply.Alive)
        {
            this.doit = false;
            this.t = 0;
        }
    }
}
