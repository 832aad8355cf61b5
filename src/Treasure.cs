/*
 * Tracks whether the chest identified by `code` is open through the player's chest_list (0 closed,
 * 1 opened) and gives its reward when the shared OPEN_CST button is pressed. Start plays the
 * unlock animation for chests already marked opened. In range, FixedUpdate writes this chest's
 * code to ply.code_chest and shows the button. openchest marks that code opened and, only on the
 * chest whose code matches, plays the animation and grants one reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Treasure : MonoBehaviour {

    public int code;
    public string item;
    public int gold;
    public int potion;

    Transform ctrl;
    Transform opn;
    MovementController ply;
    Animation anim;
    Button ocs;
    bool z;



    // Use this for initialization
    void Start () {    

        ctrl = GameObject.Find("PlayerVoice").transform;
        opn = GameObject.Find("OPEN_CST").transform;
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        ocs = GameObject.Find("OPEN_CST").GetComponent<Button>();
        anim = GetComponent<Animation>();

        // Every chest adds a listener to the same button, so one click runs openchest on each
        // chest. The code_chest comparisons below keep all but the chest in range from animating
        // or rewarding.
        ocs.onClick.AddListener(openchest);

        if(ply.chest_list[code] == 1)
        {
            anim.Play("Chest_Unlock");
        }
    }


    private void FixedUpdate()
    {
        // Squared x/z distance, so 16 is a 4-unit radius.
        float dist = Dizt(ctrl.position, transform.position);

        if(dist < 16)
        {
            ply.code_chest = code;

            if(ply.chest_list[ply.code_chest] == 0 && z == false)
            {
                opn.transform.localScale = new Vector3(1, 1, 1);
                z = true;
            }
        }
        else if(ply.chest_list[ply.code_chest] == 1)
        {
            opn.transform.localScale = new Vector3(0, 0, 0);
            z = false;
        }
        else if(dist > 16 && z == true)
        {
            opn.transform.localScale = new Vector3(0, 0, 0);
            z = false;
        }
    }

    void openchest()
    {
        opn.transform.localScale = new Vector3(0, 0, 0);

        if(ply.chest_list[ply.code_chest] == 0)
        {
            ply.chest_list[ply.code_chest] = 1;
        }

        if(code == ply.code_chest)
        {
            anim.Play("Chest_Unlock");
        }


        // Rewards are checked in order: an item unless item is "0", then gold, then potions. Only
        // the first that applies is given.
        if(code == ply.code_chest && item != "0")
        {
            ply.inv.DropItem(item);

        }
        else if(code == ply.code_chest && gold != 0)
        {
                ply.gold += gold;

            ply.warn("+" + gold + " G");
        }
        else if(code == ply.code_chest && potion != 0)
        {
            // Both potion counts get 9, whatever the value of `potion` is.
            ply.upp.addhp_potion(9);
            ply.upp.addpp_potion(9);
             ply.warn("FILLED POTS");

        }




    }





    static float Dizt(Vector3 t1, Vector3 t2)
    {
        float d = (t1.x - t2.x) * (t1.x - t2.x) + (t1.z - t2.z) * (t1.z - t2.z);
        if (d < 0) d *= -1;
        return d;

    }
}
