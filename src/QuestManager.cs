/*
 * Tracks quest item pickups and the quest panel for Player1. Start finds the side quest item named
 * after questactive, or sets bn to skip side pickups when none exists, and wires the panel
 * buttons. Each physics step checks the player's ground distance to the side item, and to the main
 * item while bh is set. A pickup marks it taken, swaps in its icon and hides it. While the panel
 * is open, kill counts and the completed text are refreshed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    private MovementController ply;
    private Transform ctrl;
    public Transform objec;
    public Transform mainobjec;
    private Button que;
    private Button wind;
    private Button abort;
    public Text dia_side;
    public Text dia_holy;
    public Text mob_side;
    public Text mob_holy;
    public Text complated_side;
    public Image questicon_side;
    public Image questicon_holy;
    public AudioClip tap;
    private AudioSource asource;
    public bool bn;
    public bool bh;
    private bool show_stats;

    private void Awake()
    {
        this.asource = GameObject.Find("PlayerVoice").GetComponent<AudioSource>();
    }

    private void Start()
    {
        this.ply = GameObject.Find("Player1").GetComponent<MovementController>();
        this.ctrl = GameObject.Find("Player1").transform;
        // objec and bn are set only here, from questactive as it was at Start.
        if (GameObject.Find("questitem_" + Convert.ToString(this.ply.questactive)) != null)
        {
            this.objec = GameObject.Find("questitem_" + Convert.ToString(this.ply.questactive)).transform;
        }
        else
        {
            this.bn = true;
        }
        this.que = base.GetComponent<Button>();
        this.que.onClick.AddListener(this.openq);
        this.wind = GameObject.Find("QUEST_PNL_LEAVE").GetComponent<Button>();
        this.wind.onClick.AddListener(this.closeq);
        this.abort = GameObject.Find("QUEST_ABORT").GetComponent<Button>();
        this.abort.onClick.AddListener(this.abortquest);
        this.questicon_side = GameObject.Find("SQI_SLOT").GetComponent<Image>();
        this.questicon_holy = GameObject.Find("HQI_SLOT").GetComponent<Image>();
        this.dia_side = GameObject.Find("SIDE_QUEST_DESC").GetComponent<Text>();
        this.dia_holy = GameObject.Find("MAIN_QUEST_DESC").GetComponent<Text>();
        this.mob_side = GameObject.Find("SIDE_MOB_DESC").GetComponent<Text>();
        this.mob_holy = GameObject.Find("MAIN_MOB_DESC").GetComponent<Text>();
        this.complated_side = GameObject.Find("SIDE_COM_DESC").GetComponent<Text>();
    }

    private void FixedUpdate()
    {
        // Side quests are ids 2 to 16 in state 1, and a pickup moves them to state 2, which the
        // panel shows as completed.
        if (this.ply.questactive > 1 && this.ply.questactive < 17 && this.ply.quest[this.ply.questactive] == 1 && !this.bn)
        {
            float dist = Dizt(this.ctrl.position, this.objec.position);
            // Dizt returns a squared distance, so 16 means within 4 units on the ground plane.
            if (dist < 16f)
            {
                this.ply.quest[this.ply.questactive] = 2;
                this.questicon_side.sprite = Resources.Load<Sprite>("questitem_" + Convert.ToString(this.ply.questactive));
                this.objec.transform.localScale = new Vector3(0f, 0f, 0f);
                this.ply.warn("GOT QUEST ITEM");
            }
        }
        // Main pickups happen only at steps 14 and 23, and mainobjec must be assigned whenever bh
        // is set. bh is cleared on pickup, so the next main pickup needs bh set again.
        if ((this.ply.questmain == 14 || this.ply.questmain == 23) && this.bh)
        {
            float dist = Dizt(this.ctrl.position, this.mainobjec.position);
            if (dist < 16f)
            {
                this.questicon_holy.sprite = Resources.Load<Sprite>("questitem_main_" + Convert.ToString(this.ply.questmain));
                this.mainobjec.transform.localScale = new Vector3(0f, 0f, 0f);
                this.ply.questmain++;
                this.ply.warn("GOT QUEST ITEM");
                this.bh = false;
            }
        }
        if (this.show_stats)
        {
            if (this.ply.questmob_main != 0)
            {
                // A zero count blanks the label instead of showing 0.
                this.mob_holy.text = "Target Killed : " + this.ply.questmob_main;
            }
            else
            {
                this.mob_holy.text = null;
            }
            if (this.ply.questmob_side != 0)
            {
                this.mob_side.text = "Target Killed : " + this.ply.questmob_side;
            }
            else
            {
                this.mob_side.text = null;
            }
            // This return only skips the clearing line below, since it is the last step.
            if (this.ply.quest[this.ply.questactive] == 2)
            {
                this.complated_side.text = "COMPLATED";
                return;
            }
            this.complated_side.text = null;
        }
    }

    private void abortquest()
    {
        this.dia_side.text = "-No Side Quest Yet-";
        if (this.ply.questactive > 1 && this.ply.questactive < 17)
        {
            // Only side quest ids 2 to 16 get the DESTROY image as their icon.
            this.questicon_side.sprite = GameObject.Find("DESTROY").GetComponent<Image>().sprite;
        }
        // After an abort questactive is 0, so the panel then reads quest[0] for the completed
        // text.
        this.ply.quest[this.ply.questactive] = 0;
        this.ply.questactive = 0;
        this.ply.questside = false;
        this.show_stats = false;
    }

    private void openq()
    {
        this.asource.clip = this.tap;
        this.asource.Play();
        GameObject.Find("INVENTORY_Panel").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("SETTING_MENU").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("SKILL_Panel").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("QUEST_Panel").transform.localScale = new Vector3(1f, 1f, 1f);
        // show_stats makes FixedUpdate refresh the panel texts while the panel is open.
        this.show_stats = true;
    }

    private void closeq()
    {
        this.asource.clip = this.tap;
        this.asource.Play();
        GameObject.Find("QUEST_Panel").transform.localScale = new Vector3(0f, 0f, 0f);
        this.show_stats = false;
    }

    /// <summary>
    /// Returns the squared distance in X and Z, ignoring height; e.g. (0,5,0) and (3,0,4) give 9 +
    /// 16 = 25.
    /// </summary>
    private static float Dizt(Vector3 t1, Vector3 t2)
    {
        float d = (t1.x - t2.x) * (t1.x - t2.x) + (t1.z - t2.z) * (t1.z - t2.z);
        if (d < 0f)
        {
            d *= -1f;
        }
        return d;
    }
}
