 using System.Collections;
 using System.Collections.Generic;
 using UnityEngine;
 using UnityEngine.UI;
 using UnityEngine.SceneManagement;
 
 /// <summary>
 /// Component placed on every NPC object. Its public fields are per-NPC settings, and other
 /// instances read them through GameObject.Find(name).GetComponent&lt;NPC&gt;(). They must, because
 /// a click on a shared button runs the handler on every instance, not only on the NPC being talked
 /// to. The private fields are almost all references to shared scene objects, so every instance
 /// holds the same panels and buttons.
 /// </summary>
 public class NPC : MonoBehaviour 
 {
 	/// <summary>
 	/// The player object found in Awake, the same one ply comes from. Every distance test in
 	/// FixedUpdate is measured against its position.
 	/// </summary>
 	private GameObject ctrl;
 	/// <summary>
 	/// Besides the listed values, shopwindow also stocks job 4 (the same potions as job 3,
 	/// cheaper), 5 (dearer weapons) and 6 (dearer armor). npcwindow hides the job button when job
 	/// is 0, and any value outside 1 to 6 leaves the shop slots showing whatever was loaded into
 	/// them last.
 	/// </summary>
 	public int job; //1 weapon trader, 2 armor trader, 3 potion trader
 	/// <summary>
 	/// In taskwindow, 0 and 1 act as gates rather than rewards: 0 reads the 10/11 values that
 	/// npcwindow writes for riddle_master and can load scene zc1, and 1 can load scene zc2. Values
 	/// 0 to 74 are also the range that the "already on another mission" refusal covers.
 	/// </summary>
 	public int questcode;
    /// <summary>
    /// When true, Start looks up two waypoint objects named after this object with the suffixes _t1
    /// and _t2, and FixedUpdate walks between them. Such an NPC never runs the talk-range code, so
    /// it never shows the marker or sets ply.interacted_npc.
    /// </summary>
    public bool travel;
    /// <summary>
    /// The sign picks the side, negative for evil and positive for good. It is compared directly
    /// with ply.behaviour, and limit/10 is the percentage printed in refusals, so -300 prints as
    /// %30.
    /// </summary>
    public int limit;
    /// <summary>
    /// Flips what limit means. When false, the limit caps how far toward its side the player may
    /// lean. When true, the player must reach at least the limit on that side.
    /// </summary>
    public bool extreme;
 	/// <summary>
 	/// The waypoint currently being walked to. It is always target1 or target2, and npcdosomething
 	/// swaps it after each pause.
 	/// </summary>
 	private Transform target;
    private Transform target1;
    private Transform target2;
    private MovementController ply;
    /// <summary>
    /// First child of a standing NPC, used as the talk marker: scale 0 hides it and scale 5 shows
    /// it. It stays null for travelling NPCs, and only the non-travel branch of FixedUpdate touches
    /// it.
    /// </summary>
    private Transform interact;
    /// <summary>
    /// Transform of the shared TALK button. It is shown and hidden by scale so that GameObject.Find
    /// can still reach the button.
    /// </summary>
    private Transform talk;
    /// <summary>
    /// True while walking. The arrival branch only runs while it is true and clears it, so the
    /// pause coroutine starts once per arrival and not on every step spent at the waypoint.
    /// </summary>
    private bool trav;
    /// <summary>
    /// True from arrival until npcdosomething finishes waiting. While set, the walk clip is not
    /// played and the idle and npc_do clips are queued instead.
    /// </summary>
    private bool stand;
    /// <summary>
    /// Set by shopwindow on this instance. While true, further shopwindow calls change nothing, and
    /// closewindow uses it to know whether the shop layout must be undone.
    /// </summary>
    private bool shopping;
    private Transform cam1;
    /// <summary>
    /// Transforms of the NPC_JOB and NPC_QUEST buttons. npcwindow and taskwindow hide or show those
    /// buttons through these by setting their scale.
    /// </summary>
    private Transform activejob;
    private Transform activequest;
    private Text name0;
    Text dia;
    Text que;
    Animation anim;
    /// <summary>
    /// The rotation captured in Start. FixedUpdate restores it when the player is between 10 and 11
    /// units away, so a standing NPC turns back to its original facing after the player walks off.
    /// </summary>
    Vector3 pose;
    /// <summary>
    /// m1 to m4 are the inventory, control, skill and destroy panels that npcwindow hides; m5 is
    /// the NPC panel it shows. m1 is the same INVENTORY_Panel object as inv.
    /// </summary>
    Transform m1;
    Transform m2;
    Transform m3;
    Transform m4;
    Transform m5;
    private QuestManager QU;
    /// <summary>
    /// Latch for hiding the marker and TALK button. It is set while the player is within talk range
    /// and cleared after the hide has run once, so this NPC does not rescale the shared TALK button
    /// on every step afterwards. Inside one block of FixedUpdate a local Vector3 with the same name
    /// exists; every other use of look there refers to this field.
    /// </summary>
    bool look = true;
    /// <summary>
    /// Reset to true at the start of npcwindow and set false by main-quest branches that have
    /// nothing to offer. It is read only when the NPC's questcode is 100, where it decides whether
    /// the quest button shows, and is then set back to true.
    /// </summary>
    bool mainbar = true;
    /// <summary>
    /// NPC_Panel position captured in Awake. shopwindow moves the panel to (380,402,0), and
    /// closewindow moves it back here.
    /// </summary>
    Vector3 default_position;
    Image item1;
    Image item2;
    Text shopitem_1;
    Text shopitem_2;
    Text shopprice_1;
    Text shopprice_2;
    Transform shop;
    Transform inv;
    Button speak;
    Button close;
    Button openshop;
    Button openquest;
    /// <summary>
    /// questcode saved by taskwindow for getquest. getquest is a parameterless button listener and
    /// cannot be handed the slot any other way.
    /// </summary>
    private int adress;


    /// <summary>
    /// Caches the shared UI objects by name and registers this instance's handlers on the four
    /// dialogue buttons. GameObject.Find only returns active objects, so these panels must be
    /// active when Awake runs. The rest of the class hides panels by scaling them to zero, which
    /// keeps them active and lets later Find calls still locate them.
    /// </summary>
    void Awake()
    {
        // Each NPC in the scene adds its own listener here, so one click on TALK, NPC_LEAVE,
        // NPC_JOB or NPC_QUEST invokes the handler on every NPC instance. The handlers take the
        // NPC from ply.interacted_npc, and the UI objects they write to are the same for all
        // instances.
        speak = GameObject.Find("TALK").GetComponent<Button>();
        speak.onClick.AddListener(npcwindow);
        close = GameObject.Find("NPC_LEAVE").GetComponent<Button>();
        close.onClick.AddListener(closewindow);
        openshop = GameObject.Find("NPC_JOB").GetComponent<Button>();
        openshop.onClick.AddListener(shopwindow);
        openquest = GameObject.Find("NPC_QUEST").GetComponent<Button>();
        openquest.onClick.AddListener(taskwindow);
        // Legacy Animation component. FixedUpdate plays the clips npc_idle, npc_walk and npc_do on
        // it by name.
        anim=gameObject.GetComponent<Animation>();
        QU=GameObject.Find("QUEST").GetComponent<QuestManager>();
        activejob=GameObject.Find("NPC_JOB").transform;
        activequest=GameObject.Find("NPC_QUEST").transform;
        ply=GameObject.Find("Player1").GetComponent<MovementController>();
        name0=GameObject.Find("NPC_NAME").GetComponent<Text>();
        dia=GameObject.Find("NPC_DIALOGUE").GetComponent<Text>();
        que=GameObject.Find("NPC_QUEST_TEXT").GetComponent<Text>();
        talk=GameObject.Find("TALK").transform;
        cam1=GameObject.Find ("DynamicCAM").transform;
        ctrl=GameObject.Find("Player1");
        shopitem_1=GameObject.Find("NPCITEMNAME_1").GetComponent<Text>();
        shopitem_2=GameObject.Find("NPCITEMNAME_2").GetComponent<Text>();
        shopprice_1=GameObject.Find("NPCPRICE_1").GetComponent<Text>();
        shopprice_2=GameObject.Find("NPCPRICE_2").GetComponent<Text>();
        item1=GameObject.Find("NPCITEM_1").GetComponent<Image>();
        item2=GameObject.Find("NPCITEM_2").GetComponent<Image>();
        shop=GameObject.Find("NPC_SHOP").transform;
        inv=GameObject.Find("INVENTORY_Panel").transform;
        default_position=GameObject.Find("NPC_Panel").transform.position;
        m1 = GameObject.Find("INVENTORY_Panel").transform;
        m2 = GameObject.Find("CONTROL_Panel").transform;
        m3 = GameObject.Find("SKILL_Panel").transform;
        m4 = GameObject.Find("DESTROY_WINDOW").transform;
        m5 = GameObject.Find("NPC_Panel").transform; 
    }
 	// Use this for initialization
 	void Start () 
 	{
        // Waypoints are found by name, so objects called <this name>_t1 and <this name>_t2 must
        // exist and be active, or .transform is taken on a null result. The NPC heads for _t1
        // first.
        if (travel == true)
        {
           target1=GameObject.Find(this.gameObject.name+ "_t1").transform;
           target2=GameObject.Find(this.gameObject.name+ "_t2").transform;
           target=target1;
        }
        else
        {
           // A standing NPC starts with its marker hidden. FixedUpdate scales it up only once the
           // player is in talk range.
           interact=this.transform.GetChild(0);
           interact.localScale= new Vector3(0,0,0);
        }
        pose=this.gameObject.transform.eulerAngles;
        look=true;
 	}
 	
 	/// <summary>
 	/// Runs every physics step. Every range test uses Dizt, which returns squared horizontal
 	/// distance, so each threshold is a square: 2500 is 50 units, 121 is 11, 100 is 10, 12 is about
 	/// 3.46 and 1 is 1. Beyond 50 units nothing runs at all, so a travelling NPC also stops where
 	/// it is while the player is far away.
 	/// </summary>
 	void FixedUpdate () 
 	{
 		// Height is ignored, so a player standing directly above the NPC at the same x and z gives
 		// 0.
 		float difit=Dizt(transform.position,ctrl.transform.position);
        if(difit<2500)
        {
                
                if(travel==false)
                {
                    // A standing NPC restarts the idle clip on every step while the player is
                    // within 50 units.
                    anim.Play("npc_idle");
                    // Inside 11 units the NPC reacts to the player. Nearer than 10 units it faces
                    // them; between 10 and 11 units it snaps back to pose, leaving a one-unit band
                    // where the rotation is reset.
                    if(difit<121)
                    {
                        if(difit<100)
                        {
                           // Copying the NPC's own height into the target keeps LookAt from
                           // tilting the NPC. A player 2 units higher still produces a purely
                           // horizontal turn.
                           Vector3 look=ctrl.transform.position;
                           look.y=this.transform.position.y;
                           this.transform.LookAt(look);
                        }
                        else
                        {
                           this.transform.eulerAngles=pose;
                        }
                        // Talk range is a squared distance under 12, so the player must be closer
                        // than about 3.46 units.
                        if(difit<12)
                        {
                                look=true;
                                Vector3 look2=ctrl.transform.position;
                                look2.y=this.transform.position.y;
                                transform.LookAt(look2);
                                // Writing this object's name is what makes the shared dialogue
                                // handlers act on this NPC. It is rewritten on every step in
                                // range, so closewindow's reset to null only lasts until the next
                                // step if the player stays close.
                                ply.interacted_npc=this.gameObject.name;
                                // The marker is scaled to 5 and then turned toward the DynamicCAM
                                // transform so that it faces the camera.
                                interact.localScale = new Vector3(5,5,5);
                                talk.localScale = new Vector3(1,1,1);
                                interact.LookAt(cam1);
                        }
                        else if(look==true)
                        {
                           // Reached only between talk range and 11 units. While look is true, the
                           // marker and TALK button are hidden once and look is cleared, so later
                           // steps in this band skip the hide.
                           interact.localScale = new Vector3(0,0,0);
                           talk.localScale = new Vector3(0,0,0);
                           look=false; 
                        }
                    }
                }


                


            else
            {

                

                // Travel branch. dzit is the squared horizontal distance to the current waypoint,
                // so 1 means one unit.
                float dzit=Dizt(transform.position,target.position);
                // LookAt aims at the waypoint's full position, so a waypoint at a different height
                // tilts the NPC and the forward step below follows that tilt.
                transform.LookAt(target);
                // Farther than 1 unit, the NPC keeps walking. A squared distance of exactly 1
                // matches neither branch, so on that step it neither moves nor starts a pause.
                if (dzit > 1)
                {
                    trav=true;
                    if(stand==false)
                    {
                      anim.Play("npc_walk");
                    }
                    // Moves along its facing at one unit per second. Inside FixedUpdate,
                    // Time.deltaTime returns the fixed timestep, so the speed does not depend on
                    // the frame rate.
                    transform.position += transform.forward * Time.deltaTime; 

                }
                else if(dzit<1 && trav==true)
                {
                    // Arrival. Clearing trav keeps this branch from firing again, stand suppresses
                    // the walk clip, and the coroutine owns the pause and the waypoint swap.
                    trav=false;
                    stand=true;
                    StartCoroutine(npcdosomething());
                }
                if(stand==true)
                {
                    // While standing, idle followed by npc_do is queued on each step until the
                    // coroutine clears stand.
                    anim.PlayQueued("npc_idle");
                    anim.PlayQueued("npc_do");
                }

            }
                 
        }

           
 	}

    /// <summary>
    /// Pause at a waypoint. It waits 8 seconds of scaled game time, switches target to the other
    /// waypoint and clears stand. The next FixedUpdate then finds the new target farther than 1
    /// unit away and the NPC walks again.
    /// </summary>
    IEnumerator npcdosomething()
    {
        yield return new WaitForSeconds(8);

        if(target==target1){target=target2;}
        else{target=target1;}

        stand=false;
    }

    /// <summary>
    /// Leaves the dialogue. It clears the player's interacted NPC, points the quest button back at
    /// taskwindow, swaps the NPC panel for the control panel and, if this instance opened the shop,
    /// undoes the shop layout. getquest, mainprogress and many taskwindow branches end here, so
    /// this is also where the quest button's listener gets reset after they replaced it.
    /// </summary>
    public void closewindow()
    {
        ply.interacted_npc=null;
        // taskwindow strips the quest button and attaches a single handler for the next click.
        // Stripping it again and adding taskwindow returns the button to its first-click behaviour
        // for the next conversation.
        openquest.onClick.RemoveAllListeners();
        openquest.onClick.AddListener(taskwindow);
        // The panels are looked up by name on every call. Because they are hidden by scale rather
        // than deactivated, GameObject.Find still finds them.
        GameObject.Find("CONTROL_Panel").transform.localScale=new Vector3(1,1,1);
        GameObject.Find("NPC_Panel").transform.localScale=new Vector3(0,0,0);
        // shopping is a per-instance flag while the objects it rescales are shared, so only an
        // instance that ran shopwindow restores the shop layout here.
        if(shopping==true)
        {
           shopping=false;
           GameObject.Find("SELL_ITEM").transform.localScale=new Vector3(0,0,0);
           // Returns the NPC panel to the position Awake recorded, undoing shopwindow's move to
           // (380,402,0).
           GameObject.Find("NPC_Panel").transform.position=default_position;
           shop.localScale=new Vector3(0,0,0);
           inv.localScale=new Vector3(0,0,0);
        }
    }
    /// <summary>
    /// Opens the NPC panel for ply.interacted_npc. It hides the other panels, picks the speaker
    /// name, dialogue and quest caption from that NPC's name and quest progress, decides whether
    /// the job and quest buttons show, and finally applies the good/evil limit. The name checks are
    /// separate if statements; each compares a different name, so at most one writes the texts. An
    /// NPC whose name matches none keeps whatever name and dialogue the panel showed last.
    /// </summary>
    public void npcwindow()
    {
        mainbar=true;
        ply.pad.doit=false;
        ply.upp.walk=false;
        m1.localScale=new Vector3(0,0,0);
        m2.localScale=new Vector3(0,0,0);
        m3.localScale=new Vector3(0,0,0);
        m4.localScale=new Vector3(0,0,0);
        // The NPC panel appears only while ply.Alive is true. The four other panels are hidden
        // either way.
        if(ply.Alive==true){m5.localScale=new Vector3(1,1,1);}
        // These are the interacted NPC's values. job is the trader type, where 0 means no shop.
        // questcode is the quest slot: -1 means no quest, 100 means a main-quest giver, and any
        // other value is an index into ply.quest. limit is the good/evil limit, where 0 means no
        // requirement.
        int job=GameObject.Find(ply.interacted_npc).GetComponent<NPC>().job;
        int questcode=GameObject.Find(ply.interacted_npc).GetComponent<NPC>().questcode;
        int limit= GameObject.Find(ply.interacted_npc).GetComponent<NPC>().limit;
        // Default quest caption. The branches below overwrite it when they have their own, and
        // NPCs without one keep this text.
        que.text="I CAN HELP!";
        // riddle_master writes its own quest slot from the player's level before reading it: below
        // level 30 the slot becomes 10, otherwise 11. taskwindow's questcode 0 branch tests these
        // same two values. A level-29 player gets 10 and the "not experienced enough" reply there;
        // a level-30 player gets 11 and scene zc1.
        if (ply.interacted_npc=="riddle_master")
        {
            if(ply.Level<30){ply.quest[questcode]=10;}
            else{ply.quest[questcode]=11;}
            if(ply.quest[questcode]==10)
            {
                name0.text="Mysterious Man";
                dia.text="Oh, a stranger, what brought you here, kid ? ";
                que.text="CAN I PASS?";
            }
            else if(ply.quest[questcode]==11)
            {
                name0.text="Mysterious Man";
                dia.text="Oh, you again, but this time you are much more diffrent. I can lead the way for next floor if you want.";
                que.text="LET'S GO!";
            }
        }
        // States 0, 1 and 2 give the offer, the waiting line and the result. taskwindow's
        // questcode 1 branch uses the same speaker name; it moves 0 to 1 through getquest and
        // loads scene zc2 at state 2.
        if (ply.interacted_npc=="grimoire_master")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Ghoulish Man";
                dia.text="Book says it all. Creatures who stuck between hell and heaven will reborn here. If you are powerful enough, you shall pass.";
                que.text="CALL THEM!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Ghoulish Man";
                dia.text="Monsters are called... Go and meet your destiny!";
                que.text="OK";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Ghoulish Man";
                // At state 2, boss_list[7] chooses the reply. 0 gives the pass caption, and 1
                // gives the wait message with mainbar set to false.
                if(ply.boss_list[7]==0)
                {
                   dia.text="You have passed the test... ";
                   que.text="LET'S GO!"; 
                }
                else if(ply.boss_list[7]==1)
                {
                   dia.text="We have to wait for our master to come back... \n ( All Bosses are refreshed after each 10 levels )";
                   // mainbar changes the quest button only when the NPC's questcode is 100. With
                   // any other questcode the button follows the side quest state further down.
                   mainbar=false;
                }
                
            }
        }
        // Villagers with fixed lines set only the name and dialogue. The quest caption stays at
        // its default, and the buttons follow the NPC's job and questcode.
        if (ply.interacted_npc=="man_village_1")
        {
            name0.text="Villager";
            dia.text="Hills around the Eisya village, surrounds this whole area. So it is safe to be here, that path near me will lead your way out of the village. ";
        }
        if (ply.interacted_npc=="woman_mother")
        {
            name0.text="Mom";
            dia.text="Anytime, you can come back and visit me ! ";
        }
        if (ply.interacted_npc=="woman_village_2")
        {
            name0.text="Villager";
            dia.text="Me and my family are living here for long years. But i heard there is a person in this village who was told to be... uhh i forgot. But recording to what fortune teller said, someone is diffrent than us in this village... ";
        }
        if (ply.interacted_npc=="man_pubber")
        {
            name0.text="Bartender";
            dia.text="What can i do for you ? Wanna take a drink ?";
        }
        if (ply.interacted_npc=="man_inn")
        {
            name0.text="Villager";
            dia.text="Whaaa, i have been reading documentaries of forbidden mountain library, i would go there and get original books by myself i were able to fight!";
        }
        if (ply.interacted_npc=="woman_inn")
        {
            name0.text="Villager";
            dia.text="Worst thing about Eisya village is it's just standing near of the red cursed tower... Oh, didn't you know that ? Just on the top of the mountain.";
        }
        // Uses no questcode of its own; it reads slot 27 directly.
        if (ply.interacted_npc=="woman_booker")
        {
            name0.text="Villager";
            // Slot 27 is the one taskwindow's questcode 27 branch sets to 3 on hand-in, and only
            // the value 3 selects the gate-open line.
            if(ply.quest[27]!=3)
            {
                dia.text="Looks like bookshelves are blocking the way to garden. Maybe you need something to trigger SOMETHING ?";
            }
            else
            {
                dia.text="King's guest, please enter, gate has been opened for you.";
            }
        }
        // Pure level check with no state change. Level 49 gets the refusal; level 50 and above get
        // the open-doors line.
        if (ply.interacted_npc=="woman_worker1")
        {
            name0.text="Worker";
            if(ply.Level<50)
            {
                dia.text="We only open the door for experienced ones, i am really sorry, young man.";
            }
            else
            {
                dia.text="Castle doors are always open to our top-line visitors.";
            }
        }
        // Side-quest NPCs share one pattern on ply.quest[questcode]: 0 gives the offer, 1 the
        // reminder, 2 the hand-in prompt and 3 a closing line with no caption, since the quest
        // button is hidden at 3 further down. Any other value writes nothing. The taskwindow
        // branch with the same speaker name, questcode 2, turns state 2 into 3 and drops
        // weapon_SteelKlinge.
        if (ply.interacted_npc=="man_blacksmith")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Blacksmith Ryon";
                dia.text="Isn't it such a nice day ? It would be soothing for me to get some break, do you have some time to give me a hand ?";
                que.text="TELL ME MORE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Blacksmith Ryon";
                dia.text=" Thanks for helping !";
                que.text="OK";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Blacksmith Ryon";
                dia.text=" You are still alive ! Did you find my steel bar ?";
                que.text="YES";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Blacksmith Ryon";
                dia.text="If it weren't for you, i would still be in trouble with transporting my materials.";
            }

        }
        // Same four-state pattern. The matching taskwindow branch, questcode 3, drops
        // armor_SteelArmor on hand-in.
        if (ply.interacted_npc=="man_armormarket")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Merchant Ksuga";
                dia.text="Ah, merchanting is one of the most lucrative ways for money making. Sadly i have been having trouble with it, would you mind giving me a hand?";
                que.text="OF COURSE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Merchant Ksuga";
                dia.text=" I am glad you are still alive !";
                que.text="OK";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Merchant Ksuga";
                dia.text=" Please tell me it is good news !";
                que.text="IT IS !";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Merchant Ksuga";
                dia.text="I am trying my best as a merchant.";
            }

        }
        // Matches taskwindow's questcode 4 branch, which adds 2500 to ply.gold when state 2 is
        // handed in.
        if (ply.interacted_npc=="man_farmer")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Old Farmer Ganobe";
                dia.text="It's almost time to start seeding for this year, but we have a problem here, would you mind to help us?";
                que.text="TELL ME MORE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Old Farmer Ganobe";
                dia.text="That vase holds huge amount of seeds !";
                que.text="OK";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Old Farmer Ganobe";
                dia.text="Here you are ! What happened ?";
                que.text="FOUND IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Old Farmer Ganobe";
                dia.text="Farming may seem easy job to choose, but it requires so much devotion and patience.";
            }

        }
        // Matches taskwindow's questcode 7 branch, whose hand-in adds 70000 experience.
        if (ply.interacted_npc=="woman_harvester")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Aiome";
                dia.text="Hey you ! I need your help, please i promise i will reward you.";
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Aiome";
                dia.text="I really need that book.";
                que.text="OK";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Aiome";
                dia.text="Here you are ! What happened ?";
                que.text="HERE IT IS!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Aiome";
                dia.text="Please leave me alone, i am reading my favorite book.";
            }

        }
        // At state 3 the speaker name changes to a titled form. The matching taskwindow branch,
        // questcode 8, unlocks WILDSLASH on hand-in.
        if (ply.interacted_npc=="man_gmaster")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Okami";
                dia.text="Ah... young people of this generation are cancer. Do you have some time to listen real struggle, kid ?";
                que.text="EH, OK";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Okami";
                dia.text="I was 6 when i first murdered someone. Bandits plundered our village and i saw my mother sliced into two pieces in one sword-swing. Then i decided to learn how to do it.";
                que.text="OH, AND?";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Okami";
                dia.text="You are late...";
                que.text="SORRY, HERE";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Master Okami";
                dia.text="Listen carefully, there is no silience on this world. This is a curse, for our existence.";
            }

        }


        // Matches taskwindow's questcode 6 branch, which unlocks SELFCARE, sets passive_skills[0]
        // and recalculates stats.
        if (ply.interacted_npc=="woman_shepherd")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Shepherd Henna";
                dia.text="Since my husband passed away, i am responsible of all these farming work as an old woman... Would you mind to help?";
                que.text="YES, YEAH";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Shepherd Henna";
                dia.text="GRRAAH ! Why you are here kiddo !? Be useful and go get that mushroom, otherwise i won't be able to do all this work... please...";
                que.text="SORRY, EH";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Shepherd Henna";
                dia.text="Oh, you are here, please tell me you found it.";
                que.text="I FOUND IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Shepherd Henna";
                dia.text="Farming may seem relaxing , actually it does but... once you are old to do hard part of it , your whole life gets worse than ever.";
            }

        }
        // Matches taskwindow's questcode 9 branch, whose hand-in adds 70000 experience.
        if (ply.interacted_npc=="man_niceguy")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Zan the Silent";
                dia.text="Hey, listen, listen the nature, everything sounds relaxing but, for me something is missing...";
                que.text="WHAT IS IT?";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Zan the Silent";
                dia.text="Most of the time , an animal will be a better friend for you than humans. Humans just bring trouble.";
                que.text="HMM..";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Zan the Silent";
                dia.text="My blue bird... Is it... alive ? Where is it?";
                que.text="SORRY";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Zan the Silent";
                dia.text="Does being silent seemed easy to you ? Sometimes, it is most hard thing to do, times like just you need to, you must to, but you can not...";
            }

        }
        // Matches taskwindow's questcode 17 branch, which pays 3000 gold. Because it is 17 or
        // above, complatequest resets ply.questmob_side for it.
        if (ply.interacted_npc=="woman_rich")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Enini";
                dia.text="Oh hi, do you know that we own half of this village ? oh.. ? whatever, we are having an issue with those pests around, will you work for me ? Of course you will get paid.";
                que.text="I WILL DO IT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Enini";
                dia.text="Ratkets are pure trouble !";
                que.text="HMM..";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Enini";
                dia.text="Good news , ratkets went away. You did it , i know it...";
                que.text="RIGHT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Enini";
                dia.text="Ahh.. since we own most of the farm areas and buildings of this village, i have no worries about my children's future.";
            }

        }
        // Matches taskwindow's questcode 18 branch, which passes 9 to each potion call on hand-in.
        if (ply.interacted_npc=="woman_healer")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Healer Vecce";
                dia.text="Hello. I am working as a healer here, which gives me hard time sometimes. Since i am busy ,can you do me a favor ?";
                que.text="YES I CAN!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Healer Vecce";
                dia.text="Poor birdigs, everything is for science...";
                que.text="HMM..";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Healer Vecce";
                dia.text="Did you collect them?";
                que.text="YEAH!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Healer Vecce";
                dia.text="Being healer is not an ordinary job. I hope you understand this.";
            }

        }
        // Matches taskwindow's questcode 11 branch, which unlocks AGILE and sets
        // passive_skills[1].
        if (ply.interacted_npc=="man_rik")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Rik the Alcoholic";
                dia.text="Ya kid ! Wanne- *hic* listen ma stori ?";
                que.text="YES I DO!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Rik the Alcoholic";
                dia.text="Drin- *hic* ain't cheap kid!";
                que.text="MHM";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Rik the Alcoholic";
                dia.text="Goo- *hic* news eh?";
                que.text="YEAH!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Rik the Alcoholic";
                dia.text="Good drinks are alwayz expens- *hic*.";
            }

        }
        // Matches taskwindow's questcode 19 branch, which unlocks WINDWHIRL.
        if (ply.interacted_npc=="man_tail")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Tail";
                dia.text="This bookmark, dry blue flower, was a gift from my love.. Wanna listen my whole story? ";
                que.text="OFCOURSE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Tail";
                dia.text="Ratacula is unable to live under light.";
                que.text="OH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Tail";
                dia.text="You are still standing as a single piece. Impressing. What about Ratacula?";
                que.text="KILLED HIM!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Tail";
                dia.text="Worst thing about life is 'love'... It is source of both hapiness and sorrow. I wish it didn't exist.";
            }

        }
        // Matches taskwindow's questcode 20 branch, which pays 10000 gold.
        if (ply.interacted_npc=="man_blacksmith2")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Blacksmith Izon";
                dia.text="Yo, young man! Do you have some time for a task ? ";
                que.text="YES I DO!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Blacksmith Izon";
                dia.text="Gobrins are generally aggressive.";
                que.text="AND...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Blacksmith Izon";
                dia.text="You look tired, i guess you were able to handle it.";
                que.text="OFCOURSE";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Blacksmith Izon";
                dia.text="Smithing can be considered as an art, not everyone is capable of it.";
            }

        }
        // Matches taskwindow's questcode 12 branch, which unlocks STAINLESS, sets
        // passive_skills[2] and then calls ply.inv.Check.
        if (ply.interacted_npc=="man_merchant2")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Merchant Tafek";
                dia.text="Hello, umm, it is really hard to leave town as a merchant. Can you spare some time for a little and easy work.";
                que.text="I CAN!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Merchant Tafek";
                dia.text="That book is kinda important. It has secrets of armor useage.";
                que.text="HM...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Merchant Tafek";
                dia.text="Oh, let me guess, you found it right?";
                que.text="I FOUND IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Merchant Tafek";
                dia.text="In order to become a successful seller, you need to master on useage of stuff that you are selling.";
            }

        }
        // Matches taskwindow's questcode 21 branch. Its hand-in gives no item, gold or skill; it
        // only writes state 3 and clears the active quest.
        if (ply.interacted_npc=="woman_sick")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Jana";
                dia.text="Oh please can you help us ? My son is dying !";
                que.text="TELL ME!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Jana";
                dia.text="Sheye's feather contains special ingredient";
                que.text="HM...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Jana";
                dia.text="Hey, really !? DO you HAVE it?";
                que.text="I DO !";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Jana";
                dia.text="Thanks for everything!";
            }

        }
        // Matches taskwindow's questcode 22 branch, which unlocks BOULDER and sets
        // passive_skills[5].
        if (ply.interacted_npc=="man_castleknight")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Knight Rugel";
                dia.text="It's an honour to stay here as a guard of royal blood, yet it is busy job to do. Do you have some time for extra job?";
                que.text="I DO!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Knight Rugel";
                dia.text="Beyets can be found at Mountain Cave, Its in the middle of Eisya, south part of the mountain.";
                que.text="OH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Knight Rugel";
                dia.text="Looks like you are done with your quest...";
                que.text="YES !";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Knight Rugel";
                dia.text="Real Knight must have strong stance.";
            }

        }
        // Matches taskwindow's questcode 23 branch, which drops weapon_DarkknightKlinge.
        if (ply.interacted_npc=="man_darkknight1")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="General Reize";
                dia.text="Those zeni-lover scums are making me sick... But we MUST participate in holy convention, it is our grand order that is given by Captain Yzrin. If you can be my hand for a while, you may get an award.";
                que.text="YES SIR!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="General Reize";
                dia.text="I already told you what to do...";
                que.text="EH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="General Reize";
                dia.text="Nice, there is no way for you to not do the job in this whole time.";
                que.text="RIGHT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="General Reize";
                dia.text="Once convention is over, i don't think single paladin here will be able to stay alive.";
            }

        }
        // Matches taskwindow's questcode 24 branch, which drops armor_DarkPlate.
        if (ply.interacted_npc=="man_darkknight2")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Zan the Grand Darkknight";
                dia.text="Paladins!? peeh.. Those zeni scum ,wanna-be heroes are nothing but burden for Eisya. I need you to take this mission for not letting them doing something stupid when we are not around.";
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Zan the Grand Darkknight";
                dia.text="You definetly have to destory that insane creature,";
                que.text="HM...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Zan the Grand Darkknight";
                dia.text="I think that you are probably done with that mission.";
                que.text="YES!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Zan the Grand Darkknight";
                dia.text="Paladins? Lightbringer-lovers? i think it is just, DUMBS?.";
            }

        }
        // Matches taskwindow's questcode 25 branch, which drops weapon_PaladinKlinge.
        if (ply.interacted_npc=="man_paladin1")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="General Hylan";
                dia.text="Those barbaric and evil beings has nothing to do here, we are already on the path of truth and light, i want you to do this task while Paladins are waiting here for the holy covention.";
                que.text="YES SIR!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="General Hylan";
                dia.text="While i, as a General here, i needed somebody for an outside-job. I told you what to do...";
                que.text="EH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="General Hylan";
                dia.text="I am glad you fought in our side.";
                que.text="RIGHT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="General Hylan";
                dia.text="I hope King will soon realize that those so called Dark-Knights do not belong to royal community.";
            }

        }

        // Matches taskwindow's questcode 26 branch, which drops armor_PaladinPlate.
        if (ply.interacted_npc=="man_paladin2")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Fateris the Grand Paladin";
                dia.text="We need recruitment since holy convention took our high-ranked member's lot of time. Would you mind to enlist ? You will be awarded.";
                que.text="OFCOURSE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Fateris the Grand Paladin";
                dia.text="Both DarkKnights and Paladins are bush with the council, so this strike is our chance...";
                que.text="HM...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Fateris the Grand Paladin";
                dia.text="I need to hear some good news.";
                que.text="I DID IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Fateris the Grand Paladin";
                dia.text="Yes, we are on the path of light. But still, there are no rules in the war.";
            }

        }
        // Matches taskwindow's questcode 27 branch. That slot is also read by woman_booker's
        // dialogue once it reaches 3.
        if (ply.interacted_npc=="man_king")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="King Eret III";
                dia.text="I need a hero young citizen, Would you take your life into risk and do this task for our Kingdom ?";
                que.text="YES MY LORD?";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="King Eret III";
                dia.text="I know it is strange to hear reality behind that crown but it is just how it is.";
                que.text="OH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="King Eret III";
                dia.text="You are qualified. I know you got that crown.";
                que.text="RIGHT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="King Eret III";
                dia.text="That tower on the mountain, it is greater than greatest danger humanity had. i gathered all knights here, because we cannot choose a side while threat is towards all human race.";
            }

        }

        // Matches taskwindow's questcode 28 branch, which drops armor_CommanderPlate.
        if (ply.interacted_npc=="man_commander")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Commander Vegep";
                dia.text="Hey, young kid, i need a hand for something. It's about killing stuff, you may like it.";
                que.text="TELL ME!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Commander Vegep";
                dia.text="You need to be quicker about that task...";
                que.text="EH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Commander Vegep";
                dia.text="Let's guess that you are already done eh?";
                que.text="TRUE!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Commander Vegep";
                dia.text="I am here, defending the royal blood. Thanks for your extra helps.";
            }

        }
        // Matches taskwindow's questcode 29 branch, which drops armor_ChampionPlate.
        if (ply.interacted_npc=="woman_queen")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Azryt the Queen";
                dia.text="This armor is standing here for years, i can give it tou you if you can handle this quest.";
                que.text="PLEASE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Azryt the Queen";
                dia.text="Was it too hard for you?";
                que.text="EH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Azryt the Queen";
                dia.text="I can't believe, but no, actually i can, your eyes tells everything.";
                que.text="I DID IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Azryt the Queen";
                dia.text="I am glad somebody who is in royal army good enough to take that armor from it's stand.";
            }

        }
        // Matches taskwindow's questcode 30 branch, which unlocks DEVOTED, sets passive_skills[3]
        // and recalculates stats.
        if (ply.interacted_npc=="woman_princess")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Princess Honne";
                dia.text="By the name of Amael, Goddess of Devotion, would you do something for us?";
                que.text="TELL ME!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Princess Honne";
                dia.text="I am waiting for good news.";
                que.text="OH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Princess Honne";
                dia.text="Yes i knew it, i knew that you can do it, i prayed to gods all the time when you are gone.";
                que.text="IT IS DONE!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Princess Honne";
                dia.text="Always remember, Amael's light won't leave you alone if you don't leave praying to her.";
            }

        }
        // Matches taskwindow's questcode 31 branch, which unlocks UPPERCUT.
        if (ply.interacted_npc=="man_hawk")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Hawk";
                dia.text="I am secretly guarding this castle, not having shiny armor or fancy sword doesn't mean you are weak. Wanna learn some stuff from me?";
                que.text="YES PLEASE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Hawk";
                dia.text="It isn't that hard kid.";
                que.text="EH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Hawk";
                dia.text="Finally...";
                que.text="YES!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Hawk";
                dia.text="Technique is key of the battle, power is just payback of your well landings.";
            }

        }
        // Matches taskwindow's questcode 5 branch, which drops weapon_ChampionKlinge. getquest has
        // no objective text for slot 5, so the side objective keeps its previous text.
        if (ply.interacted_npc=="man_prince")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Prince Koneh";
                dia.text="I am not right person to carry champion's glaive. Would you give it a try ? Can you handle the Quest of Champions?";
                que.text="I CAN!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Prince Koneh";
                dia.text="It is just it is, go east, find the previous champion glaive then bring it back here.";
                que.text="HM...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Prince Koneh";
                dia.text="DO YOU HAVE IT?";
                que.text="I DO!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Prince Koneh";
                dia.text="Use Champion Glaive to protect innocent, banish evil.";
            }

        }

        // Matches taskwindow's questcode 10 branch, whose hand-in only writes state 3 and clears
        // the active quest.
        if (ply.interacted_npc=="man_rednecklace")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Taleteller";
                dia.text="Once upon a time, after the night and before the morning, sky inked in red, then Niuru's tear fall from the heaven...";
                que.text="AND?!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Taleteller";
                dia.text="There is a mountain, far away from here, once you find the enterance...";
                que.text="OH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Taleteller";
                dia.text="Every story must have an end...";
                que.text="I FOUND IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Talleteller";
                dia.text="When feathers of pegons turn into golden leaves, maybe... maybe one day young boy will be able to see what is behind the curtain.";
            }

        }
        // Matches taskwindow's questcode 13 branch, which unlocks IMMUNE and sets
        // passive_skills[4].
        if (ply.interacted_npc=="man_chef")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Chef Roto";
                dia.text="Hey hey hey hey... Don't go anywhere i have a just little, single task for you, do me a favor please.";
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Chef Roto";
                dia.text="As i said, it is kinda rare, but won't that hard to find it...";
                que.text="HM...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Chef Roto";
                dia.text="Hey hey please tell me you have it, i need to be in a hurry about this evening's meal.";
                que.text="GOT IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Chef Roto";
                dia.text="Uh oh, you again... I am busy right now, let's talk after the dinner?";
            }

        }
        // Matches taskwindow's questcode 14 branch, whose hand-in adds 70000 experience.
        if (ply.interacted_npc=="man_farmer2")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Farmer Galb";
                dia.text="I am in trouble young man... Would you mind to help me?";
                que.text="OFCOURSE!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Farmer Galb";
                dia.text="Please... I am hopeless about future of my farm.";
                que.text="OH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Farmer Galb";
                dia.text="I just want to hear good news from you.";
                que.text="I HAVE IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Farmer Galb";
                dia.text="Plants are going to grow well. Thanks for everything.";
            }

        }
        // Matches taskwindow's questcode 15 branch, which pays 3000 gold.
        if (ply.interacted_npc=="woman_shepherd2")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Shepherd Nanem";
                dia.text="Ey kiddo, Isn't it such another nice day in Eisya? Sadly, i am having an issue with my sheep herd, will you help me?";
                que.text="I CAN!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Shepherd Nanem";
                dia.text="One sheep is missing... that would cause drastic decrease to my income.";
                que.text="EH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Shepherd Nanem";
                dia.text="Ahaaa! you found it right?";
                que.text="RIGHT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Shepherd Nanem";
                dia.text="I have never seen snow in Eisya, my sheep herd reminds me snow from the north pass.";
            }

        }
        // Matches taskwindow's questcode 16 branch, which drops weapon_Nagamaki. For this slot,
        // getquest also loads a quest icon sprite.
        if (ply.interacted_npc=="man_mert")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Mert";
                dia.text="Hello, if you are interested, i have a special quest for you, but it is also extremely hard to do. What do you say?";
                que.text="TELL ME!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Mert";
                dia.text="I can't tell you her name, because i have *reasons*.";
                que.text="PFFT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Mert";
                dia.text="So, you met her right? WOOOAAH my heart is going to break out from my chest!!!";
                que.text="I SAW HER!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Mert";
                dia.text="I wanted to be a warrior, just so as to reach her. But if she doesn't want me there, i can just wait for night time to see her in my dreams.";
            }

        }
        // Matches taskwindow's questcode 32 branch, which unlocks EXECUTIONER.
        if (ply.interacted_npc=="man_lenosan")
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Leno";
                dia.text="So, you were experienced enough to pass through the first gate, are you also experienced enough to slay the slaughter?";
                que.text="WHAT?";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Leno";
                dia.text="If you already cleared your mission for this floor, you pass to the next and last one.";
                que.text="HMM..";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Leno";
                dia.text="Hey you, you really did it?.. Eww what a neat job!!";
                que.text="I DID IT!";
            }
            else if(ply.quest[questcode]==3)
            {
                name0.text="Leno";
                dia.text="You just beat one of the toughest person alive, be careful next time. ";
            }

        }
        // Main-quest NPCs read ply.questmain instead of a quest slot. The mayor's stages are 0
        // (offer), 11 (hunting), 12 (hand-in) and 13 or more (finished, with mainbar false).
        // mainprogress moves 0 to 11, and taskwindow moves 12 to 13.
        if (ply.interacted_npc=="man_mayor")
        {
            if(ply.questmain==0)
            {
                name0.text="Mayor Lahgen";
                dia.text="Oh, you are here, we already talked to your parents that you are not a kid anymore and you can help us for our village's destiny.";
                que.text="YES SIR!";
            }
            else if(ply.questmain==11)
            {
                name0.text="Mayor Lahgena";
                dia.text="Rackons... ";
                que.text="OK";
            }
            else if(ply.questmain==12)
            {
                name0.text="Mayor Lahgen";
                dia.text="You look tired, was it too much for you ?";
                que.text="EASY AS PIE!";
            }
            else if(ply.questmain>=13)
            {
                // Every main-quest NPC ends with a ">= next stage" branch, so its closing line
                // keeps showing for all later progress.
                name0.text="Mayor Lahgen";
                dia.text="I have no worries for future of this village, since you are here.";
                mainbar=false;
            }

        }
        // Tengen's stages follow the mayor's. Below 13 a fixed line shows with mainbar false; then
        // 13 is the offer, 14 the search, 15 the hand-in, and 16 or more finished. A questmain of
        // 12 still gives the fixed line, because the mayor's hand-in has not run yet.
        if (ply.interacted_npc=="man_tengen")
        {
            if(ply.questmain<13)
            {
                name0.text="Tengen The Warrior";
                dia.text="You are not a warrior when you just swing your blade, you are a warrior when you kill someone with it.";
                mainbar=false;
            }
            else if(ply.questmain==13)
            {
                name0.text="Tengen The Warrior";
                dia.text="I heard you have been dealing with some rackons lately, but don't worry, this time it won't be something like that.";
                que.text="ALRIGHT!";
            }
            else if(ply.questmain==14)
            {
                name0.text="Tengen The Warrior";
                dia.text="That stone was clearly diffrent.";
                que.text="UM, AND?";
            }
            else if(ply.questmain==15)
            {
                name0.text="Tengen The Warrior";
                dia.text="Tell me good news.";
                que.text="I FOUND IT!";
            }
            else if(ply.questmain>=16)
            {
                name0.text="Tengen The Warrior";
                dia.text="You can't learn new techniques by yourself, you need to find masters around the Eisya.";
                mainbar=false;
            }

        }
        // Stages 16 offer, 17 in progress, 18 hand-in. Below 16 and from 19 on, the quest button
        // is hidden through mainbar.
        if (ply.interacted_npc=="man_lasin")
        {
            if(ply.questmain<16)
            {
                name0.text="Lasin";
                dia.text="Knowledge is both key for chaos and peace. Real power is the will for using it. ";
                mainbar=false;
            }
            else if(ply.questmain==16)
            {
                name0.text="Lasin";
                dia.text="Yes, you are here but bad news, i won't tell you to do something random, this time it has great importance for our village...";
                que.text="AND?";
            }
            else if(ply.questmain==17)
            {
                name0.text="Lasin";
                dia.text="Don't go there if you don't have steel gear or higher yet. Help villagers to make money and items for yourself. But if you are already ready...";
                que.text="YES ?";
            }
            else if(ply.questmain==18)
            {
                name0.text="Lasin";
                dia.text="Your aura is scary, looks like it was a bit hard for you ?";
                que.text="EASY !";
            }
            else if(ply.questmain>=19)
            {
                name0.text="Lasin";
                dia.text="I know why, we humans civilizited and destroyed the nature, thats why gobrin race is against us. Before our existence, they were residents. So , we are strangers, so disrespectful strangers...";
                mainbar=false;
            }

        }
        // Stages 19, 20 and 21, taking over from Lasin's hand-in, which sets 19.
        if (ply.interacted_npc=="woman_yurya")
        {
            if(ply.questmain<19)
            {
                name0.text="Yurya";
                dia.text="Isn't it such a beautiful day in the Grand Castle?. ";
                mainbar=false;
            }
            else if(ply.questmain==19)
            {
                name0.text="Yurya";
                dia.text="Hey, you are that person right? I know i can trust Lasin, yet i need to trust 'you', will you listen?";
                que.text="YES!";
            }
            else if(ply.questmain==20)
            {
                name0.text="Yurya";
                dia.text="I won't be that hard, you can handle this!";
                que.text="HMM...";
            }
            else if(ply.questmain==21)
            {
                name0.text="Yurya";
                dia.text="You are just about to pass the test...";
                que.text="YEH!";
            }
            else if(ply.questmain>=22)
            {
                name0.text="Yurya";
                dia.text="Don't tell anyone but i really hate those guards in town, we don't need them, even you can handle them alone... maybe?";
                mainbar=false;
            }

        }
        // Stages 22, 23 and 24, reached after Yurya's hand-in sets 22.
        if (ply.interacted_npc=="man_arink")
        {
            if(ply.questmain<22)
            {
                name0.text="Arink";
                dia.text="I am working here as an apprentice swordsman.";
                mainbar=false;
            }
            else if(ply.questmain==22)
            {
                name0.text="Arink";
                dia.text="I guess i can trust you. Will you accept my task?";
                que.text="I DO!";
            }
            else if(ply.questmain==23)
            {
                name0.text="Arink";
                dia.text="As i told you, you need to go to Eastern part of Eisya...";
                que.text="EH...";
            }
            else if(ply.questmain==24)
            {
                name0.text="Arink";
                dia.text="Did you find it!?";
                que.text="OFCOURSE!";
            }
            else if(ply.questmain>=25)
            {
                name0.text="Arink";
                dia.text="Apprentice Swordsman ? I have already mastered on 'Grand-Blade' arts, i trust you, you will keep my secret right? This is for future of Eisya.";
                mainbar=false;
            }

        }
        // Stages 25, 26 and 27, reached after Arink's hand-in sets 25.
        if (ply.interacted_npc=="man_bork")
        {
            if(ply.questmain<25)
            {
                name0.text="Bork";
                dia.text="In my time, men were much more dominant.";
                mainbar=false;
            }
            else if(ply.questmain==25)
            {
                name0.text="Bork";
                dia.text="Eyy, i heard the news, will you accept this 'so dangerous' quest?";
                que.text="OFCOURSE!";
            }
            else if(ply.questmain==26)
            {
                name0.text="Bork";
                dia.text="North-East Eisya, superior gobrin is there.";
                que.text="HM...";
            }
            else if(ply.questmain==27)
            {
                name0.text="Bork";
                dia.text="So.. Did you already kill him?";
                que.text="I DID IT!";
            }
            else if(ply.questmain>=28)
            {
                name0.text="Bork";
                dia.text="Heyy, Do you know that i was leading the Grand-Blades just a few years ago. I believe you won't tell that to anyone.";
                mainbar=false;
            }

        }
        // Stages 28, 29 and 30, reached after Bork's hand-in sets 28.
        if (ply.interacted_npc=="woman_illa")
        {
            if(ply.questmain<28)
            {
                name0.text="Illa";
                dia.text="Hm? Do i know you?";
                mainbar=false;
            }
            else if(ply.questmain==28)
            {
                name0.text="Illa";
                dia.text="So you are "+ ply.name+ " right? Are you ready for another task? ";
                que.text="SURE!";
            }
            else if(ply.questmain==29)
            {
                name0.text="Illa";
                dia.text="I have not much to say...";
                que.text="EH...";
            }
            else if(ply.questmain==30)
            {
                name0.text="Illa";
                dia.text="I guess you are already done.";
                que.text="RIGHT!";
            }
            else if(ply.questmain>=31)
            {
                name0.text="Illa";
                dia.text="Best offense is just pure offense... Hm?";
                mainbar=false;
            }

        }
        // Stages 31, 32 and 33, reached after Illa's hand-in sets 31.
        if (ply.interacted_npc=="man_leleri")
        {
            if(ply.questmain<31)
            {
                name0.text="Leleri";
                dia.text="Shh, go away, I am hiding myself here!";
                mainbar=false;
            }
            else if(ply.questmain==31)
            {
                name0.text="Leleri";
                dia.text="Hey hey, did anybody see you? This is my hideout, by the way, are you ready for my mission?";
                que.text="YES!";
            }
            else if(ply.questmain==32)
            {
                name0.text="Leleri";
                dia.text="Hey hey why you are here!?";
                que.text="EH...";
            }
            else if(ply.questmain==33)
            {
                name0.text="Leleri";
                dia.text="Uh uh uh ! You are done!?";
                que.text="DONE!";
            }
            else if(ply.questmain>=34)
            {
                name0.text="Leleri";
                dia.text="What? Eh! Hm? Go Away!";
                mainbar=false;
            }

        }
        // Stages 34, 35 and 36, reached after Leleri's hand-in sets 34. The finished state here is
        // 37 or more.
        if (ply.interacted_npc=="man_noyo")
        {
            if(ply.questmain<34)
            {
                name0.text="Noyo";
                dia.text="We have nothing to talk.";
                mainbar=false;
            }
            else if(ply.questmain==34)
            {
                name0.text="Noyo";
                dia.text=string.Empty;
                que.text="YES!";
            }
            else if(ply.questmain==35)
            {
                name0.text="Noyo";
                dia.text=string.Empty;
                que.text="EH...";
            }
            else if(ply.questmain==36)
            {
                name0.text="Noyo";
                dia.text=string.Empty;
                que.text="DONE!";
            }
            else if(ply.questmain>=37)
            {
                name0.text="Noyo";
                dia.text=string.Empty;
                mainbar=false;
            }

        }
        // The job button depends only on the interacted NPC's job, and shopwindow is reached
        // through this button.
        if(job==0)
        {
            activejob.transform.localScale=new Vector3(0,0,0);
        }
        else
        {
            activejob.transform.localScale=new Vector3(1,1,1);
        }
        // Quest button rule: hidden for -1, decided by mainbar for 100, and for a side quest shown
        // in every state except 3. A side quest at state 1 keeps the button, so the player can
        // still get the reminder from taskwindow.
        if(questcode==-1)
        {
            activequest.transform.localScale=new Vector3(0,0,0);
        }
        else if(questcode==100)
        {
            if(mainbar==true){activequest.transform.localScale=new Vector3(1,1,1);}
            else{activequest.transform.localScale=new Vector3(0,0,0);}
            mainbar=true;
        }
        else
        {
            if(ply.quest[questcode]!=3)
            {
                activequest.transform.localScale=new Vector3(1,1,1);
            }
            else
            {
              activequest.transform.localScale=new Vector3(0,0,0);
            }
        }
        // Runs after the button choices so a refusal can hide the quest button they just showed,
        // and its text replaces the dialogue written above. limit is tested first, so
        // ply.quest[questcode] is only read for NPCs that set a limit. A finished quest (state 3)
        // is never gated.
        if(limit!=0&&ply.quest[questcode]!=3)
        {
            // Read from the interacted NPC, like job and questcode, not from this instance.
            bool ext=GameObject.Find(ply.interacted_npc).GetComponent<NPC>().extreme;
            // In the normal mode the limit is a ceiling on how far the player may lean toward the
            // other side. For example, with limit -300, a behaviour of -400 is refused with "over
            // %30 Evil", while -200 passes. With limit 300, any behaviour above 300 is refused as
            // too good.
            if(ext==false)
            {
               if(limit<0)
               {
                  if(limit>ply.behaviour)
                  {
                    // The printed percentage uses integer division of limit by 10, so a limit of
                    // -305 prints as %30.
                    dia.text="Sorry, you are too evil for me, we can't cooperate. Come back when you are nicer...\n You are over %"+ -1*limit/10+" Evil \n Current Behaviour : ( %"+ (-1*ply.behaviour/10).ToString()+" Evil )";
                    activequest.transform.localScale=new Vector3(0,0,0);
                  }
               }
               else if(limit>0)
               {
                  if(limit<ply.behaviour)
                  {
                    // A behaviour equal to the limit passes in both normal-mode cases; with limit
                    // 300, exactly 300 is accepted.
                    dia.text="Sorry, you are too nice for me, we can't cooperate. Come back when you are viler...\n You are over %"+ limit/10+" Good \n Current Behaviour : ( %"+ (ply.behaviour/10).ToString()+" Good )";
                    activequest.transform.localScale=new Vector3(0,0,0);
                  } 
               } 
            }
            else
            {
               // Extreme mode with a negative limit demands at least that much evil. With limit
               // -500 and behaviour -300, -500 < -300 holds, so the NPC refuses, reporting "under
               // %50 Evil" and then "( %30 Evil )". A behaviour of -500 or below passes.
               if(limit<0)
               {
                  if(limit<ply.behaviour)
                  {
                     dia.text="I have nothing to do with you since you are not 'EVIL' enough. \n You are under %"+ -1*limit/10+" Evil ";
                     // The current-behaviour suffix is worded by sign: positive reads as Good,
                     // negative as Evil with the sign flipped, and zero as INDEPENDENT.
                     if(ply.behaviour>0){dia.text+= "\n Current Behaviour : ( %"+ (ply.behaviour/10).ToString()+" Good )";}
                     else if(ply.behaviour<0){dia.text+=  "\n Current Behaviour : ( %"+ (-1*ply.behaviour/10).ToString()+" Evil )";}
                     else{dia.text+=  "Current Behaviour : INDEPENDENT ";}
                     activequest.transform.localScale=new Vector3(0,0,0);
                  }
               }
               else if(limit>0)
               {
                  // Extreme mode with a positive limit demands at least that much good. Limit 400
                  // with behaviour 0 is refused and the suffix reads INDEPENDENT; a behaviour of
                  // 400 or more passes.
                  if(limit>ply.behaviour)
                  {
                     dia.text="I have nothing to do with you since you are not 'GOOD' enough. \n You are under %"+ limit/10+" Good ";
                     if(ply.behaviour>0){dia.text+= "\n Current Behaviour : ( %"+ (ply.behaviour/10).ToString()+" Good )";}
                     else if(ply.behaviour<0){dia.text+=  "\n Current Behaviour : ( %"+ (-1*ply.behaviour/10).ToString()+" Evil )";}
                     else{dia.text+=  "Current Behaviour : INDEPENDENT ";}
                     activequest.transform.localScale=new Vector3(0,0,0);
                  } 
               }  

            }
           
        }
    }
    /// <summary>
    /// Handles a click on the quest button while it points at taskwindow. It shows the quest text
    /// for the interacted NPC's questcode and state, then re-wires the button for the next click:
    /// getquest for a side offer, mainprogress for a main offer, closewindow for a reminder or
    /// after a hand-in. A hand-in (side state 2, or a main NPC's third stage) pays out, writes the
    /// finished state and, for side quests, calls complatequest.
    /// </summary>
    public void taskwindow()
    {
        // The job button is hidden while quest text is on the panel. npcwindow shows it again on
        // the next conversation.
        activejob.transform.localScale=new Vector3(0,0,0);
        int questcode;
        // If the interacted NPC's object cannot be found, questcode becomes -1. Then no branch
        // below matches and the button is left with no listeners.
        if(GameObject.Find(ply.interacted_npc)!=null)
        {
            questcode=GameObject.Find(ply.interacted_npc).GetComponent<NPC>().questcode;
        }
        else
        {
            questcode=-1;
        }
        // Saved before any branch runs, so getquest knows which slot to open if the player
        // accepts.
        adress=questcode;
        // Cleared first so that each branch can attach exactly one handler. A branch that attaches
        // none leaves the button without a listener until closewindow restores taskwindow.
        openquest.onClick.RemoveAllListeners();
        // Gate slot. Its values come from npcwindow's riddle_master block, which writes 10 or 11
        // from the player level.
        if(questcode==0)
        {
            
             if(ply.quest[questcode]==10)
             {
                 name0.text="Mysterious Man";
                 dia.text="Seems like you are not experienced enough to pass.";
                 activequest.transform.localScale=new Vector3(0,0,0);
             }
             else if(ply.quest[questcode]==11)
             {
                // Pass through the gate: show the loading screen, close the dialogue (which also
                // resets the quest button), set ply.Immun, then load scene zc1.
                GameObject.Find("LOADING_SCREEN").transform.localScale=new Vector3(1f,1f,1f);
                closewindow();
                ply.Immun=true;
                SceneManager.LoadScene("zc1");
             }
        }
        else if(questcode==1)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Ghoulish Man";
                dia.text="Khre'n Th'so na'bi pye. Rg'ya mi'yak ne'en ! KU'NU NA BI'BES LK'SHA ONA'MI MEZ !";
                que.text="OK";
                // The offer is accepted through getquest on the next click, which moves state 0 to
                // 1.
                openquest.onClick.AddListener(getquest);
            }
            else if(ply.quest[questcode]==2)
            {
                // State 2 of the gate quest loads scene zc2 in the same order as the zc1 pass.
                GameObject.Find("LOADING_SCREEN").transform.localScale=new Vector3(1f,1f,1f);
                closewindow();
                ply.Immun=true;
                SceneManager.LoadScene("zc2");
            }
        }
        else if(questcode==2)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Blacksmith Ryon";
                dia.text="Yesterday, a Gobro's men stole my steel bar when i was travelling between village and north-east Eisya. You can make my day by finding that steel bar. Can you handle this? ";
                // getquest is attached rather than called, so accepting takes a second click on
                // the same button, and until then the slot stays at 0.
                openquest.onClick.AddListener(getquest);
                que.text="IT'S ALRIGHT";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Blacksmith Ryon";
                dia.text="I met those Gobrins at north-east Eisya, goodluck to you! ";
                // A reminder only attaches closewindow, so the next click just closes the panel.
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Blacksmith Ryon";
                dia.text="Thanks for the help, here, using half of that steel bar, i managed to craft a 'Steel Klinge', i hope it can be useful for you ! ";
                openquest.onClick.AddListener(closewindow);
                que.text="NICE !";
                // Hand-in order: give the reward, clear questside, write state 3, then call
                // complatequest. complatequest reads ply.questactive to choose what to reset and
                // then zeroes it, so it must come last.
                ply.inv.DropItem("weapon_SteelKlinge");
                ply.questside=false;
                ply.quest[2]=3;
                complatequest();
            }
        }
        else if(questcode==3)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Merchant Ksuga";
                dia.text="Last year, i bought most expensive armour from eastern silk-road merchants, and one day a warrior from eisya wanted to rent this armour... He got killed by gray slaves a month ago, you need to go to graveyard and find my armour !";
                openquest.onClick.AddListener(getquest);
                que.text="I WILL DO IT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Merchant Ksuga";
                dia.text="Graveyard is at South-East of Eisya, goodluck ! ";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Merchant Ksuga";
                dia.text="I thought you wont come back, haha ! This expensive armour is mostly decorative. Here, a shining, new and useful armour for you , nice job !";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS !";
                // Item rewards go through ply.inv.DropItem with the item's resource-style name.
                ply.inv.DropItem("armor_SteelArmor");
                ply.questside=false;
                ply.quest[3]=3;
                complatequest();
            }
        }
        else if(questcode==4)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Old Farmer Ganobe";
                dia.text="After I and my family left the Grand Castle, a pack of hedgewofs tried to attack us. In the middle of fuss - i guess a spot near the Temple which is at South part of Eisya- we lost one of our vase which was holding most of our seeds. Will you go there and look for it? ";
                openquest.onClick.AddListener(getquest);
                que.text="NO PROBLEM!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Old Farmer Ganobe";
                dia.text="South Eisya, red flowers and the Temple are there.";
                openquest.onClick.AddListener(closewindow);
                que.text="OK";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Old Farmer Ganobe";
                dia.text="I personally, think that you are going to be hero someday, take this, will help you in your adventure.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS !";
                // Gold rewards are added straight to ply.gold and announced through ply.warn. No
                // limit is applied here.
                ply.gold+=2500;
                ply.warn("+2500 G");
                ply.questside=false;
                ply.quest[4]=3;
                complatequest();
            }
        }
        else if(questcode==5)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Prince Koneh";
                dia.text="There is another champion glaive in the Eisya. You just have to find it by yourself, only thing i can say is, go east. If you can find it, bring it back here and change it with new one.";
                openquest.onClick.AddListener(getquest);
                que.text="OKAY!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Prince Koneh";
                dia.text="You should find it by yourself... Sorry.";
                openquest.onClick.AddListener(closewindow);
                que.text="MMM...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Prince Koneh";
                dia.text="I am not gonna ask how did you find it. You got it , so you deserve this. Here, glaive for the real champion!";
                openquest.onClick.AddListener(closewindow);
                que.text="THANK YOU!";
                ply.inv.DropItem("weapon_ChampionKlinge");
                ply.questside=false;
                ply.quest[5]=3;
                complatequest();
            }
        }

        else if(questcode==7)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Aiome";
                dia.text="Few days ago, loud fight started at the INN while i was reading my favorite book, so i decided to go somewhere out of this village and silent. Sadly, i don't remember where i lost it but i was not that far away from the village. Can you find my book please?";
                openquest.onClick.AddListener(getquest);
                que.text="YES I CAN!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Aiome";
                dia.text="It must be somewhere near the village, i remember i just leave the village and didn't go too far away.";
                openquest.onClick.AddListener(closewindow);
                que.text="OH OKAY";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Aiome";
                dia.text="Haha ! This is my favorite book. Umm, i don't have any gold or item sorry. But i can read a story from the book to you, this part is about a warrior who killed 10 Skeleths in a row. I guess this will be good experience for you !";
                openquest.onClick.AddListener(closewindow);
                que.text="OK";
                // Experience rewards add 70000 and announce "+1 LEVEL". Any level change is left
                // to whatever reads ply.Experience.
                ply.Experience +=70000;
                ply.warn("+1 LEVEL");
                ply.questside=false;
                ply.quest[7]=3;
                complatequest();
            }
        }
        else if(questcode==8)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Okami";
                dia.text="I have been fighting and looting for all the time, but now i am too old for all those things. I am broke and i need something that i throw over north part of eisya long ago. It is something like a 'cup', golden cup. Can you bring it to me? I can teach you a new sword technique!";
                openquest.onClick.AddListener(getquest);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Okami";
                dia.text="I made all my money with my blade since then. Only i can offer you is this 'Wild Slash' skill. North Eisya, there must be a cave there, i throw that golden cup around that place.";
                openquest.onClick.AddListener(closewindow);
                que.text="OH OKAY";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Okami";
                dia.text="This was just a small part of my loot at that time. I needed to throw it away because my bag was already filled with things that are much more valueable than gold... As i promised will teach you the skill. * EXPLAINS THE TECHNIQUE * ";
                openquest.onClick.AddListener(closewindow);
                que.text="I GOT IT!";
                ply.skl.unlockskill("WILDSLASH");
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[8]=3;
                complatequest();
            }
        }
        else if(questcode==6)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Shepherd Henna";
                dia.text="I am too old that sickness never goes off from me... Because I am only one left to do this job, i need a cure, i heard there is a mushroom at North part of Eisya, i just want to believe this is real, please do this forme, i will reward you!";
                openquest.onClick.AddListener(getquest);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Shepherd Henna";
                dia.text="oh... Rumors about that mushroom did not really seem real to me at the first, but since i am helpless, i need it. North part of Eisya, deep in the woods";
                openquest.onClick.AddListener(closewindow);
                que.text="OH OKAY";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Shepherd Henna";
                dia.text="Wait, this is it! This is absolutely the rare mushroom! I must give it a try... * Makes a medicine *... .... I feel better than ever, thanks and your reward is an ability, Ability that will make you much more healthy, and it lasts until you die! ";
                openquest.onClick.AddListener(closewindow);
                que.text="NICE !";
                ply.skl.unlockskill("SELFCARE");
                // The passive flag is set before ply.SetStats runs, so the recalculation already
                // includes the new passive.
                ply.passive_skills[0]=1;
                ply.SetStats();
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[6]=3;
                complatequest();
            }
        }
        else if(questcode==9)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Zan the Silent";
                dia.text="My bird, i have a blue bird, it has the most relaxing sound you can ever hear... It's not around me now, i don't know what happened, a villager said it was flying around south-east part of Eisya recently, could you go there and find it?";
                openquest.onClick.AddListener(getquest);
                que.text="I CAN !";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Zan the Silent";
                dia.text="South-East Eisya, this was it, what villager said...";
                openquest.onClick.AddListener(closewindow);
                que.text="OH OKAY";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Zan the Silent";
                dia.text="OH NO! no! no!...i am sorry... i should have been taking care of you. I will bury it under the tree it was living on... I have no gold , only thing i can give will be telling you stories with my blue bird..this will be good experience for you. *TELLS THE STORY*";
                openquest.onClick.AddListener(closewindow);
                que.text="NO PROBLEM";
                ply.Experience +=70000;
                ply.warn("+1 LEVEL");
                ply.questside=false;
                ply.quest[9]=3;
                complatequest();
            }
        }
        else if(questcode==10)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Taleteller";
                dia.text="Only the brave one can walk inside the mountain, and only the smart one can find the golden key, key that may open even most locks that are forgotten.";
                openquest.onClick.AddListener(getquest);
                que.text="OH! GOT IT";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Taleteller";
                dia.text="Sink into the middle, then look for the lock opener. ";
                openquest.onClick.AddListener(closewindow);
                que.text="UHH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Taleteller";
                dia.text="You, found out the mistery, now it is time for you to find your trophy.";
                openquest.onClick.AddListener(closewindow);
                que.text="EH OK!";
                ply.questside=false;
                ply.quest[10]=3;
                complatequest();
            }
        }
        else if(questcode==11)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Rik the Alcoholic";
                dia.text="Thoz prices are so hig- *hic* and ai em almos- *hic* broke. I need ya to go to castl- *hic* and find ma drink barrel, then brin it to me eh?";
                openquest.onClick.AddListener(getquest);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Rik the Alcoholic";
                dia.text="I told ya kid , gran- *hic* castle, it's where ma drin-*hic* barrel is at.";
                openquest.onClick.AddListener(closewindow);
                que.text="OKAY";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Rik the Alcoholic";
                dia.text="Woaaaaaaah ! tes dirnk wil be enuh for me for monts (* he tries to talk while drinking*). And uh eeere kid, take a sip, this will giv you agility whic will make ya faster then eva! ";
                openquest.onClick.AddListener(closewindow);
                que.text="Than- *hic*";
                ply.skl.unlockskill("AGILE");
                ply.passive_skills[1]=1;
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[11]=3;
                complatequest();
            }
        }
        else if(questcode==12)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Merchant Tafek";
                dia.text="I need that book called 'Undead Armor', the book has skull emboss on it's cover. I forgot it at Gray Tower while talking to one of Mysterious old guys. I guess i forgot it on middle floor of castle. Can you go there and bring it to me? Middle floor also requires level 30. ";
                openquest.onClick.AddListener(getquest);
                que.text="I CAN DO IT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Merchant Tafek";
                dia.text="Gray Tower is at West Eisya, Everyone knows the castle but no one knows what is happening there actually.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Merchant Tafek";
                dia.text="You, THANK YOU!, Rather than giving you gold or an item, i will give you something that has permanent effect, i will read a part from the book, don't tell anyone but with learning this, you will use your armor better! *READS THE BOOK FOR YOU* ";
                openquest.onClick.AddListener(closewindow);
                que.text="I GOT IT!";
                ply.skl.unlockskill("STAINLESS");
                ply.passive_skills[2]=1;
                ply.warn("SKILL UNLOCKED");
                // After marking passive_skills[2], this hand-in also calls ply.inv.Check.
                ply.inv.Check();
                ply.questside=false;
                ply.quest[12]=3;
                complatequest();
            }
        }

        else if(questcode==13)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Chef Roto";
                dia.text="Mmm.. This needs to be done quickly. I need a rare type of flower pack, which contains all red,blue and green flowers once. This rare thing can be found at south Eisya, near the temple. I need you to find it and bring it to me. It's missing piece for my special aroma.";
                openquest.onClick.AddListener(getquest);
                que.text="OKAY!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Chef Roto";
                dia.text="Please be quick, It is at south Eisya, somewhere near the temple.";
                openquest.onClick.AddListener(closewindow);
                que.text="UNDERSTAND!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Chef Roto";
                dia.text="Aha! Those are rare flowers! T-H-A-N-K Y-O-U ! .. Really, thanks and thanks again you saved the dinner! I want you to take a bite from this flower-flavoured cake, it will enhance your immune system !";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS!";
                ply.skl.unlockskill("IMMUNE");
                ply.passive_skills[4]=1;
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[13]=3;
                complatequest();
            }
        }

        else if(questcode==14)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Farmer Galb";
                dia.text="Sources ran out of water, i need you to go to the Eisya Village and take one buck of water from the water well.";
                openquest.onClick.AddListener(getquest);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Farmer Galb";
                dia.text="You need to go to the Village and take a single buck of water from the water well.";
                openquest.onClick.AddListener(closewindow);
                que.text="RIGHT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Farmer Galb";
                dia.text="I can't really express how thankful i am. Sadly, i have nothing to give. Still i can teach you how to use water on plants efficently, this will be some experience for you!";
                openquest.onClick.AddListener(closewindow);
                que.text="OH. OK!";
                ply.Experience +=70000;
                ply.warn("+1 LEVEL");
                ply.questside=false;
                ply.quest[14]=3;
                complatequest();
            }
        }

        else if(questcode==15)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Shepherd Nanem";
                dia.text="My third sheep is missing, i can't leave my herd here, can't you just look around and bring it to me?";
                openquest.onClick.AddListener(getquest);
                que.text="YES I CAN!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Shepherd Nanem";
                dia.text="It must be somewhere near, it cannot go too far away.";
                openquest.onClick.AddListener(closewindow);
                que.text="OKAY";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Shepherd Nanem";
                dia.text="Hey, you found it! Ha ha you are hero of the day, and here is your payment!";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS!";
                ply.gold+=3000;
                ply.warn("+3000 G");
                ply.questside=false;
                ply.quest[15]=3;
                complatequest();
            }
        }
        else if(questcode==16)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Mert";
                dia.text="I made those portraits of her, and yes they are top tier quality but that doesn't matter if she is not going to like them. I just want you to find her at wherever she is.";
                openquest.onClick.AddListener(getquest);
                que.text="EH? OKAY.";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Mert";
                dia.text="Okay here is the tip, you can find her by looking to the portraits that i gave to you.";
                openquest.onClick.AddListener(closewindow);
                que.text="EHH...";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Mert";
                dia.text="Really... so she doesn't want me there... I just wanted to be in her life in any way. If this is the case... I don't need to train to reach her anymore. Here take my sword, sorry for trouble.";
                openquest.onClick.AddListener(closewindow);
                que.text="SORRY";
                ply.inv.DropItem("weapon_Nagamaki");
                ply.questside=false;
                ply.quest[16]=3;
                complatequest();
            }
        }
        else if(questcode==17)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Enini";
                dia.text="One word, 'Ratkets'... and they are everywhere ! I heard from one of the villagers that only way to make them go away from civilizated places is killing them at their habbitat so they won't bother humans again. Can you kill 20 of them please?";
                openquest.onClick.AddListener(getquest);
                que.text="I CAN !";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Enini";
                dia.text="Since rackon's are primary problem for our village, ratkets are secondary, after passing groups of rackons , ratkets can be found there.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Enini";
                dia.text="You may have a future as a warrior kid, but remember, being rich is not about pure hardwork, you need to predict your life, and assuming your prediction will be right thing to do, take yourself into risks. Here's your prize for your 'pure hardwork'.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS";
                ply.gold+=3000;
                ply.warn("+3000 G");
                ply.questside=false;
                ply.quest[17]=3;
                complatequest();
            }
        }
        else if(questcode==18)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Healer Vecce";
                dia.text="I am working on a cure for poison. What i need is 3 birdig feathers. I am sorry for saying this but, you need to beat 3 birdigs for that. ";
                openquest.onClick.AddListener(getquest);
                que.text="I CAN DO IT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Healer Vecce";
                dia.text="Birdigs can be found at any direction when you leave the village, but don't confuse it with wild birdigs, their feather is not for poison cure.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Healer Vecce";
                dia.text="Aaah i am glad you did it, even if i wasn't busy, i won't be able to find those feather. Thanks again ! Here, some potions for you!";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS";
                ply.upp.addhp_potion(9);
                ply.upp.addpp_potion(9);
                ply.warn("FILLED POTS");
                ply.questside=false;
                ply.quest[18]=3;
                complatequest();
            }
        }
         else if(questcode==19)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Tail";
                dia.text="She was nicest girl i have ever met in my life but one day she wanted to go to the Evergreen Forest alone at midnight and she got killed by a 'Lightless' called Ratacula when she was collecting mushrooms there. Ratacula's cave is at north Eisya. I want you to take my revenge!";
                openquest.onClick.AddListener(getquest);
                que.text="OKAY!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Tail";
                dia.text="Ratacula lives under-ground. His cave is at northest part of Eisya. be careful.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Tail";
                dia.text="I am grateful, revenge won't make her comeback but it is better to know Ratacula can't breathe anymore. I have nothing to pay. But don't worry, I know a secret technique, this will help you in midbattle * EXPLAINS THE TECHNIQUE * ";
                openquest.onClick.AddListener(closewindow);
                que.text="I GOT IT!";
                ply.skl.unlockskill("WINDWHIRL");
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[19]=3;
                complatequest();
            }
        }
        else if(questcode==20)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Blacksmith Izon";
                dia.text="Gobrins are just bandits, but as for merchants and crafters like me, its pretty hard to do your job where bandits hang on. I need you to kill 8 Gobrin Knights so as to show who is boss in Eisya!";
                openquest.onClick.AddListener(getquest);
                que.text="I UNDERSTAND!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Blacksmith Izon";
                dia.text="Gobrin Knights are wandering around North-East part of Eisya. Their base is also there but it is dangerous to jump into their base. I just want you to beat ones that are standing at outside.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Blacksmith Izon";
                dia.text="That was not a task that would fit for weak people. I knew you could do it because i sensed your powerful aura. Here, this is for you...";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS";
                ply.gold+=10000;
                ply.warn("+10000 G");
                ply.questside=false;
                ply.quest[20]=3;
                complatequest();
            }
        }

        else if(questcode==21)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Jana";
                dia.text="He is in this condition for months... Only thing that can cure him is feather of Sheye. You need to go to the temple which is located at south Eisya. ";
                openquest.onClick.AddListener(getquest);
                que.text="OKAY!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Jana";
                dia.text="Sheye uses crystal attack and fuys are guarding her, South Eisya, you can find her temple there!";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Jana";
                dia.text="You, you are a hero! I have nothing to give you but, let me remove those boxes there, there is an old chest in our garden. I guess something from my grand-grand father is in it. Thats best i can do for you. ";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS!";
                // This hand-in gives nothing beyond the finished state and complatequest.
                ply.questside=false;
                ply.quest[21]=3;
                complatequest();
            }
        }

        else if(questcode==22)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Knight Rugel";
                dia.text="Staying here all the time, i have literally no time for banishing the evil. I need you to go Mountain Cave, and kill 30 Beyets.";
                openquest.onClick.AddListener(getquest);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Knight Rugel";
                dia.text="As I told you, south part of the mountain, there is an enterance to the Mountain Cave. Go there and punish the evil.";
                openquest.onClick.AddListener(closewindow);
                que.text="GOT IT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Knight Rugel";
                dia.text="You have the spirit ! As an award, I will give you the secret of being a grand knight! This is... KNIGHT'S STANCE !!!! *EXPLAINS THE TECHNIQUE* ";
                openquest.onClick.AddListener(closewindow);
                que.text="I GOT IT!";
                ply.skl.unlockskill("BOULDER");
                ply.passive_skills[5]=1;
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[22]=3;
                complatequest();
            }
        }

        else if(questcode==23)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="General Reize";
                dia.text="We need to keep our raids towards light-sided fools, I want you to go to the temple and defeat 50 Fuys. Temple is at South Eisya.";
                openquest.onClick.AddListener(getquest);
                que.text="GOT IT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="General Reize";
                dia.text="Temple, you can find Fuys there. South Eisya is the location of that place.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="General Reize";
                dia.text="Hmm.. good job kid. You are worthy enough to carry our blade of the Dark Knight. Here, this is the way i show my sincerity.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANK YOU!";
                ply.inv.DropItem("weapon_DarkknightKlinge");
                ply.questside=false;
                ply.quest[23]=3;
                complatequest();
            }
        }

        else if(questcode==24)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Zan the Grand Darkknight";
                dia.text="There is a passage at east part of Eisya, once you reach, you may see an evergreen forest there. I want you to kill the creature called 'Evairy' in that forest.";
                openquest.onClick.AddListener(getquest);
                que.text="UNDERSTAND!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Zan the Grand Darkknight";
                dia.text="Passage is at East-Eisya, Evairy is a zeni-type creature that should get VANISHED!";
                openquest.onClick.AddListener(closewindow);
                que.text="GOT IT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Zan the Grand Darkknight";
                dia.text="Well-done. Nothing more to say, just keep working in our side. One day you may meet our boss , Captain Yzrin the ZeniSlayer. Actually except our General Reizen, nobody has seen his face yet.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANK YOU!";
                ply.inv.DropItem("armor_DarkPlate");
                ply.questside=false;
                ply.quest[24]=3;
                complatequest();
            }
        }

        else if(questcode==25)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="General Hylan";
                dia.text="This is important for Paladin community. I want you to destroy 30 Skeleths, they are lightless creatures deformed from human corpses, you can find them at graveyard, South-East Eisya. ";
                openquest.onClick.AddListener(getquest);
                que.text="GOT IT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="General Hylan";
                dia.text="Graveyard is at south-east Eisya, i want you to destory 30 Skeleths.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="General Hylan";
                dia.text="I guess you have adequate capability to fight in our side. Hm... Take this sword as a welcome. I hope you continue working with Paladins.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANK YOU!";
                ply.inv.DropItem("weapon_PaladinKlinge");
                ply.questside=false;
                ply.quest[25]=3;
                complatequest();
            }
        }

        else if(questcode==26)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Fateris the Grand Paladin";
                dia.text="There is a famous creature called Ratacula, it is one of the most dangerous creatures on Eisya. Someone has to slay him, go to North-Eisya, enter the cavern and kill Ratacula! ";
                openquest.onClick.AddListener(getquest);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Fateris the Grand Paladin";
                dia.text="Ratacula lives at North-Eisya, kill that monster as quick as possible before something bad happens to innocent people.";
                openquest.onClick.AddListener(closewindow);
                que.text="OKAY!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Fateris the Grand Paladin";
                dia.text="Here's your prize. Did you ever think about joining Paladins? If you work harder for us, you may meet Captain Enalus the Lightbringer. Every beginner must have 'Reborn under the Light' ceremony with supervising of Enalus.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANK YOU!";
                ply.inv.DropItem("armor_PaladinPlate");
                ply.questside=false;
                ply.quest[26]=3;
                complatequest();
            }
        }

        else if(questcode==27)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="King Eret III";
                dia.text="The Golden Crown was worn by King Eret II. Since his dead-body deformed into a lightless creature, Kingeleton, we should take crown back to our castle for Eret II, my grandfather's honor. Go to graveyard, south-east Eisya.";
                openquest.onClick.AddListener(getquest);
                que.text="UNDERSTAND!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="King Eret III";
                dia.text="Kingeleton, King Eret II's deformed corpse is at graveyard, graveyard is at South-Eisya.";
                openquest.onClick.AddListener(closewindow);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="King Eret III";
                dia.text="This is golden crown, thanks for everything. You were brave enough to enter that tomb. I have a secret house at Eisya Village, i told my worker to open the gate for you. You can find the treasure in my garden.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS!";
                ply.questside=false;
                // State 3 of slot 27 is the value woman_booker's dialogue looks for.
                ply.quest[27]=3;
                complatequest();
            }
        }

        else if(questcode==28)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Commander Vegep";
                dia.text="There are council preperations,so i am kinda busy, i want you to kill monster called Monstree, located at middle Eisya,can be found inside the Huge Tree.";
                openquest.onClick.AddListener(getquest);
                que.text="UNDERSTAND!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Commander Vegep";
                dia.text="Monstree is causing trouble, you need to go to the Huge Tree which is located at Middle-Eisya.";
                openquest.onClick.AddListener(closewindow);
                que.text="MHM!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Commander Vegep";
                dia.text="In my view you have equal power to 10 castle guards... You have got spirit of a warrior, take this, thanks for everything.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS!";
                ply.inv.DropItem("armor_CommanderPlate");
                ply.questside=false;
                ply.quest[28]=3;
                complatequest();
            }
        }

        else if(questcode==29)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Azryt the Queen";
                dia.text="True champion must be capable of handling our main enemies, Gobrins, i want you to kill 40 Gobrin Elites, they probably can't be seen from outside. You need to find their base.";
                openquest.onClick.AddListener(getquest);
                que.text="ALRIGHT!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Azryt the Queen";
                dia.text="Gobrin Elite members are probably in their base.";
                openquest.onClick.AddListener(closewindow);
                que.text="MHM!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Azryt the Queen";
                dia.text="You deserve this, champion, this armor is made with greatest materials from Eisya. I hope you use it on right path.";
                openquest.onClick.AddListener(closewindow);
                que.text="THANKS!";
                ply.inv.DropItem("armor_ChampionPlate");
                ply.questside=false;
                ply.quest[29]=3;
                complatequest();
            }
        }
        else if(questcode==30)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Princess Honne";
                dia.text="Our basement, we used to pray there, sadly it is full of leeches now. I want you to kill 35 surimes. Can you handle this? ";
                openquest.onClick.AddListener(getquest);
                que.text="YES!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Princess Honne";
                dia.text="Surimes are in our basement...";
                openquest.onClick.AddListener(closewindow);
                que.text="MHM!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Princess Honne";
                dia.text="Amael bless you, don't forget praying to god is key of real power. God won't leave you alone if you don't leave praying.";
                openquest.onClick.AddListener(closewindow);
                que.text="I GOT IT!";
                ply.skl.unlockskill("DEVOTED");
                ply.passive_skills[3]=1;
                ply.SetStats();
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[30]=3;
                complatequest();
            }
        }
        else if(questcode==31)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Hawk";
                dia.text="Let's just put you in a basic test. If you can pass, i will teach you a secret technique. Just go kill 20 Rabbushes, middle Eisya, inside the Huge Tree.";
                openquest.onClick.AddListener(getquest);
                que.text="YES!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Hawk";
                dia.text="Rabbushes can be found inside the Huge Tree, located at Middle-Eisya.";
                openquest.onClick.AddListener(closewindow);
                que.text="MHM!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Hawk";
                dia.text="Nice, you have adequete skill to take a lesson from me, master Hawk. *EXPLAINS THE TECHNIQUE*";
                openquest.onClick.AddListener(closewindow);
                que.text="I GOT IT!";
                ply.skl.unlockskill("UPPERCUT");
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[31]=3;
                complatequest();
            }
        }
        else if(questcode==32)
        {
            if(ply.quest[questcode]==0)
            {
                name0.text="Leno";
                dia.text="I want you to duel against Gray Knight, Zelkot. He is the only Gray Knight left. If you take him down in a duel, i will teach you something special.";
                openquest.onClick.AddListener(getquest);
                que.text="WOW OKAY!";
            }
            else if(ply.quest[questcode]==1)
            {
                name0.text="Leno";
                dia.text="Zelkot is at next floor.";
                openquest.onClick.AddListener(closewindow);
                que.text="OK!";
            }
            else if(ply.quest[questcode]==2)
            {
                name0.text="Leno";
                dia.text="You are, you defeated last Gray Knight alive, but later, you can duel him again. I will keep my promise and teach you this, This is not an art nor a style. Such a cruel technique... Listen NOW!... *EXPLAINS*";
                openquest.onClick.AddListener(closewindow);
                que.text="I GOT IT!";
                ply.skl.unlockskill("EXECUTIONER");
                ply.warn("SKILL UNLOCKED");
                ply.questside=false;
                ply.quest[32]=3;
                complatequest();
            }
        }

        // Main quests are handled by NPC name and ply.questmain. Each NPC has three consecutive
        // stages: the offer attaches mainprogress, the middle stage attaches closewindow, and the
        // hand-in stage pays out, writes the next objective and sets questmain to the next NPC's
        // offer stage. The mayor's hand-in at 12, for example, sets 13, which is Tengen's offer.
        if(questcode==100)
        {
            if(ply.interacted_npc=="man_mayor")
            {
                if(ply.questmain==0)
                {
                    name0.text="Mayor Lahgen";
                    dia.text="Those rackons near the enterance of our village are causing problem for both residents and our farms, you need to beat, umm.. I guess 5 of them ! ";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="I CAN DO IT!";
                }
                else if(ply.questmain==11)
                {
                    name0.text="Mayor Lahgen";
                    dia.text="5 rackons, won't be that hard, just follow the path, there is only one way to leave this village.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="ALRIGHT";
                }
                else if(ply.questmain==12)
                {
                    name0.text="Mayor Lahgen";
                    dia.text="You are totally not like other young men around! Impressive ! You have blood of a warrior ! Take this pendant, it may save your life in critical times. And remember, you should talk to 'Tengen the Warrior' next who lives in this village.";
                    QU.dia_holy.text="You need to find person called 'Tengen the Warrior' now, He lives in the village and looks like you are going through some kind of training.";
                    openquest.onClick.AddListener(closewindow);
                    // The three kill hand-ins (mayor, Yurya and Illa) reset ply.questmob_main to
                    // 0.
                    ply.questmob_main=0;
                    que.text="THANKS !";
                    ply.inv.DropItem("acc_BronzeNecklace");
                    // Jumps from 12 to 13. The mayor's stages are 0, 11 and 12, so values 1 to 10
                    // are never used by these branches.
                    ply.questmain=13;
                }
            }
            if(ply.interacted_npc=="man_tengen")
            {
                if(ply.questmain==13)
                {
                    name0.text="Tengen The Warrior";
                    dia.text="There is a stone called 'Golden Boulder' in Eisya. Stone itself has good material to make a sharpening stone, i need it personally, you can find it near the village, just a walk a bit east, you may encounter some rackons only. ";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="I WILL DO IT!";
                }
                else if(ply.questmain==14)
                {
                    name0.text="Tengen The Warrior";
                    dia.text="Just leave the village and walk a bit to the East, golden stone is like its name, its just orangeish stone, not really 'golden' but still useful for me.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="ALRIGHT";
                }
                else if(ply.questmain==15)
                {
                    name0.text="Tengen The Warrior";
                    dia.text="Really thanks, i hope you will be a better warrior than me someday, you should focus on your path, go talk with Lasin, he is also living in this village and i think he is the most wise person around. ";
                    QU.dia_holy.text="Find the guy called 'Lasin', he is living in this Village. Maybe this wise guy is going to give you some important quests.";
                    openquest.onClick.AddListener(closewindow);
                    // The item hand-ins (Tengen, Arink and Leleri) copy the sprite of the scene
                    // object named DESTROY into QU.questicon_holy. That object must be active for
                    // GameObject.Find to return it.
                    QU.questicon_holy.sprite=GameObject.Find("DESTROY").GetComponent<Image>().sprite;
                    que.text="ALRIGHT";
                    // Tengen, Bork and Leleri pay their main-quest hand-ins in experience, the
                    // same 70000 as the side quests.
                    ply.Experience +=70000;
                    ply.warn("+1 LEVEL");
                    ply.questmain=16;
                }
            }
            if(ply.interacted_npc=="man_lasin")
            {
                if(ply.questmain==16)
                {
                    name0.text="Lasin";
                    dia.text="This quest will be hard, so don't even try if you are still using any iron gear. If you are weak, go for other tasks of villagers. If you think you are ready, find mountain's way, and enter the cave then kill Goboro!";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="I WILL DO IT!";
                }
                else if(ply.questmain==17)
                {
                    name0.text="Lasin";
                    dia.text="Mountain can be seen in the map, middle of Eisya, north of our village and mountain way begins at the south side of it.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="ALRIGHT";
                }
                else if(ply.questmain==18)
                {
                    name0.text="Lasin";
                    dia.text="You saved us from a big trouble, i didn't explain it first, sorry. Goboro was planning to start a genocide against us. He doesn't exsist anymore. Here, your prize. Go to the 'Grand Castle', south-west Eisya. Find 'Yurya' there. ";
                    QU.dia_holy.text="Grand Castle is at south-west of Eisya, Lasin told me to find person called 'Yurya' there.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="THANKS!";
                    ply.inv.DropItem("weapon_KnightKlinge");
                    // Lasin's hand-in drops weapon_KnightKlinge and sets 19, which is Yurya's
                    // offer stage.
                    ply.questmain=19;
                }
            }
            if(ply.interacted_npc=="woman_yurya")
            {
                if(ply.questmain==19)
                {
                    name0.text="Yurya";
                    dia.text="I just want to test you, but i won't go hard, i am just telling you to kill 25 hedgewofs. You can find them near middle or north-east part of Eisya.";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="I CAN DO IT!";
                }
                else if(ply.questmain==20)
                {
                    name0.text="Yurya";
                    dia.text="Go north-east or middle Eisya, hedgewofs will be on your way.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="OKE!";
                }
                else if(ply.questmain==21)
                {
                    name0.text="Yurya";
                    dia.text="Aha! You passed the test, take this little gift and please visit Arink, he will tell you what to do next.";
                    QU.dia_holy.text="Inside of the Castle, you need to find person called Arink, he is going to tell you what to do.";
                    openquest.onClick.AddListener(closewindow);
                    ply.questmob_main=0;
                    que.text="THANKS!";
                    ply.gold+=3000;
                    ply.warn("+3000 G");
                    ply.questmain=22;
                }
            }
            if(ply.interacted_npc=="man_arink")
            {
                if(ply.questmain==22)
                {
                    name0.text="Arink";
                    dia.text="This is not an extreme-difficult task. Easiest part is there is no intentional fight inclusion. Just go to the Eastern-Eisya, enter 'Evergreen Passage', then look for the object that princess lost ,called 'Royal Gem', there.";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="ALRIGHT!";
                }
                else if(ply.questmain==23)
                {
                    name0.text="Arink";
                    dia.text="At East part of Eisya, there is a passage called Evergreen Passage, Royal Gem must be there.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="UNDERSTAND!";
                }
                else if(ply.questmain==24)
                {
                    name0.text="Arink";
                    dia.text="You literally did it! You gained my trust. Me, Yurya and Bork are secret guards of the Royal Treasure. Sadly i am not a rookie haha.. um.. here is your award, and next time go talk with Bork, he is here, upstairs...";
                    QU.dia_holy.text="Bork is in the castle, you need to talk to him since you gained trust of secret guards of the Royal Treasure.";
                    openquest.onClick.AddListener(closewindow);
                    QU.questicon_holy.sprite=GameObject.Find("DESTROY").GetComponent<Image>().sprite;
                    que.text="NICE!";
                    // Arink's hand-in drops armor_KnightPlate and sets 25, which is Bork's offer
                    // stage.
                    ply.inv.DropItem("armor_KnightPlate");
                    ply.questmain=25;
                }
            }
            if(ply.interacted_npc=="man_bork")
            {
                if(ply.questmain==25)
                {
                    name0.text="Bork";
                    dia.text="Have you ever heard, Goboro's son, Gobro? He is going to take his father's revenge. Go to the North-East Eisya, inside the gobrin hut, you can find Gobro.";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="GOT IT!";
                }
                else if(ply.questmain==26)
                {
                    name0.text="Bork";
                    dia.text="You may find a gobrin hut there, enter inside then kill Gobro. ";
                    openquest.onClick.AddListener(closewindow);
                    que.text="ALRIGHT!";
                }
                else if(ply.questmain==27)
                {
                    name0.text="Bork";
                    dia.text="Gobrin race won't be able to rebel against us for a while. Thanks for your efforts! Now, look for Illa around streets of the Castle!";
                    QU.dia_holy.text="Travel around streets of the Castle, once you find Illa, talk to her so as to take your next quest.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="OKE!";
                    ply.Experience +=70000;
                    ply.warn("+1 LEVEL");
                    ply.questmain=28;
                }
            }
            if(ply.interacted_npc=="woman_illa")
            {
                if(ply.questmain==28)
                {
                    name0.text="Illa";
                    dia.text="I don't think this is even dangerous task for you, there are fluffies near the castle, kill 40 of them then come back okay?";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="UNDERSTAND!";
                }
                else if(ply.questmain==29)
                {
                    name0.text="Illa";
                    dia.text="Near the castle, just find and kill 40 fluffies.";
                    openquest.onClick.AddListener(closewindow);
                    que.text="ALRIGHT!";
                }
                else if(ply.questmain==30)
                {
                    name0.text="Illa";
                    dia.text="You did it, as i expected. Here this is your prize, nothing was free. Go find Leleri for you next task, he must be around there.";
                    QU.dia_holy.text="Around streets of the Castle, find Leleri for your next quest!";
                    openquest.onClick.AddListener(closewindow);
                    ply.questmob_main=0;
                    que.text="THANKS!";
                    ply.gold+=5000;
                    ply.warn("+5000 G");
                    ply.questmain=31;
                }
            }
            if(ply.interacted_npc=="man_leleri")
            {
                if(ply.questmain==31)
                {
                    name0.text="Leleri";
                    dia.text="I heard a lot about you and know how powerful are you... I want you to go find the Golden Hilt at north Eisya, probably inside the Cavern!";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="GOT IT!";
                }
                else if(ply.questmain==32)
                {
                    name0.text="Leleri";
                    dia.text="I said you have to go north Eisya and find Golden Hilt inside the Cavern!";
                    openquest.onClick.AddListener(closewindow);
                    que.text="OKAY!";
                }
                else if(ply.questmain==33)
                {
                    name0.text="Leleri";
                    dia.text="Hehe, I did know that you were already capable enough to do such easy task ! But it's still good experience for you!";
                    QU.dia_holy.text="Noyo must be somewhere in Castle streets, go find her!";
                    openquest.onClick.AddListener(closewindow);
                    QU.questicon_holy.sprite=GameObject.Find("DESTROY").GetComponent<Image>().sprite;
                    que.text="ALRIGHT!";
                    ply.Experience +=70000;
                    ply.warn("+1 LEVEL");
                    ply.questmain=34;
                }
            }
            if(ply.interacted_npc=="man_noyo")
            {
                if(ply.questmain==34)
                {
                    name0.text="Noyo";
                    dia.text="";
                    openquest.onClick.AddListener(mainprogress);
                    que.text="GOT IT!";
                }
                else if(ply.questmain==35)
                {
                    name0.text="Noyo";
                    dia.text="";
                    openquest.onClick.AddListener(closewindow);
                    que.text="OKAY!";
                }
                else if(ply.questmain==36)
                {
                    name0.text="Noyo";
                    dia.text="";
                    QU.dia_holy.text="Go inside of the mountain cave, Use rusty key to open the passage, which leads you to top of the mountain!";
                    openquest.onClick.AddListener(closewindow);
                    que.text="ALRIGHT!";
                    // Noyo's hand-in only writes the next objective and moves questmain to 37; no
                    // item, gold or experience is given.
                    ply.questmain=37;
                }
            }

        }

        // Runs after every branch, so it overrides the offer they prepared. While ply.questside is
        // true, any side quest still at state 0 is refused and its button hidden; with slot 4
        // taken, for example, an NPC whose slot 7 is 0 shows this refusal. Slots already taken or
        // finished are unaffected, and questcode 100 lies outside 0 to 74.
        if(questcode>=0&&questcode<75&&ply.questside==true)
        {
            if(ply.quest[questcode]==0)
            {   
                dia.text="Looks like you are already on another mission, come back when you have some time to spend."; 
                activequest.transform.localScale=new Vector3(0,0,0);
            }
        }

        

    }

    /// <summary>
    /// Accepts the offer that taskwindow prepared. It points the quest button back at taskwindow
    /// and announces the quest. Only if slot adress is still 0 does it set the slot to 1, make it
    /// the single active side quest, write its objective text, pass any active
    /// questitem_&lt;slot&gt; object's transform to QU, and close the dialogue. When the slot is
    /// not 0 the panel stays open.
    /// </summary>
    void getquest()
    {
        openquest.onClick.RemoveAllListeners();
        openquest.onClick.AddListener(taskwindow);
        ply.warn("NEW QUEST");
        // The state test keeps a second accept from restarting a quest; the NEW QUEST announcement
        // above happens either way.
        if(ply.quest[adress]==0)
        {
          ply.quest[adress]=1;
          // questactive holds one slot at a time. complatequest reads it at hand-in and then
          // resets it to 0.
          ply.questactive=adress;
          ply.questside=true;
          // Objective texts keyed by slot. Slots without an entry here (0, 1 and 5) leave
          // QU.dia_side as it was.
          if(ply.questactive==2)
          {
              QU.dia_side.text="You need to go to north-east part of Eisya and find Goblo's palace, which is suspected to have blacksmith's lost metal bar";
          }
          else if(ply.questactive==3)
          {
              QU.dia_side.text="South-East Eisya, the Graveyard, as merchant said, is told to be place where questioned armor lost in. Explore the Graveyard.";
          }
          else if(ply.questactive==4)
          {
              QU.dia_side.text="Looks like that vase is important for both villagers and farmers, go to the south part of eisya, as it was told, there is a temple there.";
          }
          else if(ply.questactive==6)
          {
              QU.dia_side.text="I should help to that old woman because as a young person, it's my mission to help people around me... North part of Eisya, that mushroom must be there!";
          }
          else if(ply.questactive==7)
          {
              QU.dia_side.text="That girl called Aiome is not likely to get interested in you... Explore the forest near the village and just bring her book back.";
          }
          else if(ply.questactive==8)
          {
              QU.dia_side.text="I really do need to learn that special sword-swinging technique ! I should go to the north-part of Eisya and look for a golden cup.";
          }
          else if(ply.questactive==9)
          {
              QU.dia_side.text="A 'blue' bird and south-east Eisya, i need to use those two clues so as to solve Zan's problem.";
          }
          else if(ply.questactive==10)
          {
              QU.dia_side.text="Old guy is hiding something, go to the mountain cave which is located in the middle of Eisya, south part of the mountain. Search for a key there then bring it back to the Old guy.";
          }
          else if(ply.questactive==11)
          {
              QU.dia_side.text="Grand castle is at south-west Eisya. Only thing Rik said was his barrel is just there.";
          }
          else if(ply.questactive==12)
          {
              QU.dia_side.text="That book has skull on its cover, and according to what merchant said, it is at Gray Tower's middle floor, which requires level 30 to enter.";
          }
          else if(ply.questactive==13)
          {
              QU.dia_side.text="Chef needs rare flowers, it is a flower pack that contains all types of red, blue and green. It can be found near the Temple, located near South Eisya.";
          }
          else if(ply.questactive==14)
          {
              QU.dia_side.text="Farmer is lack of water sources, you need to go to the Eisya Village and find water well there, take a buck of water for the farmer.";
          }
          else if(ply.questactive==15)
          {
              QU.dia_side.text="Shepherd lost one of her sheeps, she told you that it is just somewhere near, search for the lost sheep.";
          }
          else if(ply.questactive==16)
          {
              QU.dia_side.text="Mert told you to find a girl, unfortunately, he didn't tell you her name and he gave you some hand-made portraits of her to give.";
              // Slot 16 also sets the side icon from a sprite loaded through Resources.
              // Resources.Load returns null when no asset of that name exists.
              QU.questicon_side.sprite=Resources.Load<Sprite>("questitem_16_1");
          }
          else if(ply.questactive==17)
          {
              QU.dia_side.text="Need to clean ratkets away, recording to what Enini said, they are not living far from the village.";
          }
          else if(ply.questactive==18)
          {
              QU.dia_side.text="3 birdig feathers are needed. So i should just kill 3 Birdigs but like she said, not Wild Birdigs.";
          }
          else if(ply.questactive==19)
          {
              QU.dia_side.text="Ratacula lives in a cave which is at North-Eisya.(If you already killed 'Ratacula', boss may not appear. *ALL BOSSES GETS REFRESHED EVERY 10 LEVELS*)";
          }
          else if(ply.questactive==20)
          {
              QU.dia_side.text="Gobrin Knights are living at north-east part of Eisya. You need to kill 8 of them.";
          }
          else if(ply.questactive==21)
          {
              QU.dia_side.text="Sheye is at the temple that is located at south Eisya.(If you already killed 'Sheye', boss may not appear. *ALL BOSSES GETS REFRESHED EVERY 10 LEVELS*)";
          }
          else if(ply.questactive==22)
          {
              QU.dia_side.text="Rugel told me to kill 30 Beyets, Those monsters can be found at Mountain Cave, which is in the middle of Eisya, south part of the mountain.";
          }
          else if(ply.questactive==23)
          {
              QU.dia_side.text="Reizen is General of The DarkKnights, he told me to kill zeni creature called 'Fuy', go to the temple which is located at south Eisya and kill 50 of them ";
          }
          else if(ply.questactive==24)
          {
              QU.dia_side.text="Zan told me to kill the creature called Evairy, located at east Eisya. (If you already killed 'Evairy', boss may not appear. *ALL BOSSES GETS REFRESHED EVERY 10 LEVELS*)";
          }
          else if(ply.questactive==25)
          {
              QU.dia_side.text="General Hylan's order was beating lightless creature called 'Skeleth', go to the graveyard which is located at South-East Eisya and kill 30 of them";
          }
          else if(ply.questactive==26)
          {
              QU.dia_side.text="According to what Fateris said, i need to kill lightless called Ratacula and i need to find the cavern, which is located at North Eisya.(If you already killed 'Ratacula', boss may not appear. *ALL BOSSES GETS REFRESHED EVERY 10 LEVELS*)";
          }
          else if(ply.questactive==27)
          {
              QU.dia_side.text="This is King's order, bring 'Golden Crown' back by destorying the Kingeleton, go to the graveyard, located near south-east Eisya. (If you already killed 'Kingeleton', boss may not appear. *ALL BOSSES GETS REFRESHED EVERY 10 LEVELS*)";
          }
          else if(ply.questactive==28)
          {
              QU.dia_side.text="Commander Ero ordered that you have to kill Monstree that is located at middle Eisya, east part of the mountain. (If you already killed 'Monstree', boss may not appear. *ALL BOSSES GETS REFRESHED EVERY 10 LEVELS*)";
          }
          else if(ply.questactive==29)
          {
              QU.dia_side.text="Queen told me to slay Gobrin Elites that are located at North-East Eisya, you have to kill 40 of them.";
          }
          else if(ply.questactive==30)
          {
              QU.dia_side.text="Princess told you to enter castle's basement then clear Surime creatures from there, kill 35 of them.";
          }
          else if(ply.questactive==31)
          {
              QU.dia_side.text="Go to the Huge Tree, which is located in the middle of Eisya, enter there and kill 20 of 'Rabbush'es.";
          }
          else if(ply.questactive==32)
          {
              QU.dia_side.text="Leno told you to kill last Gray Knight alive, Zelkot. He is at Gray Tower's final floor. ";
          }

          // GameObject.Find matches active objects only, so QU.objec is updated only for a quest
          // item active in the current scene. Otherwise it keeps its previous value.
          if(GameObject.Find ("questitem_"+System.Convert.ToString(ply.questactive))!=null)
          {
             QU.objec=GameObject.Find ("questitem_"+System.Convert.ToString(ply.questactive)).transform;
             QU.bn=false;
          }


          // Closing resets the quest button's listener once more and hides the panel.
          closewindow();
        }
    }

    /// <summary>
    /// Clears the active side quest after a hand-in. Slots 2 to 16 get the DESTROY sprite as their
    /// side icon, and slots 1 and 17 to 74 get ply.questmob_side reset to 0. Every call then sets
    /// questactive to 0, questside to false and the objective text to the no-side-quest
    /// placeholder. It relies on questactive still naming the quest being handed in.
    /// </summary>
    void complatequest()
    {
        // && binds tighter than ||, so the second test reads (17 to 74) or exactly 1. questactive
        // 15 resets the icon, 20 resets the mob counter, and 0 or 75 and above touch neither.
        if(ply.questactive>1 && ply.questactive<17)
        {
            QU.questicon_side.sprite=GameObject.Find("DESTROY").GetComponent<Image>().sprite;
        }
        else if(ply.questactive>=17&&ply.questactive<75 || ply.questactive==1)
        {
            ply.questmob_side=0;
        }
        ply.questactive=0;
        ply.questside=false;
        QU.dia_side.text="-No Side Quest Yet-";
    }

    /// <summary>
    /// Accepts a main-quest offer. For the listed NPC and stage pairs it moves questmain from the
    /// offer value to the next one and writes the objective text; any other pair only announces
    /// MAIN QUEST. Each test checks the stage and the NPC name together, so questmain moves only
    /// when the two agree. It always ends in closewindow.
    /// </summary>
    void mainprogress()
    {
        ply.warn("MAIN QUEST");
        if(ply.questmain==0 && ply.interacted_npc=="man_mayor")
        {
            // The mayor's offer jumps from 0 to 11. The hand-in stage 12 is not set in this class,
            // which only reads it.
            ply.questmain=11;
            QU.dia_holy.text="Find and kill 5 rackons then report to Mayor Lahgen.";
        }
        else if(ply.questmain==13 && ply.interacted_npc=="man_tengen")
        {
            ply.questmain=14;
            QU.dia_holy.text="Find golden stone, which is located near the village.";
            if(ply.questmain==14)
            {
              // Only in the scene named sc does it look up questitem_main_14, store its transform
              // in QU.mainobjec and set QU.bh to true. In any other scene QU.bh is set to false.
              if(SceneManager.GetActiveScene().name=="sc"){QU.mainobjec=GameObject.Find ("questitem_main_"+System.Convert.ToString(ply.questmain)).transform;QU.bh=true;}   
              else{QU.bh=false;}
            }
            
        }
        else if(ply.questmain==16 && ply.interacted_npc=="man_lasin")
        {
            ply.questmain=17;
            QU.dia_holy.text="Find the mountain's way, which is at south side of mountain, then find enterance of mountain cave, after that, find and kill Goboro there. (*All bosses will be refreshed after each 10 levels*)";
        }
        else if(ply.questmain==19 && ply.interacted_npc=="woman_yurya")
        {
            ply.questmain=20;
            QU.dia_holy.text="You have to kill 25 hedgewofs, they can be found near North-Eastern Eisya.";
        }
        else if(ply.questmain==22 && ply.interacted_npc=="man_arink")
        {
            ply.questmain=23;
            QU.dia_holy.text="Go to Eastern part of Eisya, enter Evergreen Passage then look for Royal Gem.";
        }
        else if(ply.questmain==25 && ply.interacted_npc=="man_bork")
        {
            ply.questmain=26;
            QU.dia_holy.text="There is a gobrin hut near North-Eastern Eisya, Gobro can be found there, you have to kill him!. (*All bosses will be refreshed after each 10 levels*) ";
        }
        else if(ply.questmain==28 && ply.interacted_npc=="woman_illa")
        {
            ply.questmain=29;
            QU.dia_holy.text="Look for fluffies around the Castle, kill 40 of them and report back to Illa.";
        }
        else if(ply.questmain==31 && ply.interacted_npc=="man_leleri")
        {
            ply.questmain=32;
            QU.dia_holy.text="Golden Hilt is told to be somewhere inside the Cavern which is at North Eisya.";
        }
        // Reached for every pair, including those that matched no branch, so the click always
        // closes the panel.
        closewindow();
    }


    /// <summary>
    /// Opens the interacted NPC's two-slot shop. It marks this instance as shopping, shows the
    /// shop, SELL_ITEM and inventory panels, and moves the NPC panel aside. Each slot is then
    /// filled with a Resources sprite, a display name, a price label and the numeric price stored
    /// in ply.inv.sprice1 or sprice2. A second click while shopping changes nothing, and
    /// closewindow undoes the layout.
    /// </summary>
    public void shopwindow()
    {
        if(shopping==false)
        {
        shopping=true;
        shop.localScale=new Vector3(1,1,1);
        GameObject.Find("SELL_ITEM").transform.localScale=new Vector3(1,1,1);
        // Fixed position for the shop layout. closewindow restores default_position.
        GameObject.Find("NPC_Panel").transform.position=new Vector3(380,402,0);
        // The job is read from the interacted NPC, not from this instance, because the handler
        // runs on every NPC.
        int job=GameObject.Find(ply.interacted_npc).GetComponent<NPC>().job;
        inv.localScale=new Vector3(1,1,1);
        // Each slot's price label and numeric price are separate literals, so changing a price
        // means changing both. Job 1, for example, shows "4000 G" and stores 4000 for the first
        // slot.
        if(job==1)
        {
            item1.sprite=Resources.Load<Sprite>("weapon_SteelKlinge");
            shopitem_1.text="Steel Glaive";
            shopprice_1.text="4000 G";
            ply.inv.sprice1=4000;

            item2.sprite=Resources.Load<Sprite>("weapon_KnightKlinge");
            shopitem_2.text="Knight's Glaive";
            shopprice_2.text="10000 G";
            ply.inv.sprice2=10000;
        }
        else if(job==2)
        {
            item1.sprite=Resources.Load<Sprite>("armor_SteelArmor");
            shopitem_1.text="Steel Armor";
            shopprice_1.text="5000 G";
            ply.inv.sprice1=5000;

            item2.sprite=Resources.Load<Sprite>("armor_KnightPlate");
            shopitem_2.text="Knight Plate";
            shopprice_2.text="17500 G";
            ply.inv.sprice2=17500;

        }
        else if(job==3)
        {
            item1.sprite=Resources.Load<Sprite>("potion_health");
            shopitem_1.text="Health Potion";
            shopprice_1.text="500 G";
            ply.inv.sprice1=500;

            item2.sprite=Resources.Load<Sprite>("potion_prayer");
            shopitem_2.text="Prayer Potion";
            shopprice_2.text="750 G";
            ply.inv.sprice2=750;
        }
        else if(job==4)
        {
             // Job 4 sells the same two potions as job 3 for less: 400 and 600 instead of 500 and
             // 750.
             item1.sprite=Resources.Load<Sprite>("potion_health");
            shopitem_1.text="Health Potion";
            shopprice_1.text="400 G";
            ply.inv.sprice1=400;

            item2.sprite=Resources.Load<Sprite>("potion_prayer");
            shopitem_2.text="Prayer Potion";
            shopprice_2.text="600 G";
            ply.inv.sprice2=600;
        }
        else if(job==5)
        {
            // Jobs 5 and 6 are the dearer weapon and armor tiers. The Knight items they share with
            // jobs 1 and 2 cost less here: 9000 against 10000, and 16000 against 17500.
            item1.sprite=Resources.Load<Sprite>("weapon_KnightKlinge");
            shopitem_1.text="Knight's Glaive";
            shopprice_1.text="9000 G";
            ply.inv.sprice1=9000;

            item2.sprite=Resources.Load<Sprite>("weapon_CommanderKlinge");
            shopitem_2.text="Commander's Glaive";
            shopprice_2.text="30000 G";
            ply.inv.sprice2=30000;
        }
        else if(job==6)
        {
            item1.sprite=Resources.Load<Sprite>("armor_KnightPlate");
            shopitem_1.text="Knight Plate";
            shopprice_1.text="16000 G";
            ply.inv.sprice1=16000;

            item2.sprite=Resources.Load<Sprite>("armor_CommanderPlate");
            shopitem_2.text="Commander Plate";
            shopprice_2.text="40000 G";
            ply.inv.sprice2=40000;
        }


        }
    }


    /// <summary>
    /// Squared distance on the horizontal plane, using x and z with y ignored. Skipping the square
    /// root keeps it cheap, and callers compare against squared thresholds. Points 3 apart on x and
    /// 4 on z give 25: inside 2500 (50 units) and 100 (10 units), but outside 12, the talk range.
    /// </summary>
    private static float Dizt(Vector3 t1,Vector3 t2)
    {
        float ds=(t1.x-t2.x)*(t1.x-t2.x)+(t1.z-t2.z)*(t1.z-t2.z);
        if(ds<0){ds*=-1;}
        return ds;
    } 
 }
