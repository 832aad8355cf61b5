/*
 * Animator state behaviour for a charge-up state. On entry it maps the selected skill code to a
 * combo trigger name, and near the end of the state's cycle it fires that trigger once on the
 * player's animator. While the state runs, it keeps the UIBLOCK object shown and walking off.
 */
using UnityEngine;

public class Charger : StateMachineBehaviour
{
    private MovementController ply;

    Skillset set;

    bool charge;

    string direction;

    Transform ui;

    PadUp upp;

    private void Awake()
    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        set = GameObject.Find("SKILL_Panel").GetComponent<Skillset>();
        ui = GameObject.Find("UIBLOCK").transform;
        upp = GameObject.Find("UP_TAP").GetComponent<PadUp>();
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // A code matching none of these leaves direction as it was, which after a fired trigger is
        // the string "null".
        if(set.skillcode == "skill_wildslash") // 검은 울부짖음
        {
            direction = "Combo0";
        }

        if (set.skillcode == "skill_uppercut") // 질풍검
        {
            direction = "Combo1";
        }

        if (set.skillcode == "skill_windwhirl") // 질풍베기
        {
            direction = "Combo2";
        }

        if (set.skillcode == "skill_dragoncut") // 용의 격노
        {
            direction = "Combo3";
        }

        ply.NowCasting = true; // 전투 시작!
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ui.localScale = new Vector3(1, 1, 1);
        upp.walk = false;

        // The 0.9 to 1 window of normalizedTime spans several frames. The charge flag makes the
        // trigger fire only once within it, and OnStateExit clears the flag for the next entry.
        if (stateInfo.normalizedTime >= 0.9f && stateInfo.normalizedTime <= 1 && !charge)
        {
            charge = true; // 강공격 충전 특유의 방식
            ply.animatorController.SetTrigger(direction);
            // Clearing direction keeps an earlier skill's trigger from firing again when the next
            // entry matches no code.
            direction = "null";
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        charge = false; // 다시 충전할 수 있도록 재설정
    }
}
