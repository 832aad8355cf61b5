/*
 * Lets a clicked skill icon be placed into one of four skill slots, each mirrored by a cast image.
 * Awake caches the slot and cast images and hooks Choose to the icon's button. Choose reads the
 * slot picked earlier on the shared Skillset panel, acts only while that panel is activated, and
 * always clears the panel's activated flag afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

//--------스킬 슬롯에 스킬 저장-------//
//--------설정을 통해 온 정보를 토대로__구현---------//
public class SkillData : MonoBehaviour
{
	public Sprite skillcode;
	Skillset set;
	/// <summary>
	/// s1 to s4 are the SKILL_ slot images and c1 to c4 the matching CAST_ images; every write in
	/// Choose touches a pair, so both always show the same sprite.
	/// </summary>
	Image s1, s2, s3, s4, c1, c2, c3, c4;
    void Awake()
    {
		skillcode = this.gameObject.GetComponent<Image>().sprite;
		set = GameObject.Find("SKILL_Panel").GetComponent<Skillset>();
		this.gameObject.GetComponent<Button>().onClick.AddListener(Choose);
		s1 = GameObject.Find("SKILL_1").GetComponent<Image>();
		s2 = GameObject.Find("SKILL_2").GetComponent<Image>();
		s3 = GameObject.Find("SKILL_3").GetComponent<Image>();
		s4 = GameObject.Find("SKILL_4").GetComponent<Image>();
		c1 = GameObject.Find("CAST_1").GetComponent<Image>();
		c2 = GameObject.Find("CAST_2").GetComponent<Image>();
		c3 = GameObject.Find("CAST_3").GetComponent<Image>();
		c4 = GameObject.Find("CAST_4").GetComponent<Image>();
    }

	void Choose()
	{
		set.selectedskill = this.gameObject.GetComponent<Image>().sprite;
		// Icons with any of these sprite names are never placed, but the click still ends the
		// selection through the last line.
		if (set.activated && set.selectedskill.name != "skill_locked" && set.selectedskill.name != "skill_selfcare" && set.selectedskill.name != "skill_agile" && set.selectedskill.name != "skill_stainless" && set.selectedskill.name != "skill_devoted" && set.selectedskill.name != "skill_immune" && set.selectedskill.name != "skill_boulder" && set.selectedskill.name != "skill_executioner")
		{
			// Clears the first slot already showing this skill, matched by sprite name, so a skill
			// sits in one slot only; moving it from slot 3 to slot 1 resets SKILL_3 and CAST_3 to
			// the blank panel before slot 1 is filled.
			if (set.selectedskill.name == s1.sprite.name)
			{
				s1.sprite = Resources.Load<Sprite>("classicpanel");
				c1.sprite = Resources.Load<Sprite>("classicpanel");
			}
			else if (set.selectedskill.name == s2.sprite.name)
			{
				s2.sprite = Resources.Load<Sprite>("classicpanel");
				c2.sprite = Resources.Load<Sprite>("classicpanel");
			}
			else if (set.selectedskill.name == s3.sprite.name)
			{
				s3.sprite = Resources.Load<Sprite>("classicpanel");
				c3.sprite = Resources.Load<Sprite>("classicpanel");
			}
			else if (set.selectedskill.name == s4.sprite.name)
			{
				s4.sprite = Resources.Load<Sprite>("classicpanel");
				c4.sprite = Resources.Load<Sprite>("classicpanel");
			}

			// Runs after the clearing step, so choosing the slot that already holds this skill
			// clears it and then refills it unchanged; a selectedslot matching none of the four
			// only removes the skill.
			if (set.selectedslot == GameObject.Find("SKILL_1"))
			{
		    	s1.sprite = set.selectedskill;
				c1.sprite = set.selectedskill;
			}
			else if (set.selectedslot == GameObject.Find("SKILL_2"))
			{
				s2.sprite = set.selectedskill;
				c2.sprite = set.selectedskill;
			}
			else if (set.selectedslot == GameObject.Find("SKILL_3"))
			{
				s3.sprite = set.selectedskill;
				c3.sprite = set.selectedskill;
			}
			else if (set.selectedslot == GameObject.Find("SKILL_4"))
			{
				s4.sprite = set.selectedskill;
				c4.sprite = set.selectedskill;
			}
		}
		set.activated = false;
	}
}
