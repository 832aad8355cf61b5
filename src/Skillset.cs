/*
 * Runs a skill panel. While its object is at unit scale, Update shows a description and a state
 * for the sprite held in selectedskill. When the panel is scaled to zero, the selection is
 * dropped. Awake finds the panel's texts and buttons by name and wires up the exit button, four
 * skill-slot buttons and four cast buttons. A cast click stores its button's sprite name in
 * skillcode and its button number in cast, then calls MagicFilter. MagicFilter checks the player's
 * PP against that skill's cost, fires the Charge trigger and starts the skill's cooldown
 * coroutine, which reads cast to pick the COOLDOWN_<n> overlay it animates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Skillset : MonoBehaviour {

    /// <summary>
    /// Player component found in Awake. Cast clicks go ahead only while its Action flag is true,
    /// and MagicFilter reads its Pp and animatorController.
    /// </summary>
    MovementController ply;

    Text Desc;
    Text State;

    Button exit;

    /// <summary>
    /// Update sets this whenever selectedskill is non-null while the panel is open. It is public,
    /// so other code can set it too. It is cleared together with selectedskill when the panel is
    /// hidden.
    /// </summary>
    public bool selected;
    public Sprite selectedskill;

    /// <summary>
    /// Act1 to Act4 set this only while it is false. So the first slot clicked fills selectedslot,
    /// and later slot clicks change nothing while the flag stays true.
    /// </summary>
    public bool activated;
    public GameObject selectedslot;
    Button Slot1;
    Button Slot2;
    Button Slot3;
    Button Slot4;

    /// <summary>
    /// Button number (1 to 4) of the latest cast click. Each cooldown coroutine copies it on its
    /// first step, before its first wait.
    /// </summary>
    int cast;
    GameObject Cast1;
    GameObject Cast2;
    GameObject Cast3;
    GameObject Cast4;

    Text ct;
    Text ct2;
    Text ct3;
    Text ct4;

    /// <summary>
    /// Each cooldown coroutine keeps its own overlay, image and text references (cc/ci/ct,
    /// cc2/ci2/ct2 and so on). This way cooldowns of different skills running at the same time
    /// don't overwrite each other's targets.
    /// </summary>
    GameObject cc;
    GameObject cc2;
    GameObject cc3;
    GameObject cc4;

    Image ci;
    Image ci2;
    Image ci3;
    Image ci4;

    /// <summary>
    /// Sprite name of the cast button last clicked. MagicFilter compares it against the four active
    /// skill names.
    /// </summary>
    public string skillcode;

    void Awake()
    {
        // GameObject.Find returns only active objects with exactly these names, so the player and
        // every panel element must be active when Awake runs.
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        Desc = GameObject.Find("SKILL_DESC").GetComponent<Text>();
        State = GameObject.Find("SKILL_STATE").GetComponent<Text>();
        exit = GameObject.Find("SKILL_EXIT").GetComponent<Button>();
        exit.onClick.AddListener(Exitmenu);

        Slot1 = GameObject.Find("SKILL_1").GetComponent<Button>();
        Slot1.onClick.AddListener(Act1);
        Slot2 = GameObject.Find("SKILL_2").GetComponent<Button>();
        Slot2.onClick.AddListener(Act2);
        Slot3 = GameObject.Find("SKILL_3").GetComponent<Button>();
        Slot3.onClick.AddListener(Act3);
        Slot4 = GameObject.Find("SKILL_4").GetComponent<Button>();
        Slot4.onClick.AddListener(Act4);

        // The cast buttons are kept as GameObjects because s1 to s4 read each one's Image sprite
        // on every click. Changing a button's sprite changes which skill it casts.
        Cast1 = GameObject.Find("CAST_1");
        Cast2 = GameObject.Find("CAST_2");
        Cast3 = GameObject.Find("CAST_3");
        Cast4 = GameObject.Find("CAST_4");

        Cast1.GetComponent<Button>().onClick.AddListener(s1);
        Cast2.GetComponent<Button>().onClick.AddListener(s2);
        Cast3.GetComponent<Button>().onClick.AddListener(s3);
        Cast4.GetComponent<Button>().onClick.AddListener(s4);
    }

    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The panel is opened and closed by scale, not by activation. (1,1,1) means open, and any
        // other scale takes the else branch.
        if (gameObject.transform.localScale == new Vector3(1,1,1))
        {
            if (selectedskill != null) { selected = true; }
            // The texts are rewritten every frame from the sprite name. A name that matches no
            // branch leaves the last written description and state in place.
            if (!selected)
            {
                Desc.text = null;
                State.text = null;
            }
            else if (selectedskill.name == "skill_wildslash")
            {
                Desc.text = "Wild Slash : Throws a blue cut that can slice anything into half, deals x1.5 damage( 20 PP ) ";
                State.text = "Active";
            }
            else if (selectedskill.name == "skill_dragoncut")
            {
                Desc.text = "Dranado : Swing technique that was used by dragons at ancient times, creates a tornado, x4 damage ( 100 PP ) ";
                State.text = "Active";
            }
            else if (selectedskill.name == "skill_windwhirl")
            {
                Desc.text = "Windwhirl : Effective type of attack, most warriors are using it to create some 'self-space' in mid-battle. x2.5 damage ( 60 PP ) ";
                State.text = "Active";
            }
            else if (selectedskill.name == "skill_uppercut")
            {
                Desc.text = "Uppercut : Rising through air leaves you such wide space in order to swing your weapon with maximum efficiency. Deals 2x damage ( 40 PP ) ";
                State.text = "Active";
            }
            else if (selectedskill.name == "skill_pierce")
            {
                Desc.text = "Stake : Poking your enemy with your weapon. Has a change to make a critical x4 hit or failure with only dealing 0.25x damage ( 120 PP ) ";
                State.text = "Active";
            }
            else if (selectedskill.name == "skill_berserk")
            {
                Desc.text = "Berserk : Fills you up with hate and anger, May cause health loss, yet increases damage and general speed for 10 seconds ( 150 PP ) ";
                State.text = "Active";
            }
            else if (selectedskill.name == "skill_call")
            {
                Desc.text = "Call : Puts enemies into deep and mind-shredding fear, Casts 'weakness' debuff on enemies( 250 PP ) ";
                State.text = "Active";
            }
            else if (selectedskill.name == "skill_selfcare")
            {
                Desc.text = "Selfcare : Thanks to the person who taught you how to self-care, your vitality increased permanently. ( +%20 HP ) ";
                // From here on, matching skills are shown as Passive. Only the final branch,
                // skill_locked, shows Locked.
                State.text = "Passive";
            }
            else if (selectedskill.name == "skill_agile")
            {
                Desc.text = "Agile : You feel like a wild dog. Your movement speed got faster than ever. ( +%25 SPD ) ";
                State.text = "Passive";
            }
            else if (selectedskill.name == "skill_stainless")
            {
                Desc.text = "Stainless : This knowledge about armor's proper usage may save your life. Best offense is a good defense. ( +5 DEF ) ";
                State.text = "Passive";
            }
            else if (selectedskill.name == "skill_devoted")
            {
                Desc.text = "Devoted : Roots of the real force lies under sacred powers of holy beings. ( +%20 PP ) ";
                State.text = "Passive";
            }
            else if (selectedskill.name == "skill_immune")
            {
                Desc.text = "Immune : With this true approach, sicknesses won't last long. ( -%50 DEBUFF DURATION ) ";
                State.text = "Passive";
            }
            else if (selectedskill.name == "skill_boulder")
            {
                Desc.text = "Boulder : Also called as Knight's Stance, you won't get stunned in the middle of battle ( ENDURANCE )  ";
                State.text = "Passive";
            }
            else if (selectedskill.name == "skill_executioner")
            {
                Desc.text = "Executioner : A final step of glaive mastery, execute your enemies that are under %10 HP. ( 1-HIT-KILL to rivals under %10 HP )  ";
                State.text = "Passive";
            }
            else if (selectedskill.name == "skill_locked")
            {
                Desc.text = "This skill is not available yet, you need to find it's quest so as to unlock it ! ";
                State.text = "Locked";
            }
        }
        else
        {
            // Closing the panel clears both fields, so it reopens with an empty description and
            // state.
            selected = false;
            selectedskill = null;
        }
	}

    /// <summary>
    /// Example: unlockskill("Berserk") puts the sprite loaded from Resources as "skill_berserk"
    /// onto the Image of the object named SKILL_Berserk. The object lookup keeps sname's case,
    /// while the resource name is lowercased.
    /// </summary>
    public void unlockskill(string sname)
    {
        GameObject.Find("SKILL_"+sname).GetComponent<Image>().sprite = Resources.Load<Sprite>("skill_"+sname.ToLower());
    }

    void Exitmenu()
    {
        // Zero scale hides the panel but leaves it active, so its Update keeps running and takes
        // the branch that clears the selection.
        gameObject.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Act1 to Act4 differ only in the slot object name they look up.
    /// </summary>
    void Act1()
    {
        if (!activated)
        {
            activated = true;
            selectedslot = GameObject.Find("SKILL_1");
        }
    }
    void Act2()
    {
        if (!activated)
        {
            activated = true;
            selectedslot = GameObject.Find("SKILL_2");
        }
    }
    void Act3()
    {
        if (!activated)
        {
            activated = true;
            selectedslot = GameObject.Find("SKILL_3");
        }
    }
    void Act4()
    {
        if (!activated)
        {
            activated = true;
            selectedslot = GameObject.Find("SKILL_4");
        }
    }
    /// <summary>
    /// The click does nothing unless ply.Action is true. The order matters: skillcode and cast are
    /// set before MagicFilter reads them.
    /// </summary>
    void s1()
    {
        if (ply.Action)
        {
            skillcode = Cast1.GetComponent<Image>().sprite.name;
            // cast records which button fired so the cooldown coroutine can find COOLDOWN_<n>.
            cast = 1;
            MagicFilter();
        }
    }

    void s2()
    {
        if (ply.Action)
        {
            skillcode = Cast2.GetComponent<Image>().sprite.name;
            cast = 2;
            MagicFilter();
        }
    }

    void s3()
    {
        if (ply.Action)
        {
            skillcode = Cast3.GetComponent<Image>().sprite.name;
            cast = 3;
            MagicFilter();
        }
    }

    void s4()
    {
        if (ply.Action)
        {
            skillcode = Cast4.GetComponent<Image>().sprite.name;
            cast = 4;
            MagicFilter();
        }
    }

    void MagicFilter()
    {
        // Only these four names start anything. Passive and locked names fall through with no
        // effect. Each cost check uses >=, so with exactly 20 PP Wild Slash still fires.
        if(skillcode == "skill_wildslash" || skillcode == "skill_windwhirl" || skillcode == "skill_dragoncut" || skillcode == "skill_uppercut")
        {
            if (skillcode == "skill_wildslash" && ply.Pp >= 20)
            {
                ply.animatorController.SetTrigger("Charge");
                // Cooldown lengths are 5 s for wildslash, 7 s for windwhirl, 9 s for dragoncut and
                // 6 s for uppercut. Each skill uses its own coroutine and field set.
                StartCoroutine(cooldown(5.0f));
            }
            if (skillcode == "skill_windwhirl" && ply.Pp >= 60)
            {
                ply.animatorController.SetTrigger("Charge");
                StartCoroutine(cooldown2(7.0f));
            }
            if (skillcode == "skill_dragoncut" && ply.Pp >= 100)
            {
                ply.animatorController.SetTrigger("Charge");
                StartCoroutine(cooldown3(9.0f));
            }
            if (skillcode == "skill_uppercut" && ply.Pp >= 40)
            {
                ply.animatorController.SetTrigger("Charge");
                StartCoroutine(cooldown4(6.0f));
            }
        }
    }

    IEnumerator cooldown(float sec)
    {
        // Copying cast before the first yield pins the slot number. A different cast click during
        // the wait changes cast but not this coroutine's slot.
        int slot = cast;
        yield return new WaitForSeconds(1.0f);
        cc = GameObject.Find("COOLDOWN_" + slot);
        ci = cc.GetComponent<Image>();
        // The COOLDOWN object's first child must carry a Text component; the countdown is written
        // there.
        ct = cc.transform.GetChild(0).GetComponent<Text>();
        cc.transform.localScale = new Vector3(1, 1, 1);
        ct.text = sec.ToString();
        ci.fillAmount = 1;
        // Trace for sec 5: one second after the cast the overlay shows "5" with fill 1. Over the
        // next seconds it shows 4, 3, 2, 1 with fill 0.8, 0.6, 0.4, 0.2. Then i reaches 0 and the
        // loop ends, and one second later, six seconds after the cast, the overlay is hidden.
        float i = sec - 1.0f;
        while (i > 0.0f)
        {
            yield return new WaitForSeconds(1.0f);
            ct.text = i.ToString();
            ci.fillAmount = i/sec;
            i--;
        }

        yield return new WaitForSeconds(1.0f);
        cc.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Same countdown as cooldown, using the cc2/ci2/ct2 fields. MagicFilter starts it for
    /// windwhirl.
    /// </summary>
    IEnumerator cooldown2(float sec)
    {
        int slot = cast;
        yield return new WaitForSeconds(1.0f);
        cc2 = GameObject.Find("COOLDOWN_" + slot);
        ci2 = cc2.GetComponent<Image>();
        ct2 = cc2.transform.GetChild(0).GetComponent<Text>();
        cc2.transform.localScale = new Vector3(1, 1, 1);
        ct2.text = sec.ToString();
        ci2.fillAmount = 1;
        float i = sec - 1.0f;
        while (i > 0.0f)
        {
            yield return new WaitForSeconds(1.0f);
            ct2.text = i.ToString();
            ci2.fillAmount = i / sec;
            i--;
        }

        yield return new WaitForSeconds(1.0f);
        cc2.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Same countdown using the cc3/ci3/ct3 fields, started for dragoncut.
    /// </summary>
    IEnumerator cooldown3(float sec)
    {
        int slot = cast;
        yield return new WaitForSeconds(1.0f);
        cc3 = GameObject.Find("COOLDOWN_" + slot);
        ci3 = cc3.GetComponent<Image>();
        ct3 = cc3.transform.GetChild(0).GetComponent<Text>();
        cc3.transform.localScale = new Vector3(1, 1, 1);
        ct3.text = sec.ToString();
        ci3.fillAmount = 1;
        float i = sec - 1.0f;
        while (i > 0.0f)
        {
            yield return new WaitForSeconds(1.0f);
            ct3.text = i.ToString();
            ci3.fillAmount = i / sec;
            i--;
        }

        yield return new WaitForSeconds(1.0f);
        cc3.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Same countdown using the cc4/ci4/ct4 fields, started for uppercut.
    /// </summary>
    IEnumerator cooldown4(float sec)
    {
        int slot = cast;
        yield return new WaitForSeconds(1.0f);
        cc4 = GameObject.Find("COOLDOWN_" + slot);
        ci4 = cc4.GetComponent<Image>();
        ct4 = cc4.transform.GetChild(0).GetComponent<Text>();
        cc4.transform.localScale = new Vector3(1, 1, 1);
        ct4.text = sec.ToString();
        ci4.fillAmount = 1;
        float i = sec - 1.0f;
        while (i > 0.0f)
        {
            yield return new WaitForSeconds(1.0f);
            ct4.text = i.ToString();
            ci4.fillAmount = i / sec;
            i--;
        }

        yield return new WaitForSeconds(1.0f);
        cc4.transform.localScale = new Vector3(0, 0, 0);
    }
}
