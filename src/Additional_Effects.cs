/*
 * Drives one world object from the integer effect, chosen once in Start: a repeating root strike
 * on the player, a level-gated marker, quest-gated images and barriers, or a pass-through zone.
 * Each behaviour is a coroutine that polls the player's MovementController and restarts itself
 * until its condition is met or the player dies. The colliding flag is shared. It marks the
 * pass-through case and also stops the quest polls, and once it is set, trigger enter and exit
 * toggle the player's wallbreaker flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Additional_Effects : MonoBehaviour
{
    private CharacterController ctrl;

    private MovementController ply;

    int timer;

    public int effect;

    private bool hit; // 맞은 여부

    private bool colliding; // 대상과 접촉중인 여부

    private void Start()
    {
        // Both references come from the object named Player1, and every coroutine below reads and
        // writes through them, so that object must exist when Start runs.
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        ctrl = GameObject.Find("Player1").GetComponent<CharacterController>();
        colliding = false;

        if (effect == 1) // ①적 : 나무 뿌리
        {
            // Hidden delay in seconds before the first strike; zelkot1 shortens it after each
            // strike.
            timer = 8;
            StartCoroutine(zelkot1());
        }

        if (effect == 2) // ②표식 : 레벨 50
        {
            StartCoroutine(readlevel(50));
        }

        // Values 101 to 999 map to a quest index by subtracting 100, so effect 105 watches quest
        // 5.
        if (effect > 100 && effect < 1000) // 퀘스트 이미지 제어
        {
            StartCoroutine(displaying(effect-100));
        }

        if (effect == -1) // 벽 통과 오브젝트
        {
            colliding = true;

            string activeScene = SceneManager.GetActiveScene().name; // 중심지가 아니면 벽을 통과한다.

            if (activeScene != "sc")
            {
                ply.upp.fullfree = true;
            }
            else
            {
                ply.upp.fullfree = false;
            }
        }

        // Values 21 to 75 use the value itself as the quest index, and 76 to 99 subtract 75, so
        // effect 80 watches quest 5 and effect 30 watches quest 30.
        if (effect > 20 && effect < 100) // 퀘스트 표지판
        {
            if (effect <= 75) // 수령 전일 경우
            {
                StartCoroutine(blocking(effect));
            }
            else // 수령 후일 경우
            {
                StartCoroutine(blocking(effect - 75));
            }
        }

        if (effect > 1000 && effect < 2000) // 텔레포트 오브젝트
        {
        }
    }

    private void OnTriggerEnter(Collider other) // 벽을 통과하는 오브젝트!
    {
        // colliding is true for effect -1 from the start, and for quest barriers and images once
        // their quest reaches state 3, so those objects toggle wallbreaker too.
        if (other.CompareTag("Player") && colliding)
        {
            ply.upp.wallbreaker = true;
        }
    }

    private void OnTriggerExit(Collider other) // 벽을 통과하는 오브젝트!
    {
        if (other.CompareTag("Player") && colliding)
        {
            ply.upp.wallbreaker = false;
        }
    }

    IEnumerator zelkot1() // 제르코암 공격기
    {
        // Zero scale hides the root for the delay without disabling the object or stopping the
        // coroutine.
        transform.localScale = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(timer);
        transform.localScale = new Vector3(1, 1, 1);

        // Immunity is cleared before each strike so that the death check below can apply.
        if(ply.Immun)
        {
            ply.Immun = false;
        }

        Vector3 target = ctrl.transform.position;

        transform.position = target;
        // The root starts 20 units above the player's captured position and drops 6+6+6+4+1 = 23
        // units over five 0.1 s steps, ending 3 units below it, and the player may have moved
        // since the capture.
        transform.Translate(0f, 20f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, -6f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, -6f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, -6f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, -4f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, -1f, 0f);

        hit = true;

        // Dizt returns the squared horizontal distance, so 8 here means a radius of about 2.83
        // units.
        float dis = Dizt(transform.position, ctrl.transform.position);

        if (dis < 8f && ply.Alive) // 타격
        {
            if (hit)
            {
                ply.Damaged(100);
                hit = false;
            }

            if (ply.Hp <= 0 && ply.Immun == false)
            {
                ply.Alive = false;
                ply.died = true;
                ply.Died();
            }
        }
        else
        {
            hit = false;
        }

        yield return new WaitForSeconds(2.0f);

        hit = false;
        // It rises 1+2+4+6 = 13 units, ending 10 below its start, but the next run repositions it
        // from the player.
        transform.Translate(0f, 1f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, 2f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, 4f, 0f);
        yield return new WaitForSeconds(0.1f);
        transform.Translate(0f, 6f, 0f);

        if (ply.Alive == true)
        {
            // The delay shrinks by one second per strike down to a floor of 2: 8, 7, 6, ..., 2, 2.
            if (timer >= 3)
            {
                timer = timer - 1;
            }
            StartCoroutine(zelkot1());
        }
    }

    IEnumerator blocking(int quest) // 완료 표지판에 따른 차단기 -> 조건 없음
    {
        // Only state 3 opens the barrier, and it is rechecked every 2 seconds.
        if(ply.quest[quest] == 3)
        {
            gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
            // Setting colliding stops the poll and makes the hidden barrier toggle wallbreaker on
            // trigger contact.
            colliding = true;
        }
        
        yield return new WaitForSeconds(2.0f);

        if (!colliding)
        {
            StartCoroutine(blocking(quest));
        }
    }

    IEnumerator displaying(int quest) // 퀘스트를 완료하면 표시
    {
        if (ply.quest[quest] == 3)
        {
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            colliding = true;
        }

        yield return new WaitForSeconds(2.0f);

        if (!colliding)
        {
            StartCoroutine(displaying(quest));
        }
    }

    IEnumerator readlevel(int level) // 레벨이 몇 이상이면 숨김
    {
        yield return new WaitForSeconds(2.0f);

        // The object is shown while the player is below the level and hidden for good once the
        // level is reached, with the first check after a 2-second wait.
        if(ply.Level >= level)
        {
            transform.localScale = new Vector3(0f, 0f, 0f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            StartCoroutine(readlevel(level));
        }
    }

    private static float Dizt(Vector3 t1, Vector3 t2) // 거리 계산용 함수
    {
        // Only x and z are used and no square root is taken, so callers compare against squared
        // distances.
        float result = (t1.x - t2.x) * (t1.x - t2.x) + (t1.z - t2.z) * (t1.z - t2.z);

        if (result < 0) result *= -1; // 음수 전환

        return result;
    }
}
