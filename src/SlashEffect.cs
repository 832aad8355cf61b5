using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectile for the active skills: it stays hidden at zero scale until ply.throwit is set, then
/// launches once per cast, moves, and the endcast coroutine ends the cast.
/// </summary>
public class SlashEffect : MonoBehaviour {

    int queue;
    MovementController ply;
    Transform ctrl;
    bool doit;

    bool close;
    bool fade;

    Transform skill0;
    Transform skill1;
    Transform skill2;
    Transform skill3;

    Transform rang;
    Animation torna;

    bool throw_wild;
    bool throw_tornado;
    bool throw_windwhirl;
    bool throw_cut;


    void Awake()
    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        ctrl = GameObject.Find("Player1").transform;
        skill0 = GameObject.Find("Skill0").transform;
        skill1 = GameObject.Find("Skill1").transform;
        skill2 = GameObject.Find("Skill2").transform;
        skill3 = GameObject.Find("Skill3").transform;
        rang = GameObject.Find("PlayerDamageRange").transform;
        torna = GameObject.Find("player_tornado").GetComponent<Animation>();
    }

    /// <summary>
    /// Any Enemy or EnemyFar hit during a throw gets one skill hit each time it enters the trigger.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (ply.throwit && other.gameObject.CompareTag("Enemy") || ply.throwit && other.gameObject.CompareTag("EnemyFar"))
        {
            MOB m = other.GetComponent<MOB>();
            if (m.Alive && !ply.Immun)
            {
                m.hit = 1;
                // m.skll blocks a second hit coroutine on an enemy already being processed.
                if (!m.skll) { StartCoroutine(m.BeingHit_skill()); }
                // Only windwhirl knocks enemies back.
                if(throw_windwhirl) { m.Knockback(); }
                // Death is checked straight after the hit starts, so an enemy only dies here if
                // its health was already at or below zero.
                if (m.Health <= 0.0f)
                {
                    m.hpText.text = null;
                    m.Alive = false;
                    m.addexp = true;
                    m.refill = true;
                }
            }
        }
    }

	void Update ()
    {
        if (ply.throwit)
        {
            if (ply.windslash && !fade)
            {
                skill0.localScale = new Vector3(1, 1, 1);
            }
            if (ply.uppercut && !fade)
            {
                skill1.localScale = new Vector3(1, 1, 1);
            }
            if (ply.windwhirl && !fade)
            {
                skill2.localScale = new Vector3(1, 1, 1);
            }
            if (ply.dragoncut && !fade)
            {
                skill3.localScale = new Vector3(1, 1, 1);
            }
            // Speeds in units per second along local forward: tornado 10, wild slash 20, uppercut
            // 25; windwhirl stays where it spawned, at the player.
            if (throw_tornado)
            {
                transform.Translate(0,0,10.0f*Time.deltaTime);
                torna.Play("TORNADE");
            }
            if (throw_wild) { transform.Translate(0, 0, 20.0f * Time.deltaTime); }
            if (throw_cut) { transform.Translate(0, 0, 25.0f * Time.deltaTime); }
            close = false;
            // doit makes the setup run once per cast; endcast clears it when the cast ends, so the
            // next throwit starts fresh.
            if (!doit)
            {
                // The projectile is shown again, since the end of the last cast hid it. The facing
                // is copied from PlayerDamageRange around Y only, which keeps the projectile flat.
                transform.localScale = new Vector3(1, 1, 1);
                transform.eulerAngles = new Vector3(0, rang.eulerAngles.y, 0);
                if (ply.windslash)
                {
                    transform.position = rang.position;
                    throw_wild = true;
                    StartCoroutine(fade_wild());
                    // Lifetimes: slash 0.45 s, uppercut 0.5 s, windwhirl 0.35 s, tornado 1 s. Each
                    // visual fade finishes before its endcast ends. For example the slash fades at
                    // 0.25 to 0.35 s, and the cast ends at 0.45 s.
                    StartCoroutine(endcast(0.45f));
                }
                if (ply.uppercut)
                {
                    transform.position = rang.position;
                    throw_cut = true;
                    StartCoroutine(fade_cut());
                    StartCoroutine(endcast(0.5f));
                }
                if (ply.windwhirl)
                {
                    transform.position = ctrl.position;
                    throw_windwhirl = true;
                    StartCoroutine(fade_windwhirl());
                    StartCoroutine(endcast(0.35f));
                }
                if (ply.dragoncut)
                {
                    transform.position = rang.position;
                    throw_tornado = true;
                    StartCoroutine(fade_tornado());
                    StartCoroutine(endcast(1f));
                }
                doit = true;
            }
        }else if(!close)
        {
            // close keeps the zero-scale write to one frame after each cast and lets the fade
            // coroutines skip changing visuals once the cast has ended. Each skill's visual is
            // hidden too, so the next cast shows only its own.
            transform.localScale = new Vector3(0, 0, 0);
            skill0.localScale = skill1.localScale = skill2.localScale = skill3.localScale = new Vector3(0, 0, 0);
            close = true;
        }
	}
    
    /// <summary>
    /// Ends the cast: it clears ply.throwit, every projectile flag and fade. This is the only place
    /// shown that resets throwit.
    /// </summary>
    IEnumerator endcast(float time)
    {
        yield return new WaitForSeconds(time);
        ply.throwit = false;
        throw_wild = false;
        throw_windwhirl = false;
        throw_tornado = false;
        throw_cut = false;
        torna.Stop();
        doit = false;
        fade = false;
    }

    IEnumerator fade_wild()
    {
        yield return new WaitForSeconds(0.25f);
        // From here on, fade stops Update from forcing the effect back to full scale, so the
        // shrink steps below stay visible.
        fade = true;
        if (!close) { skill0.localScale = new Vector3(1, 0.5f, 1); }
        yield return new WaitForSeconds(0.05f);
        if (!close) { skill0.localScale = new Vector3(1, 0.3f, 1); }
        yield return new WaitForSeconds(0.05f);
        if (!close) { skill0.localScale = new Vector3(1, 0.1f, 1); }
        // SetStats runs at the end of each visual, about 0.35 s after a slash cast.
        ply.SetStats();
    }

    IEnumerator fade_tornado()
    {
        // The tornado grows for 0.7 s, then thins on X and Z while keeping its height.
        yield return new WaitForSeconds(0.7f);
        fade = true;
        if (!close) { skill3.localScale = new Vector3(0.5f, 1, 0.5f); }
        yield return new WaitForSeconds(0.1f);
        if (!close) { skill3.localScale = new Vector3(0.3f, 1, 0.3f); }
        yield return new WaitForSeconds(0.1f);
        if (!close) { skill3.localScale = new Vector3(0.1f, 1, 0.1f); }
        ply.SetStats();
    }

    IEnumerator fade_windwhirl()
    {
        yield return new WaitForSeconds(0.15f);
        fade = true;
        // Windwhirl grows outward (1.2, then 1.3, then 1.5) instead of shrinking.
        if (!close) { skill2.localScale = new Vector3(1.2f, 1, 1.2f); }
        yield return new WaitForSeconds(0.05f);
        if (!close) { skill2.localScale = new Vector3(1.3f, 1, 1.3f); }
        yield return new WaitForSeconds(0.05f);
        if (!close) { skill2.localScale = new Vector3(1.5f, 1, 1.5f); }
        ply.SetStats();
    }

    IEnumerator fade_cut()
    {
        yield return new WaitForSeconds(0.25f);
        fade = true;
        if (!close) { skill1.localScale = new Vector3(1, 1, 1); }
        yield return new WaitForSeconds(0.05f);
        if (!close) { skill1.localScale = new Vector3(1, 1, 1); }
        yield return new WaitForSeconds(0.05f);
        if (!close) { skill1.localScale = new Vector3(1, 1, 1); }
        ply.SetStats();
    }
}
