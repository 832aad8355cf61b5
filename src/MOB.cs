using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MOB : MonoBehaviour

{
    public bool died;
    private bool dropped;
    private Animation anim;
    public string namez;       //mobs name (used in quest checks)
    public int honor;          //honor they gave you when you kill them
    public int DropType;       //what type of drop it is (0 = G, 1 = Item, 2 = HP potion, 3 = PP potion)
    public int Rarity;         //drop chance rate
    public int gold;           //gold gived when dropped
    public string item;        //name of item it drops (must be same as name in json)
    public string effect = "none";      //debuff added when mob hit player (only few mobs have this)
    public int damage;         //max damage the mob can do
    public int missrate = 25;  //show the chance of mob missing its hit
    public float range = 20f;  //they can hit you only if you are inside this distance
    float baserange;                   //stores the base range
    public int speed = 1;      //if  1 then the move speed is 5 (the default) and if the speed is 2 then he moves at 10
    public float Health;       //mobs current health
    public float MAXHealth;    //mobs max health (for healthbar and regeneration ease
    public int exp;            //exp given when death
    public bool regeneration;  //type of mob, only some have this, they regain 1% of their health every 3 seconds
    public float spawn = 30f;  //time to respawn in seconds
    bool battle;               //battle type (seting so player and mob get hit 1 time only when battle is started if boath player and mob are nearby
    bool spawned;              //check spawning
    public Text hpText;        //shows the name of the mob and his health on top of the game near player hp and exp bar
    Transform en;              //player object for finding him
    public Transform home;     //home of the mobs (if they can spawn more and one they have them same so when one is dead it comes back to its orginal poz but the other one still stays)
    Transform FightingRange;   //attack some mobs when player get close
    Transform hiteffect;       //effect when they take damage
    Transform core_object;     //mob object
    MovementController ply;    //connection to movement controller
    Transform ctrl;            //object
    AudioSource ss;            
    AudioClip ghit;
    public float hitspeed;     //how long mob attack take (attack anim lenght + idle anim lenght)
    public float waitspeed;    //time to wait (idle anim lenght), not used
    bool reg;                  //check rate in regineration
    System.Random rnd;         //random
    Vector3 enn;               //player position
    Vector3 homm;              //mob home position
    string mobname;            //store name of the mob for setting status 
    float Distance;            //distance from the player
    float DistanceHome;        //distance from its home
    float DistanceBattle;      //distance from the attack range     
    bool check;                //checking death if player get died
    public bool skll;          //checking if skill is gone so its not hit multiple time
    bool already_knockbacked;  //checking if the knock back happened so it cant be done all time will
    public bool addexp;        //checking if the exp is added when dying
    public bool refill;        //check refill health when spawn
    public int boss = -1;      //mob type respawn not uses room respawn meaning its reset when you comes to newer map you come back has changed mob
    GameObject[] count = new GameObject[0];        //linking mobs when player hit on them (counting how much mobs are near the combat
    GameObject[] count2;       //unused
    bool done;                 //check hit
    bool done1;                //check hit2
    bool done2;                //check hit3
    public bool Alive = true;        //check alive
    public bool TargetInRange;       
    Vector3 move = Vector3.zero;      
    public int hit = 1;              //check when is hit so it gets minus 1  so can be set again later

    void Awake()
    {
        ss = GameObject.Find("ENV_Sound").GetComponent<AudioSource>();     //connection to player sounds

        ghit = Resources.Load<AudioClip>("sound_ghit1");                   // get ghit object


        rnd = new System.Random();             
    }
    void Start()

    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();    //connection to player
        FightingRange = GameObject.Find("PlayerDamageRange").GetComponent<Transform>();     //player attackrange
        en = GameObject.Find("PlayerVoice").GetComponent<Transform>();         //connection to player object
        hpText = GameObject.Find("EnemyHp").GetComponent<Text>();              //text font in middle of the screen player and mob hp and exp
        hiteffect = gameObject.transform.GetChild(1);                          //connection to got hit effect
        core_object = gameObject.transform.GetChild(0);                        //mob mesh
        anim = gameObject.transform.GetChild(0).GetComponent<Animation>();        //mob animation
        ctrl = gameObject.transform;                                          //controller
        // boss indexes ply.boss_list, and -1 means a normal mob. Destroy takes effect at the end
        // of the frame, so the rest of Start still runs.
        if (boss > -1)
        if (ply.boss_list[boss] == 1)                                          //do the boss respawn (destroys it)
            {
            Destroy(gameObject);
        }
       
        baserange = range;                                                             //stores range
        // This is one full attack cycle. Cooldown waits this long before the mob can attack again.
        hitspeed = anim.GetClip("MOBATTACK").length + anim.GetClip("MOBIDLE").length;  //get attack length
        waitspeed = anim.GetClip("MOBIDLE").length;                             //not uses
        mobname = gameObject.GetComponent<MOB>().namez;                       //store mob name        

    }

    void FixedUpdate()
    {


        // Dizt returns the squared distance on the XZ plane, so 2500 means 50 units. Every
        // threshold compared with Distance, DistanceHome or DistanceBattle is squared too.
        Distance = Dizt(transform.position, en.position);                 //checks distance (uses pitagoric equation) no need for the svrt
        if (Distance < 2500)                                              // if ist too far the range the mob code stops playing (will not attack you and othe stuff)
        {                                                                //means they dont count for the attack count the mobs and is meaningless calling other mob functions that are not even near
       

            DistanceHome = Dizt(transform.position, home.position);      // same as player distance home

            DistanceBattle = Dizt(transform.position, FightingRange.position); //checks attack range from mob         

            // 8 squared is about 2.83 units. Only a living mob this close is tagged "Enemy", so
            // the tag count below covers only mobs next to the player.
            if (DistanceBattle <= 8)                                          // changes the mob tag when they are in that ranfe  (mobs will attack only with that tag, same far tag is for they dont attack and comes back to there orginal stop and other )
            {
                if (Alive)                                                  // only counts if they are alive
                {
                    gameObject.tag = "Enemy";
                    // count is refreshed only on this branch. Update reads count.Length whenever
                    // DistanceBattle <= 8, so it holds the last count taken.
                    count = GameObject.FindGameObjectsWithTag("Enemy");                 //counts the mobs    
                }
                else              
                gameObject.tag = "EnemyFar";
               

            }
            // While ply.throwit is set, a mob that has moved out of range keeps its "Enemy" tag.
            if (DistanceBattle > 8 && !ply.throwit)                                              //remove the tag so they wont attack player
            {
                gameObject.tag = "EnemyFar";
            }

        }
    }

   
    void Update()

    {
        if (Distance < 2500)
        {
            // All chasing, attacking and hit handling stops while the player is dead or immune.
            // The death and respawn checks below still run.
            if (Alive && ply.Alive && !ply.Immun)     //checks alive stuff
            {
                dropped = false;
                died = false;


                move = new Vector3(0, 0, 0);     //old move way not used
                move = transform.TransformDirection(move);

                // A hurt mob chases from twice as far away. Regeneration starts only when the
                // player is more than about 3.46 units away (12 squared) and no regen step is
                // already waiting.
                if (Health < MAXHealth)       //check if mob regens or make it have bigger range    (regeneration)
                {
                    range = baserange * 2;        //bigger range when hurt

                    if (regeneration && reg == false && Distance > 12)
                    {
                        StartCoroutine(regen());
                    }
                }
                else
                {
                    range = baserange;
                }

                enn = en.transform.position;       //make so y axis not messed up
                enn.y = transform.position.y;
                homm = home.transform.position;     //make so y axis not messed up
                homm.y = transform.position.y;
            

                if (ply.Hp > 0)
                    if (Distance < range * range)
                    {

                        transform.LookAt(enn);            //look at player if its in range

                    }

                if (Distance > range * range)   // if player is further than enemy unit range 
                {
                    transform.LookAt(homm);               //if he is far stop chasing you and come back to the cave

                  

                    // Move Towards home
                    if (DistanceHome > 3.5)
                    {
                        ctrl.transform.Translate(0, 0, Time.deltaTime * 3.2f);   // moves en units to there home
                    }

                    if (DistanceHome > 3.8)
                    {
                        anim.Play("MOBWALK");                      // plays walk animation

                    }
                    if (DistanceHome < 3.8)
                    {
                        anim.Play("MOBIDLE");                       // plays idle then they are in there home
                    }
                }

                // 12 squared is about 3.46 units. Inside that distance the mob stops chasing and
                // attacks instead.
                if (Distance > 12 && Distance < range * range)  // if player is further than 12 away chase him
                {
                    if (speed == 2)
                    {
                        // 64 squared is 8 units. A fast mob walks at 5 units per second up to that
                        // distance and runs at 10 beyond it.
                        if (Distance > 12 && Distance < 64)                    // move them 10m/s if they close the the walk is done normall speed
                        {
                            anim.Play("MOBWALK");                                   // if they are mooving away then they run
                            ctrl.transform.Translate(0, 0, Time.deltaTime * 5f);
                        }
                        else
                        {
                            anim.Play("MOBRUN");
                            ctrl.transform.Translate(0, 0, Time.deltaTime * 5f * speed);
                        }
                    }
                    else
                    {
                        anim.Play("MOBWALK");                               // not move away running then he just go normally           
                        // Speed scales movement directly. Speed 1 gives 5 units per second and
                        // speed 2 gives 10.
                        ctrl.transform.Translate(0, 0, Time.deltaTime * 5f * speed);
                    }
                }


                if (Distance < range * range)         // update the UI
                {
                    hpText.text = namez + " %" + Convert.ToInt32((Health / MAXHealth) * 100);     //sets the mobs health UI
                    ply.TargetInRange = true;         // show the mob hp UI
                }
                else if (Distance > range * range && Distance < (range + 3) * (range + 3))
                {
                    ply.TargetInRange = false; // stop showing the hp UI
                }

                // The battle flag lets only one attack run at a time. It is cleared once hitspeed
                // has passed.
                if (Distance < 12 && battle == false)   // if they are close and no attack has happened call the cooldown (the range is 12 they attack the player if they are in  this range)
                {
                    StartCoroutine(Cooldown());
                    anim.PlayQueued("MOBATTACK");   // this animation attaches same as idle happens same way
                    anim.PlayQueued("MOBIDLE");
                    if (ply.Hp <= 0 && !ply.Immun)        // kills player if hp reaches 0
                    {
                        ply.Died();
                    }
                }


                if (DistanceBattle <= 8 && !ply.Immun)      // if the player is near the range line (block him from attacking further away 
                {
                    // count.Length is the number of mobs tagged "Enemy" near the player. With two
                    // or more, the second and third player hit flags can land on mobs that are
                    // closer than about 1.67 units (2.8 squared).
                    if (count.Length == 1)                  // 1 mob counts means only 1 is attacking checks how many hit the player
                    {

                        if (ply.InBattle)
                        {
                            StartCoroutine(BeingHit());
                        }
                    }
                    else if (count.Length == 2)              //2 is for 2 mobs getting hit meaning if someone fights the player he can hit the player back if other mobs are hitting
                    {                                       // this works  2 hit per 1 normal hit meaning normal hits will count all of the time
                        if (ply.InBattle)                          // this mob part counts hit from normal attack type
                        {
                            StartCoroutine(BeingHit());
                        }
                        else if (hit == 1 && DistanceBattle <= 2.8f && !ply.InBattle && ply.InBattle2)    //2  mob part 
                        {
                            StartCoroutine(BeingHit2());
                        }
                    }
                    if (count.Length >= 3)                  // 3 hit for 3 mobs combating at same time if are close player will hit them back every time
                    {
                        if (ply.InBattle)                           //first mob hit
                        {
                            StartCoroutine(BeingHit());
                        }

                        else if (hit == 1 && DistanceBattle <= 2.8f && !ply.InBattle && ply.InBattle2)    // second mob hit
                        {
                            StartCoroutine(BeingHit2());
                        }
                        else if (hit == 1 && DistanceBattle <= 2.8f && !ply.InBattle2 && ply.InBattle3)   // third mob hit
                        {
                            StartCoroutine(BeingHit3());
                        }
                    }

                    // Each BeingHit coroutine subtracts from hit before its first yield, which
                    // happens inside the same frame. Resetting hit here allows one damage
                    // application per mob per frame.
                    hit = 1; // resets the hit
                    // A mob inside the battle range is marked for experience and refill here; the
                    // death below marks one that died outside it.
                    if (Health <= 0)            //dies player mob
                    {
                        hpText.text = " ";
                        Alive = false;
                        addexp = true;
                        refill = true;
                    }
                }
            }
            // -99.2 marks a death that has already been handled. Without it, this block would run
            // again on every frame while Health stays below zero.
            if (Health <= 0 && Health != -99.2f)
            {
                gameObject.tag = "EnemyFar";   //stops the attack count
                Alive = false;
                addexp = true;
                refill = true;
                Health = -99.2f;
            }

            if (ply.Hp <= 0 || ply.Alive == false)     //return the mobs along player death
            {
                homm = home.transform.position;             // face the home
                homm.y = transform.position.y;

                transform.LookAt(homm);

                gameObject.tag = "EnemyFar";                //stop the attack

                if (DistanceHome > 12)
                {
                    ctrl.transform.position += transform.forward * 3.5f * Time.deltaTime;         //move them back to there orginal position
                }

            }



            // spawned stops a second respawn coroutine from starting before the first one
            // finishes.
            if (!Alive && !spawned)            //spawns the mob when he is dead
            {
                StartCoroutine(SpawnTime());    //call spawn function
                spawned = true;                 //locks spawning multiple time             
            }

            // died is cleared only while the mob is alive, so death() runs once per life.
            if (Alive == false && died == false)  //death stuff
            {
                death();                 //call the death function
                ply.targetcontrol = false;
                ply.TargetInRange = false;
                died = true;
            }


            if (ply.Alive == false && Alive == true)  //move the mobs back if player died
            {
                homm = home.transform.position;   //face their way back house
                homm.y = transform.position.y;

                transform.LookAt(homm);

                if (Alive)
                {
                    if (DistanceHome > 16)        //mobs walk back to home
                    {
                        anim.Play("MOBWALK");
                    }
                    else
                    {
                        anim.Play("MOBIDLE");     //if they are home they idle if player is dead
                    }
                }
            }
        }

    }


    IEnumerator Cooldown()      // attack speed cooldown
    {
        battle = true;            //block attacking
        // Next(0, 100) returns 0 to 99. With missrate 25 and acc_dodge 0, a roll of 25 or more
        // hits, which is a 75% chance.
        if (rnd.Next(0, 100) >= missrate + ply.acc_dodge)    //miss check
        {
          // Level / 2 uses integer division. At level 7 the bonus is 3.
          ply.Damaged(damage + ply.Level / 2); //update player health then call the death function
          // Next(2, 9) returns one of the seven values 2 to 8, so a debuff lands on one hit in
          // seven. It needs an effect name and a player with no current debuff.
          if (effect != "none" && ply.under_effect == false && new System.Random().Next(2, 9) == 6)
          {
            StartCoroutine(ply.Debuff(effect,Rarity,damage));  //apply the debuff
          }
        }
        else
        {
          ply.mind("MISS");    //messages as missed
        }
        anim.Stop(); // the attacking

        yield return new WaitForSeconds(hitspeed);        //wait attack + idle animation lenght

        battle = false;  //stop the cooldown

    }




    public IEnumerator BeingHit()        // hit the mob
    {
   

        // When throwit is set, this path runs even while done is set. The damage is still applied
        // only if hit is 1.
        if ((ply.InBattle && done == false) || ply.throwit)
        {
            StartCoroutine(hite());   //bloody got hit effect
            if (hit == 1)
            {
                Health -= ply.PlayerDamage;  //update mobs health

                ss.clip = ghit;
                ss.Play();
            }
            ply.InBattle = false;
            hit -= 1;
            done = true;

        }
        // done blocks a second hit through this path for 0.1 seconds.
        yield return new WaitForSeconds(0.1f);   //no need to use 1 second to attack because when player hit he should hit them faster can be done with 0.1 second no need

        done = false;   //allow hit reset so we can hit mob again
    }

    IEnumerator BeingHit2()
    {

        // The second hit applies only when the first hit flag is already cleared. BeingHit3
        // follows the same rule with the second flag.
        if ((ply.InBattle == false && ply.InBattle2 && done1 == false))
        {
            StartCoroutine(hite());        
            if (hit == 1)
            {
                Health -= ply.PlayerDamage;
                ss.clip = ghit;
                ss.Play();
            }
            ply.InBattle2 = false;
            hit -= 1;
            done1 = true;
        }
        yield return new WaitForSeconds(0.1f);

        done1 = false;
    }

    IEnumerator BeingHit3()
    {


        if ((ply.InBattle2 == false && ply.InBattle3 && done2 == false) )
        {
            StartCoroutine(hite());       
            if (hit == 1)
            {
                Health -= ply.PlayerDamage;
                ss.clip = ghit;
                ss.Play();
            }
            ply.InBattle3 = false;
            hit -= 1;
            done2 = true;
        }
        yield return new WaitForSeconds(0.1f);

        done2 = false;
    }

    public IEnumerator BeingHit_skill()  //hit by player skill
    {
        // skll stays true for 0.6 seconds after each call. The damage check below sees the value
        // set by this call.
        StartCoroutine(skillcd());  //delay so he cant hit 10 times
        if (ply.throwit && skll)
        {
            StartCoroutine(hite());
            // Skill damage does not check hit, so several skill hits in one frame each take
            // effect.
            Health -= ply.PlayerDamage;

            ss.clip = ghit;
            ss.Play();

        }
        yield return new WaitForSeconds(0.1f);       
    }
    IEnumerator skillcd()
    {
        skll = true;
        yield return new WaitForSeconds(0.6f);
        skll = false;
    }
    public void Knockback()     //knocback the  skill range is enemy
    {
      // Further calls are ignored for 1.5 seconds after a knockback. The mob is pushed back 6
      // units along its facing.
      if (already_knockbacked == false) //does not multiple
            StartCoroutine (knockbacking()); 
    }

    IEnumerator knockbacking()  // used in call  knockback funct does not work if done multiple time
    {
        already_knockbacked = true;  
        transform.Translate(0, 0, -6f);
        yield return new WaitForSeconds(1.5f);
        already_knockbacked = false;   
    }
    IEnumerator hite()            //got hit mob flashing effect
    {
        core_object.Translate(0.2f, 0.2f, 0);  //shake the mob
        // The hit effect is shown by scaling it up and hidden by scaling it to zero. The mesh is
        // moved back by the same offset, so it ends where it started.
        hiteffect.transform.localScale = new Vector3(10, 20, 12);

        yield return new WaitForSeconds(0.1f); // effect does not take long

        hiteffect.transform.localScale = new Vector3(0, 0, 0);
        core_object.Translate(-0.2f, -0.2f, 0); // move the mob back

    }

    IEnumerator SpawnTime()            // 2. spawns only when he is dead
    {
        // Experience is granted at once, before any delay. EXP clears addexp, so it is given only
        // once per death.
        EXP();                                // call exp
        ply.TargetInRange = false;            // disable the hp UI
        yield return new WaitForSeconds(2);   // respawn delay

        // The parent is scaled to zero to hide the mob, so the object and its scripts stay active
        // during the delay.
        gameObject.transform.parent.localScale = new Vector3(0, 0, 0);  // hide the mob
        transform.position = home.position;   // move mob to its home
        // A boss is destroyed 2 seconds after death, so it never reaches the refill.
        if (boss != -1)                        // destroy if boss for never comes back till auto recsript respawn
        {
            Destroy(gameObject);                
        }
        yield return new WaitForSeconds(spawn); // respawn other mob after spawn delay
        // Health is restored before Alive is set again. Otherwise a mob in range with Health still
        // below zero would be marked dead at once in Update.
        REFILL();                                // call refill
        Alive = true;   // every mob is alive     

        yield return new WaitForSeconds(1); //delay for showing the mob
        gameObject.transform.parent.localScale = new Vector3(1, 1, 1);  //show the mob again
        spawned = false;   //allow respawning          

    }
    void EXP()
    {
        if (addexp)         //gives exp for the player
        {
            ply.Experience += exp;  // add exp
        }
        addexp = false;   // block more exp adding
    }
    void REFILL()
    {
        if (refill)              //refills hp for the mob
        {
            // Health returns to full only if refill was set when the mob died.
            Health = MAXHealth; // refill
        }
        refill = false; // block more refills
    }
    void death()           //mob death plays and other stuff      //no need to use delay it dies by it self  
    {
        anim.Play("MOBDEATH");       //plays death on every state
        // dropped is cleared every frame the mob is alive, so rewards are given once per death.
        if (dropped == false)
        {
            if (boss > -1)
                ply.boss_list[boss] = 1;

            ply.behaviour += honor;               //adds behaviour stat
            // behaviour is capped at 1000 after honor is added. 990 + 30 becomes 1000.
            if (ply.behaviour > 1000)
            {
                ply.behaviour = 1000;
            }
            var rnd = new System.Random();       //start random
            // Next(1, Rarity) returns 1 to Rarity - 1, so the chance is 1 in (Rarity - 1). Rarity
            // 11 gives 10%. Rarity 1 always returns 1, and Rarity below 1 throws.
            int randomN = rnd.Next(1, Rarity);      //getting a chance to drop items    

            if (randomN == 1)
            {

                if  (DropType == 0)
                {
                    ply.gold += gold;
                    ply.warn("+" + Convert.ToString(gold) + " G");
                }
                else if  (DropType == 1)                   //give item drop
                {
                    ply.inv.DropItem(item);
                }
                else if (DropType == 2)
                {
                    ply.upp.addhp_potion(1);
                    ply.warn("GOT HP POT");
                   
                }
                else if (DropType == 3)
                {
                    ply.upp.addpp_potion(1);
                    ply.warn("GOT PP POT");

                }
            }

            mobname = gameObject.GetComponent<MOB>().namez;

            // These checks are an else-if chain, so only the first matching condition applies. A
            // mob killed during main quest 11 never advances a side quest in the same death.
            if (ply.questmain == 11 && mobname == "Rackon")
            {
                // Kill counters stop at their goal. The following check then completes the quest.
                if (ply.questmob_main < 5)
                {
                    ply.questmob_main += 1;
                }
                if (ply.questmob_main == 5)
                {
                    ply.questmain = 12;
                }
            }
            else if (ply.questactive == 1)
            {
                if (mobname == "Grayblade" )
                {
                    if (ply.questmob_side < 6)
                    {
                        ply.questmob_side += 1;
                    }
                    // Only this side quest resets its counter and clears the active quest when it
                    // completes. The others only set their quest entry to 2.
                    if (ply.questmob_side == 6)
                    {
                        ply.quest[1] = 2;
                        ply.questmob_side = 0;
                        ply.questactive = 0;
                        ply.questside = false;
                    }
                }
            }
            else if (ply.questactive == 17)
            {
                if (mobname == "Ratket")
                {
                    if (ply.questmob_side < 20)
                    {
                        ply.questmob_side += 1;
                    }
                    if (ply.questmob_side == 20)
                    {
                        ply.quest[17] = 2;
                    }
                }
            }
            else if(ply.questactive == 18)
            {
                if (mobname == "Birdig")
                {
                    if (ply.questmob_side < 3)
                    {
                        ply.questmob_side += 1;
                    }
                    if (ply.questmob_side == 3)
                    {
                        ply.quest[18] = 2;
                    }
                }
            }
            else if (ply.questactive == 19)
            {
                if (mobname == "Ratacula")
               
                {
                    ply.quest[19] = 2;
                }
            }
            else if (ply.questactive == 20)
            {
                if (mobname == "Gobrin Knight")
                {
                    if (ply.questmob_side < 8)
                    {
                        ply.questmob_side += 1;
                    }
                    if (ply.questmob_side == 8)
                    {
                        ply.quest[20] = 2;
                    }
                }
            }
            else if (ply.questactive == 21)
            {
                if (mobname == "Sheye")
                   
                {
                    ply.quest[21] = 2;
                }
            }
            else if (ply.questactive == 22)
            {
                if (mobname == "Beyet")
                {
                    if (ply.questmob_side < 30)
                    {
                        ply.questmob_side += 1;
                    }
                    if (ply.questmob_side == 30)
                    {
                        ply.quest[22] = 2;
                    }
                }
            }
            else if (ply.questactive == 23)
            {
                if (mobname == "Fuy")
                {
                    if (ply.questmob_side < 50)
                    {
                        ply.questmob_side += 1;
                    }
                    if (ply.questmob_side == 50)
                    {
                        ply.quest[23] = 2;
                    }
                }
            }
            else if (ply.questactive == 24)
            {
                if (mobname == "Evairy")

                {
                    ply.quest[24] = 2;
                }
            }
            else if (ply.questactive == 25)
            {
                if (mobname == "Skeleth") 
                {
                    if (ply.questmob_side < 30)
                    {
                        ply.questmob_side += 1;
                    }

                    if (ply.questmob_side == 30)
                    {
                        ply.quest[25] = 2;
                    }
                }
            }
            else if (ply.questactive == 26)
            {
                if (mobname == "Ratacula")

                {
                    ply.quest[26] = 2;
                }
            }
            else if (ply.questactive == 27)
            {
                if (mobname == "Kingeleton")

                {
                    ply.quest[27] = 2;
                }
            }
            else if (ply.questactive == 28)
            {
                if (mobname == "Monstree")

                {
                    ply.quest[28] = 2;
                }
            }
            else if (ply.questactive == 29)
            {
                if (mobname == "Gobrin Elite")
                {
                    if (ply.questmob_side < 40)
                    {
                        ply.questmob_side += 1;
                    }

                    if (ply.questmob_side == 40)
                    {
                        ply.quest[29] = 2;
                    }
                }
            }
            else if (ply.questactive == 30)
            {
                if (mobname == "Surime")
                {
                    if (ply.questmob_side < 35)
                    {
                        ply.questmob_side += 1;
                    }

                    if (ply.questmob_side == 35)
                    {
                        ply.quest[30] = 2;
                    }
                }
            }
            else if (ply.questactive == 31)
            {
                if (mobname == "Rabbush")
                {
                    if (ply.questmob_side < 20)
                    {
                        ply.questmob_side += 1;
                    }

                    if (ply.questmob_side == 20)
                    {
                        ply.quest[31] = 2;
                    }
                }
            }
            else if (ply.questactive == 32)
            {
                if (mobname == "Zelkot")

                {
                    ply.quest[32] = 2;
                }
            }

            // The main quest checks from here on are separate ifs, so they also run after a side
            // quest has counted the kill.
            if (ply.questmain == 17 && mobname == "Goboro")
            {
                  ply.questmain = 18;
            }

            if (ply.questmain == 20 && mobname == "Hedgewof")
            {
                if (ply.questmob_main < 25)
                {
                    ply.questmob_main += 1;
                }
                if (ply.questmob_main == 25)
                {
                    ply.questmain = 21;
                }
            }

            if (ply.questmain == 26 && mobname == "Gobro")
            {
                ply.questmain = 27;
            }


            if (ply.questmain == 29 && mobname == "Fluffe")
            {
                if (ply.questmob_main < 40)
                {
                    ply.questmob_main += 1;
                }
                if (ply.questmob_main == 40)
                {
                    ply.questmain = 30;
                }
            }


            dropped = true;

        }
        // This runs outside the dropped guard, on every call to death().
        if (mobname == "Zelkot")
        {
            ply.TeleportTo("zc1", "1");
        }

    }

    public IEnumerator recycle()            //short check lock
    {
        check = true;
        yield return new WaitForSeconds(0.5f);
        check = false;
    }

    IEnumerator regen()  //mob regenerates when the player is not close
    {
        reg = true;
        // Regeneration adds 1% of current health, not of MAXHealth. At 50 health a step adds 0.5.
        // It repeats at most every 3 seconds, because reg blocks new steps.
        Health += Health / 100;
        if (Health > MAXHealth)
        {
            Health = MAXHealth;
        }
        yield return new WaitForSeconds(3);
        reg = false;
    }
    public void coma()
    {
    }
    static float Dizt(Vector3 t1, Vector3 t2)           //distance code
    {
        // The height difference is ignored. For points (0,y,0) and (3,y',4) this gives 9 + 16 =
        // 25, the square of 5.
        float distance = ((t1.x - t2.x) * (t1.x - t2.x) + (t1.z - t2.z) * (t1.z - t2.z));
        // A sum of two squares is never negative, so this branch never changes the value.
        if (distance < 0) distance *= -1;
        return distance;
    }
}
