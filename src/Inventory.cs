/*
 * Drives the player's inventory screen. Awake looks up UI objects by name and wires the button
 * listeners. Check reads the sprite names in the three equipment slots, sets weapon, armor and
 * accessory stats on the MovementController and shows the matching mesh, and FixedUpdate copies
 * the player's stats and behaviour bars onto the panel while it is shown. Sixteen bag slots under
 * ITEM_SLOTS hold items as SlotData.currency strings, with "UIMask" meaning empty; DropItem,
 * SortItems, the destroy window and selling all read or rewrite those strings together with each
 * slot's Image sprite. The NPC buy buttons either place gear through DropItem or add potions, and
 * take gold from the player. Panels are shown or hidden by setting localScale to one or zero, and
 * several methods test that scale as state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Must sit on the inventory panel itself, because FixedUpdate and SkillMenu use this object's own
/// localScale as the panel's visibility.
/// </summary>
public class Inventory : MonoBehaviour
{

    /// <summary>
    /// Stat labels on the panel, found in Awake and filled by FixedUpdate; ACC is written only by
    /// Check.
    /// </summary>
    private Text DMG;
    private Text ADMG;
    private Text HP;
    private Text PP;
    private Text LVL;
    private Text DEF;
    private Text GOLD;
    private Text ACC;

    /// <summary>
    /// Player controller whose stats Check writes and FixedUpdate displays; found on the object
    /// named Player1 in Awake.
    /// </summary>
    private MovementController ply;

    /// <summary>
    /// Scratch reference reused by several methods; after DropItem's loop it points at the last
    /// slot, which then shows the full-bag text.
    /// </summary>
    private SlotData Slot;

    /// <summary>
    /// The three public equipment Image fields are overwritten in Awake from SLOT_WEAPON,
    /// SLOT_ARMOR and SLOT_ACCESSORY, so values set in the inspector are replaced.
    /// </summary>
    public Image EquippedSword;
   
    public Image EquippedArmor;

    public Image EquippedAccessory;

    public Image DestoryingItem;

    private Button Dest;

    private Button Yes_Dest;

    private Button No_Dest;

    private Button Sort;

    private Button OpenSkillMenu;

    private Button Buy1;

    private Button Buy2;

    /// <summary>
    /// Prices of the two NPC items; in buyitem1 and buyitem2 a price of 1000 or more means gear
    /// placed in the bag, and a lower price means a potion.
    /// </summary>
    public int sprice1;

    public int sprice2;

    /// <summary>
    /// selectedname is compared with slot currency strings, and selectedprice is the gold sellitem
    /// pays; DoDestroy and DonotDestroy clear selected.
    /// </summary>
    public bool selected;

    public string selectedname;

    /// <summary>
    /// Last mesh shown for each gear type by Check; DisableRenderers hides them again through the
    /// gameitem array.
    /// </summary>
    public Renderer Weapon;

    public Renderer Armor;

    public Renderer Accessory;

    /// <summary>
    /// Fill images for positive and negative behaviour; FixedUpdate keeps at most one of them
    /// nonzero.
    /// </summary>
    private Image goodbar;

    private Image evilbar;

    public int selectedprice;

    /// <summary>
    /// Parent of the bag slots; its first 16 children are treated as slots, and each needs a
    /// SlotData and an Image.
    /// </summary>
    private Transform islots;

    private Button sell;

    public AudioClip tap;

    public AudioClip equip;

    public AudioClip coin;

    private AudioSource asource;

    /// <summary>
    /// Every lookup uses GameObject.Find, which only returns active objects, so each named object
    /// must exist and be active when Awake runs, or the GetComponent call throws.
    /// </summary>
    void Awake()
    {
        DMG = GameObject.Find("DMG_STAT").GetComponent<Text>();
        ADMG = GameObject.Find("ADMG_STAT").GetComponent<Text>();
        HP = GameObject.Find("HP_STAT").GetComponent<Text>();
        PP = GameObject.Find("PP_STAT").GetComponent<Text>();
        DEF = GameObject.Find("DEF_STAT").GetComponent<Text>();
        LVL = GameObject.Find("LVL_STAT").GetComponent<Text>();
        GOLD = GameObject.Find("GOLD_STAT").GetComponent<Text>();
        ACC = GameObject.Find("ACC_STAT").GetComponent<Text>();
        goodbar = GameObject.Find("PLAYERBAR_GOOD").GetComponent<Image>();
        evilbar = GameObject.Find("PLAYERBAR_EVIL").GetComponent<Image>();
        sell = GameObject.Find("SELL_ITEM").GetComponent<Button>();
        sell.onClick.AddListener(sellitem);
        asource = GameObject.Find("PlayerVoice").GetComponent<AudioSource>();
        
        islots = GameObject.Find("ITEM_SLOTS").transform;
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        DestoryingItem = GameObject.Find("IMAGE_ITEM").GetComponent<Image>();
        Dest = GameObject.Find("DESTROY").GetComponent<Button>();
        Dest.onClick.AddListener(OpenDestroyWindow);
        Yes_Dest = GameObject.Find("YES_DESTROY").GetComponent<Button>();
        Yes_Dest.onClick.AddListener(DoDestroy);
        No_Dest = GameObject.Find("NO_DESTROY").GetComponent<Button>();
        No_Dest.onClick.AddListener(DonotDestroy);
        Sort = GameObject.Find("SORT").GetComponent<Button>();
        Sort.onClick.AddListener(SortItems);
        OpenSkillMenu = GameObject.Find("SKILL_TAP").GetComponent<Button>();
        OpenSkillMenu.onClick.AddListener(SkillMenu);
        Buy1 = GameObject.Find("NPC_BUY_1").GetComponent<Button>();
        Buy1.onClick.AddListener(buyitem1);
        Buy2 = GameObject.Find("NPC_BUY_2").GetComponent<Button>();
        Buy2.onClick.AddListener(buyitem2);
        // Field initializers run before Awake, so itemcount is already 27 here; at least 27
        // objects must carry the gameitem tag and have a SkinnedMeshRenderer.
        GameObject[] tagged = GameObject.FindGameObjectsWithTag("gameitem");
        for (int i = 0; i < itemcount; i++)
        {
            gameitem[i] = tagged[i].GetComponent<SkinnedMeshRenderer>();
        }
        EquippedSword = GameObject.Find("SLOT_WEAPON").GetComponent<Image>();
        EquippedArmor = GameObject.Find("SLOT_ARMOR").GetComponent<Image>();
        EquippedAccessory = GameObject.Find("SLOT_ACCESSORY").GetComponent<Image>();

    }

    /// <summary>
    /// Applies the equipment already in the slots once, after Awake has found the player and the
    /// slot images.
    /// </summary>
    void Start()
    {
        Check();
    }
    /// <summary>
    /// gameitem has 30 entries, but only the first itemcount are filled and used.
    /// </summary>
    private int itemcount = 27;
    private SkinnedMeshRenderer[] gameitem = new SkinnedMeshRenderer[30];

    /// <summary>
    /// Rebuilds all gear effects from scratch: it hides every gear mesh, resets weapon and armor
    /// stats, then re-applies whatever the three slot sprites name. Each matched block finds its
    /// mesh object with GameObject.Find, so that object must stay active even while its renderer is
    /// disabled.
    /// </summary>
    public void Check()
    {
        DisableRenderers();
        // Gear is identified by the sprite name in the equipment slot, so these strings must match
        // the sprite asset names exactly. The ifs are independent, and if no weapon name matches,
        // WeaponTier and AdditionalDamage stay at 0.
        ply.WeaponTier = 0;
        ply.AdditionalDamage = 0;
        // The sprite names are distinct, so at most one of these independent ifs matches. Tier and
        // damage do not rise together: SteelKlinge gives tier 1 and 40 damage, while ZelkotKlinge
        // gives tier 0 and 300.
        if (EquippedSword.sprite.name == "weapon_AngelCutter")
        {
            ply.WeaponTier = 3;
            ply.AdditionalDamage = 190;
            Weapon = GameObject.Find("Angel_Cutter").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_DemonBasher")
        {
            ply.WeaponTier = 2;
            ply.AdditionalDamage = 250;
            Weapon = GameObject.Find("Demon_Basher").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_SteelKlinge")
        {
            ply.WeaponTier = 1;
            ply.AdditionalDamage = 40;
            Weapon = GameObject.Find("Steel_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_ChampionKlinge")
        {
            ply.WeaponTier = 4;
            ply.AdditionalDamage = 100;
            Weapon = GameObject.Find("Champion_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_CleaverKlinge")
        {
            ply.WeaponTier = 1;
            ply.AdditionalDamage = 175;
            Weapon = GameObject.Find("Cleaver_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_CommanderKlinge")
        {
            ply.WeaponTier = 3;
            ply.AdditionalDamage = 80;
            Weapon = GameObject.Find("Commander_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_KnightKlinge")
        {
            ply.WeaponTier = 2;
            ply.AdditionalDamage = 60;
            Weapon = GameObject.Find("KnightKlinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_IronKlinge")
        {
            ply.WeaponTier = 1;
            ply.AdditionalDamage = 10;
            Weapon = GameObject.Find("Iron_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_ZelkotKlinge")
        {
            ply.WeaponTier = 0;
            ply.AdditionalDamage = 300;
            Weapon = GameObject.Find("Zelkot_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_DarkknightKlinge")
        {
            ply.WeaponTier = 2;
            ply.AdditionalDamage = 160;
            Weapon = GameObject.Find("Darkknight_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_PaladinKlinge")
        {
            ply.WeaponTier = 2;
            ply.AdditionalDamage = 160;
            Weapon = GameObject.Find("Paladin_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }
        if (EquippedSword.sprite.name == "weapon_Nagamaki")
        {
            ply.WeaponTier = 6;
            ply.AdditionalDamage = 0;
            Weapon = GameObject.Find("Nagamaki_Klinge").GetComponent<SkinnedMeshRenderer>();
            Weapon.enabled = true;
        }


        
        // If no armor name matches, ply.Def stays at 0.
        ply.Def = 0;
        if (EquippedArmor.sprite.name == "armor_ZenislayerPlate")
        {
            ply.Def = 30;
            Armor = GameObject.Find("ZENISLAYER_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_SteelArmor")
        {
            ply.Def = 10;
            Armor = GameObject.Find("STEEL_ARMOR").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_LightbringerPlate")
        {
            ply.Def = 30;
            Armor = GameObject.Find("LIGHTBRINGER_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_ChampionPlate")
        {
            ply.Def = 40;
            Armor = GameObject.Find("CHAMPION_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_CommanderPlate")
        {
            ply.Def = 20;
            Armor = GameObject.Find("COMMANDER_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_KnightPlate")
        {
            ply.Def = 15;
            Armor = GameObject.Find("KNIGHT_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_DarkPlate")
        {
            ply.Def = 25;
            Armor = GameObject.Find("DARK_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_PaladinPlate")
        {
            ply.Def = 25;
            Armor = GameObject.Find("PALADIN_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_IronArmor")
        {
            ply.Def = 5;
            Armor = GameObject.Find("IRON_ARMOR").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        if (EquippedArmor.sprite.name == "armor_TreePlate")
        {
            ply.Def = 18;
            Armor = GameObject.Find("TREE_PLATE").GetComponent<SkinnedMeshRenderer>();
            Armor.enabled = true;
        }
        // Accessories form an else-if chain, so at most one applies. Each branch sets all five
        // acc_ fields, so switching necklaces drops the old bonuses. The final else clears the
        // label and the acc_ fields.
        if (EquippedAccessory.sprite.name == "acc_BronzeNecklace")
        {
            ply.acc_dodge = 5;
            ply.acc_hp = 0;
            ply.acc_pp = 0;
            ply.acc_hp_regen = 0;
            ply.acc_pp_regen = 0;
            ACC.text = ("+5 DODGE");
            Accessory = GameObject.Find("acc_Bronze").GetComponent<SkinnedMeshRenderer>();
            Accessory.enabled = true;
        }
        else if (EquippedAccessory.sprite.name == "acc_SilverNecklace")
        {
            ply.acc_dodge = 0;
            ply.acc_hp = 0;
            ply.acc_pp = 75;
            ply.acc_hp_regen = 0;
            ply.acc_pp_regen = 0;
            ACC.text = ("+75 PP");
            Accessory = GameObject.Find("acc_Silver").GetComponent<SkinnedMeshRenderer>();
            Accessory.enabled = true;
        }
        else if (EquippedAccessory.sprite.name == "acc_GoldenNecklace")
        {
            ply.acc_dodge = 0;
            ply.acc_hp = 100;
            ply.acc_pp = 0;
            ply.acc_hp_regen = 0;
            ply.acc_pp_regen = 0;
            ACC.text = ("+100 HP");
            Accessory = GameObject.Find("acc_Gold").GetComponent<SkinnedMeshRenderer>();
            Accessory.enabled = true;
        }
        else if (EquippedAccessory.sprite.name == "acc_LightNecklace")
        {
            ply.acc_dodge = 0;
            ply.acc_hp = 0;
            ply.acc_pp = 0;
            ply.acc_hp_regen = 0;
            ply.acc_pp_regen = 1;
            // The regen fields are only ever set to 0 or 1 here, while the label reads X2.
            ACC.text = ("X2 PP REGEN");
            Accessory = GameObject.Find("acc_Light").GetComponent<SkinnedMeshRenderer>();
            Accessory.enabled = true;
        }
        else if (EquippedAccessory.sprite.name == "acc_DarkNecklace")
        {
            ply.acc_dodge = 0;
            ply.acc_hp = 0;
            ply.acc_pp = 0;
            ply.acc_hp_regen = 1;
            ply.acc_pp_regen = 0;
            ACC.text = ("X2 HP REGEN");
            Accessory = GameObject.Find("acc_Dark").GetComponent<SkinnedMeshRenderer>();
            Accessory.enabled = true;
        }
        else
        {
            ply.acc_dodge = 0;
            ply.acc_hp = 0;
            ply.acc_pp = 0;
            ply.acc_hp_regen = 0;
            ply.acc_pp_regen = 0;
            // Setting the text to null leaves the accessory label blank.
            ACC.text = null;
        }
        // SetStats runs before the passive bonus is added, so it sees Def without it. Each point
        // in passive_skills[2] then adds 5: ChampionPlate with a value of 2 gives 40 plus 10, so
        // 50. Calling Check again recomputes Def from 0, so the bonus does not stack.
        ply.SetStats();
        ply.Def = ply.Def + (ply.passive_skills[2] * 5);
    }

    /// <summary>
    /// Set while flashlight runs, so FixedUpdate starts only one flashing coroutine at a time.
    /// </summary>
    private bool flash;

    void FixedUpdate()

    {

        // Refreshes the labels only while the panel is at full scale; while hidden at scale zero
        // they keep their last values.
        if (gameObject.transform.localScale == new Vector3(1, 1, 1))
        {
            HP.text = ply.MaxHp + "";
            PP.text = ply.MaxPp + "";
            DEF.text = ply.Def + "";
            DMG.text = ply.PlayerDamage + "";
            ADMG.text = "(" + "+" + ply.AdditionalDamage + ")";
            LVL.text = ply.Level + "";
            GOLD.text = ply.gold + "G";
            if (ply.behaviour > 0)
            {
                // A full bar is reached at 1000 or -1000: a behaviour of 250 fills the good bar to
                // 0.25, and -400 fills the evil bar to 0.4. Image.fillAmount clamps to the 0 to 1
                // range.
                goodbar.fillAmount = ply.behaviour / 1000f;
                evilbar.fillAmount = 0;
                // While behaviour stays nonzero the coroutine restarts as soon as it finishes, so
                // the bars keep alternating red and yellow every half second.
                if (!flash)
                {
                    StartCoroutine(flashlight());
                }

            }
            else if (ply.behaviour < 0)
            {
                evilbar.fillAmount = ply.behaviour / -1000f;
                goodbar.fillAmount = 0;
                if (!flash)
                {
                    StartCoroutine(flashlight());
                }
            }
            else
            {
                // At zero both bars empty and no new flash starts; a flash already running still
                // finishes.
                evilbar.fillAmount = 0;
                goodbar.fillAmount = 0;
            }
        }
    }
    /// <summary>
    /// A currency of "UIMask" marks an empty slot. The placed flag makes only the first empty slot
    /// of the 16 receive the item, and is returned: false when the bag was full.
    /// </summary>
    public bool DropItem(string itemcode)
    {
        bool placed = false;
        // The item code doubles as a Resources path and as a sprite name. If nothing loads, the
        // slot still receives the code, with a null sprite.
        var getthatimage = Resources.Load<Sprite>(itemcode);
        for (int i = 0; i < 16; i++)
        {
            Slot = islots.GetChild(i).GetComponent<SlotData>();
            // The loop still visits all 16 slots after placing, so Slot ends at the last child.
            if (Slot.currency == "UIMask" && placed == false)
            {
                islots.GetChild(i).GetComponent<Image>().sprite = getthatimage;
                Slot.currency = itemcode;
                ply.warn("GOT AN ITEM");
                placed = true;

            }
        }
        if (placed == false)
        {
            StartCoroutine(Slot.ETCTEXT("Inventory is Full !"));
            ply.warn("BAG IS FULL");
        }
        return placed;
    }
    /// <summary>
    /// Moves empty slots to the back by swapping sprite and currency together. The inner loop swaps
    /// every nonempty slot after i into position i in turn, so item order is not kept: [empty, A,
    /// B, C] becomes [C, A, empty, B] after i = 0 is not reached; tracing fully, i = 0 gives [C,
    /// empty, A, B], i = 1 gives [C, B, empty, A], and i = 2 gives [C, B, A, empty].
    /// </summary>
    private void SortItems()
    {
        asource.clip = tap;
        asource.Play();
        for (int i = 0; i < 16; i++)
        {
            Slot = islots.GetChild(i).GetComponent<SlotData>();
            if (Slot.currency == "UIMask")
            {
                for (int j = i; j < 16; j++)
                {
                    Slot = islots.GetChild(j).GetComponent<SlotData>();
                    if (Slot.currency != "UIMask")
                    {
                        var getthatimage = islots.GetChild(j).GetComponent<Image>().sprite;
                        islots.GetChild(j).GetComponent<Image>().sprite = islots.GetChild(i).GetComponent<Image>().sprite;
                        islots.GetChild(i).GetComponent<Image>().sprite = getthatimage;

                        string inventoryitem = islots.GetChild(j).GetComponent<SlotData>().currency;
                        islots.GetChild(j).GetComponent<SlotData>().currency = islots.GetChild(i).GetComponent<SlotData>().currency;
                        islots.GetChild(i).GetComponent<SlotData>().currency = inventoryitem;
                    }

                }
            }
        }
    }
    private int currentdestoryment;
    private Image RemoveFromInventory;
    /// <summary>
    /// Toggles the confirmation window by scale. When opening with an item selected, the last slot
    /// whose currency equals selectedname becomes the target, so with duplicates the later slot is
    /// chosen, and with no match the previous index is kept. With nothing selected the window stays
    /// closed.
    /// </summary>
    private void OpenDestroyWindow()
    {
        asource.clip = tap;
        asource.Play();
        if (GameObject.Find("DESTROY_WINDOW").transform.localScale == new Vector3(0, 0, 0))
        {
            //if user selected an item
            if (selected == true)
            {
                GameObject.Find("DESTROY_WINDOW").transform.localScale = new Vector3(1, 1, 1);
                for (int i = 0; i < 16; i++)
                {
                    Slot = islots.GetChild(i).GetComponent<SlotData>();
                    if (Slot.currency == selectedname)
                    {
                        DestoryingItem.sprite = Slot.CurrentImage.sprite;
                        currentdestoryment = i;
                    }
                }
            }

        }
        else
        {
            GameObject.Find("DESTROY_WINDOW").transform.localScale = new Vector3(0, 0, 0);
        }
    }
    /// <summary>
    /// Clears the slot chosen by OpenDestroyWindow. The DESTROY button's own sprite is reused as
    /// the empty-slot picture, and currency goes back to UIMask, which is the value DropItem and
    /// SortItems test for.
    /// </summary>
    private void DoDestroy()
    {
        asource.clip = tap;
        asource.Play();
        RemoveFromInventory = islots.GetChild(currentdestoryment).GetComponent<Image>();
        RemoveFromInventory.sprite = GameObject.Find("DESTROY").GetComponent<Image>().sprite;
        islots.GetChild(currentdestoryment).GetComponent<SlotData>().currency = "UIMask";
        GameObject.Find("DESTROY_WINDOW").transform.localScale = new Vector3(0, 0, 0);
        islots.GetChild(currentdestoryment).GetComponent<SlotData>().slot = true;
        selected = false;
    }
    private void DonotDestroy()
    {
        asource.clip = tap;
        asource.Play();
        // Resets the preview image to the DESTROY button's sprite, so the next opening does not
        // show the cancelled item.
        DestoryingItem.sprite = GameObject.Find("DESTROY").GetComponent<Image>().sprite;
        GameObject.Find("DESTROY_WINDOW").transform.localScale = new Vector3(0, 0, 0);
        selected = false;
    }

    private void SkillMenu()
    {
        asource.clip = tap;
        asource.Play();
        // Hiding this panel by scale also stops FixedUpdate from refreshing the stats until the
        // panel is scaled back to one.
        GameObject.Find("SKILL_Panel").transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localScale = new Vector3(0, 0, 0);

    }
    /// <summary>
    /// Gold is added before the item is removed. OpenDestroyWindow is used here to find the slot
    /// index from selectedname, and it opens the window, which DoDestroy closes at once. If the
    /// window was already open, the call closes it instead, and the index from the earlier opening
    /// is removed.
    /// </summary>
    public void sellitem()
    {
        if (selected == true)
        {
            ply.gold += selectedprice;
            OpenDestroyWindow();
            DoDestroy();
        }


    }
    //npc buy items
    public void buyitem1()
    {
        // Slot 0 is only used as the place to show messages for the potion and the unaffordable
        // cases.
        Slot = islots.GetChild(0).GetComponent<SlotData>();

        if (sprice1 <= ply.gold)
        {
            if (sprice1 >= 1000)
            {
                // Gold is deducted only when DropItem found the item a slot.
                if (DropItem(GameObject.Find("NPCITEM_1").GetComponent<Image>().sprite.name))
                {
                    ply.gold -= sprice1;
                }

            }
            else
            {
                // Potions skip the bag. The count goes through ply.upp, and the message reads
                // ply.hp_pot after the add; the /9 is part of the message text. The coin sound
                // plays only on this path.
                ply.upp.addhp_potion(1);
                ply.gold -= sprice1;
                asource.clip = coin;
                asource.Play();
                StartCoroutine(Slot.ETCTEXT("You have " + ply.hp_pot + "/9 Health potions!"));
            }

        }
        else
        {
            StartCoroutine(Slot.ETCTEXT("You can't afford that."));
        }
    }
    /// <summary>
    /// Same flow as buyitem1 for the second NPC item, except that a price below 1000 adds a prayer
    /// potion through addpp_potion and reports ply.pp_pot.
    /// </summary>
    public void buyitem2()
    {
        Slot = islots.GetChild(0).GetComponent<SlotData>();

        if (sprice2 <= ply.gold)
        {
            if (sprice2 >= 1000)
            {
                if (DropItem(GameObject.Find("NPCITEM_2").GetComponent<Image>().sprite.name))
                {
                    ply.gold -= sprice2;
                }

            }
            else
            {
                ply.upp.addpp_potion(1);
                ply.gold -= sprice2;
                asource.clip = coin;
                asource.Play();
                StartCoroutine(Slot.ETCTEXT("You have " + ply.pp_pot + "/9 Prayer potions!"));
            }

        }
        else
        {
            StartCoroutine(Slot.ETCTEXT("You can't afford that."));
        }
    }
    /// <summary>
    /// Plays the equip sound, so every Check call makes that sound, then disables the first
    /// itemcount gear renderers; Check re-enables only the matched ones.
    /// </summary>
    private void DisableRenderers()
    {
        asource.clip = equip;
        asource.Play();
        for (int i = 0; i < itemcount; i++)
        {
            gameitem[i].enabled = false;
        }
    }
    /// <summary>
    /// Holds both bars red for half a second, then yellow for half a second, then clears flash, so
    /// the bars are left yellow after each flash.
    /// </summary>
    IEnumerator flashlight()
    {
        flash = true;
        goodbar.color = Color.red;
        evilbar.color = Color.red;
        yield return new WaitForSeconds(.5f);
        goodbar.color = Color.yellow;
        evilbar.color = Color.yellow;
        yield return new WaitForSeconds(.5f);
        flash = false;
    }


}
