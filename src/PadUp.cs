/*
 * Moves Player1 forward while walk is set, either by a press on this control or by PadSensetive,
 * and handles the potion buttons. FixedUpdate saves the position and Update saves the height, then
 * LateUpdate compares them. If the player rose by 0.01 or more, or wall is set, LateUpdate marks a
 * wall and snaps back, unless wallbreaker or fullfree is set. Potion counts live in the two Text
 * labels.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PadUp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public bool walk;
    private MovementController ply;
    private CharacterController ctrl;
    public AudioClip stepp;
    public AudioClip drink;
    private AudioSource osu;
    private bool da;
    private Text hpots;
    private Text ppots;
    private float start_y;
    private float end_y;
    public bool wall;
    public bool wallbreaker;
    public bool fullfree;
    private Vector3 last_pos;

    private void Awake()
    {
        this.ply = GameObject.Find("Player1").GetComponent<MovementController>();
        this.ctrl = GameObject.Find("Player1").GetComponent<CharacterController>();
        this.osu = GameObject.Find("WalkSound").GetComponent<AudioSource>();
        Button hpButton = GameObject.Find("CAST_POTIONHP").GetComponent<Button>();
        hpButton.onClick.AddListener(this.addhp);
        this.hpots = GameObject.Find("POTIONHP_COUNT").GetComponent<Text>();
        Button ppButton = GameObject.Find("CAST_POTIONPP").GetComponent<Button>();
        ppButton.onClick.AddListener(this.addpp);
        this.ppots = GameObject.Find("POTIONPP_COUNT").GetComponent<Text>();
    }

    private void Start()
    {
        // The labels hold the starting counts and must read as integers, or Convert.ToInt32
        // throws.
        this.ply.hp_pot = Convert.ToInt32(this.hpots.text);
        this.ply.pp_pot = Convert.ToInt32(this.ppots.text);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.walk = true;
        if (!this.ply.Alive)
        {
            this.walk = false;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        this.walk = false;
    }

    private void FixedUpdate()
    {
        // last_pos comes from the latest physics step, which may be a frame or more behind the
        // current position.
        this.last_pos = this.ctrl.transform.position;
    }

    private void Update()
    {
        if (this.walk)
        {
            this.start_y = this.ctrl.transform.position.y;
        }
    }

    private void LateUpdate()
    {
        if (this.walk)
        {
            this.end_y = this.ctrl.transform.position.y;
            // The rise is whatever moved the player between Update and LateUpdate this frame; e.g.
            // a start of 1.00 and an end of 1.02 gives 0.02, which counts as a wall.
            if (this.end_y - this.start_y < 0.01f && !this.wall || this.wallbreaker || this.fullfree)
            {
                // The speed per second is (passive_skills[1] * 2 + 8.5) * speed, so a skill of 1
                // and a speed of 1 give 10.5.
                this.ctrl.transform.Translate(0f, 0f, (this.ply.passive_skills[1] * 2 + 8.5f) * Time.deltaTime * this.ply.speed);
            }
            else
            {
                this.wall = true;
                this.ctrl.transform.position = this.last_pos;
            }
            // StartCoroutine runs wlk up to its first yield at once, so da is set before the next
            // frame and only one step loop runs at a time.
            if (!this.da)
            {
                base.StartCoroutine(this.wlk());
            }
        }
    }

    private IEnumerator wlk()
    {
        if (!this.da)
        {
            this.osu.clip = this.stepp;
            this.osu.Play();
            this.da = true;
        }
        yield return new WaitForSeconds(0.38f);
        this.da = false;
        // wall stays set until the step sound's wait ends, up to 0.38 seconds, and blocks walking
        // for that long.
        this.wall = false;
    }

    private void addhp()
    {
        if (this.ply.Hp < this.ply.MaxHp && this.ply.Alive)
        {
            this.ply.hp_pot = Convert.ToInt32(this.hpots.text);
            if (this.ply.hp_pot > 0)
            {
                this.osu.clip = this.drink;
                this.osu.Play();
                this.ply.hp_pot--;
                // Adds 40% of MaxHp, rounded to the nearest integer, then clamps to MaxHp; e.g.
                // with MaxHp 101 it adds 40, so Hp 90 becomes 101 rather than 130.
                this.ply.Hp += Convert.ToInt32(this.ply.MaxHp * 0.4f);
                if (this.ply.Hp > this.ply.MaxHp)
                {
                    this.ply.Hp = this.ply.MaxHp;
                }
            }
            this.hpots.text = Convert.ToString(this.ply.hp_pot);
            return;
        }
        this.ply.mind("FULL ");
    }

    private void addpp()
    {
        if (this.ply.Pp < this.ply.MaxPp && this.ply.Alive)
        {
            this.ply.pp_pot = Convert.ToInt32(this.ppots.text);
            if (this.ply.pp_pot > 0)
            {
                this.osu.clip = this.drink;
                this.osu.Play();
                this.ply.pp_pot--;
                // Works like addhp but with 30% of MaxPp, so MaxPp 50 adds 15.
                this.ply.Pp += Convert.ToInt32(this.ply.MaxPp * 0.3f);
                if (this.ply.Pp > this.ply.MaxPp)
                {
                    this.ply.Pp = this.ply.MaxPp;
                }
            }
            this.ppots.text = Convert.ToString(this.ply.pp_pot);
            return;
        }
        this.ply.mind("FULL ");
    }

    public void addhp_potion(int k)
    {
        this.ply.hp_pot = Convert.ToInt32(this.hpots.text);
        // Each of the k additions is capped at 9; e.g. 7 with k of 5 ends at 9, and k of 0 or
        // below changes nothing.
        for (int i = 0; i < k; i++)
        {
            if (this.ply.hp_pot < 9)
            {
                this.ply.hp_pot++;
            }
        }
        this.hpots.text = Convert.ToString(this.ply.hp_pot);
    }

    public void addpp_potion(int k)
    {
        this.ply.pp_pot = Convert.ToInt32(this.ppots.text);
        for (int i = 0; i < k; i++)
        {
            if (this.ply.pp_pot < 9)
            {
                this.ply.pp_pot++;
            }
        }
        this.ppots.text = Convert.ToString(this.ply.pp_pot);
    }

    public void checkpots()
    {
        // Copies the counts the other way, from the player into the labels.
        this.hpots.text = Convert.ToString(this.ply.hp_pot);
        this.ppots.text = Convert.ToString(this.ply.pp_pot);
    }
}
