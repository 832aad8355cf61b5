/*
 * Turns an inventory slot button into part of a two-click equip flow, shared through the Inventory
 * component on INVENTORY_Panel. Each click stores the slot's sprite name in inv.selectedname. A
 * first click sets inv.selected, a second click on a slot with the same sprite name equips that
 * item, and a click on a different item clears the selection. Every slot's LateUpdate looks the
 * selected name up in a fixed table. It fills the name, stat and price texts, sets
 * inv.selectedprice and records the item type that EQUIP uses to choose which equipped image to
 * swap with. FixedUpdate marks slots showing the UIMask sprite as empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class SlotData : MonoBehaviour {

    Inventory inv;
    Button ITEMSLOT;

    /// <summary>
    /// True for an empty slot, meaning one whose sprite is named UIMask. FixedUpdate sets it while
    /// the inventory is open. Clicking an empty slot only clears the selection.
    /// </summary>
    public bool slot;

    /// <summary>
    /// Name of the sprite this slot shows. It is compared with inv.selectedname to detect a second
    /// click on the same item.
    /// </summary>
    public string currency;
    /// <summary>
    /// Set in LateUpdate by every slot instance from the currently selected item, and read by
    /// EQUIP. It stays null until some listed item has been selected.
    /// </summary>
    string type;
    string sword = "sword";
    string armor = "armor";
    string accessory = "accessory";

    Text info;
    Text stat;
    Text price;
    Text Etc;

    /// <summary>
    /// Refreshed on each click and on each FixedUpdate while the inventory is open. EQUIP swaps its
    /// sprite.
    /// </summary>
    public Image CurrentImage;

    MovementController ply;

    void Awake()
    {
        info = GameObject.Find("SELECTED_NAME").GetComponent<Text>();
        stat = GameObject.Find("SELECTED_STAT").GetComponent<Text>();
        price = GameObject.Find("SELECTED_PRICE").GetComponent<Text>();
        Etc = GameObject.Find("ETC_TEXT").GetComponent<Text>();
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
    }

    // Use this for initialization
    void Start () {

        // Unity runs Start before any FixedUpdate, so inv is set before FixedUpdate first reads
        // it.
        inv = GameObject.Find("INVENTORY_Panel").GetComponent<Inventory>();
        ITEMSLOT = gameObject.GetComponent<Button>();
        ITEMSLOT.onClick.AddListener(SlotCheck);
        // Set up front so that FixedUpdate can mark empty slots before any click.
        currency = gameObject.GetComponent<Image>().sprite.name;
        Etc.text = null;

    }

    /// <summary>
    /// Trace: with nothing selected, a click on a slot showing armor_SteelArmor sets inv.selected
    /// and selectedname "armor_SteelArmor". A second click on that slot finds matching names and
    /// calls EQUIP if allowed. Clicking another slot instead clears inv.selected and stores that
    /// slot's name, so a further click on it selects it.
    /// </summary>
    public void SlotCheck()
    {
        CurrentImage = gameObject.GetComponent<Image>();
        currency = gameObject.GetComponent<Image>().sprite.name;
        if (!slot)
        {
            if (!inv.selected)
            {
                inv.selected = true;
            }else if (inv.selected)
            {
                if (currency == inv.selectedname)
                {
                    // Equipping is refused while ply.upp.walk is true or the player is not Alive.
                    // Both cases show the same two-second warning.
                    if (!ply.upp.walk && ply.Alive)
                    {
                        EQUIP();
                    }
                    else
                    {
                        StartCoroutine(ETCTEXT("You can't do that while moving"));
                    }
                }
                else
                {
                    inv.selected = false;
                }
            }
        }else if (slot) { inv.selected = false; }
        // This runs after every branch, including after EQUIP. At that point the slot shows the
        // item swapped in, so selectedname becomes that item's name while selected is false.
        inv.selectedname = gameObject.GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// Example: a slot holding Iron Armor is equipped while Steel Armor is worn. The slot then
    /// shows Steel Armor and inv.EquippedArmor shows Iron Armor. type was set by LateUpdate in the
    /// frames while the selection stood. If type matches none of the three, nothing is swapped, but
    /// Check still runs and the selection is still cleared.
    /// </summary>
    void EQUIP()
    {
        // temp keeps the slot's sprite so the two-way swap does not lose it.
        Sprite temp = CurrentImage.sprite;
        if (type == armor)
        {
            CurrentImage.sprite = inv.EquippedArmor.sprite;
            inv.EquippedArmor.sprite = temp;
        }
        else if (type == sword)
        {
            CurrentImage.sprite = inv.EquippedSword.sprite;
            inv.EquippedSword.sprite = temp;
        }else if(type == accessory)
        {
            CurrentImage.sprite = inv.EquippedAccessory.sprite;
            inv.EquippedAccessory.sprite = temp;
        }
        // currency follows the new sprite, so the next click compares against the item now in this
        // slot.
        currency = CurrentImage.sprite.name;
        // Called after the swap, so it sees the updated equipped sprites.
        inv.Check();
        inv.selected = false;
    }

    void FixedUpdate()
    {
        // While the inventory is hidden, every slot clears inv.selected on each physics step, so a
        // selection does not survive closing the panel.
        if (inv.transform.localScale == new Vector3(1,1,1))
        {
            CurrentImage = gameObject.GetComponent<Image>();
            // A sprite named UIMask marks an empty slot.
            if (currency == "UIMask")
            {
                slot = true;
            }
            else if (currency != "UIMask")
            {
                slot = false;
            }
        }
        else
        {
            inv.selected = false;
        }
    }

    void LateUpdate()
    {
        // Every slot instance runs this same lookup each frame. They all write the same shared
        // texts and price, and each keeps its own type in step with the selection. A name not in
        // the table leaves the texts, price and type from the last match.
        if (inv.selected)
        {
            if (inv.selectedname == "weapon_AngelCutter")
            {
                info.text = "Angel Cutter";
                stat.text = "Tier 3(+190)";
                // The price is written back to the Inventory, so inv.selectedprice always holds
                // the cost of the item on display.
                inv.selectedprice = 10000;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_SteelKlinge")
            {
                info.text = "Steel Glaive";
                stat.text = "Tier 1(+40)";
                inv.selectedprice = 500;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_DemonBasher")
            {
                info.text = "Demon Basher";
                stat.text = "Tier 2(+250)";
                inv.selectedprice = 11000;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_ChampionKlinge")
            {
                info.text = "Champion's Glaive";
                stat.text = "Tier 4(+100)";
                inv.selectedprice = 15000;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_CommanderKlinge")
            {
                info.text = "Commander's Glaive";
                stat.text = "Tier 3(+85)";
                inv.selectedprice = 5000;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_KnightKlinge")
            {
                info.text = "Knight's Glaive";
                stat.text = "Tier 2(+60)";
                inv.selectedprice = 1500;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_DarkknightKlinge")
            {
                info.text = "DarkKnight Glaive";
                stat.text = "Tier 2(+160)";
                inv.selectedprice = 7500;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_PaladinKlinge")
            {
                info.text = "Paladin Glaive";
                stat.text = "Tier 2(+160)";
                inv.selectedprice = 7500;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_IronKlinge")
            {
                info.text = "Iron Glaive";
                stat.text = "Tier 1(+10)";
                inv.selectedprice = 100;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_CleaverKlinge")
            {
                info.text = "Cleaver";
                stat.text = "Tier 1(+175)";
                inv.selectedprice = 3000;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_ZelkotKlinge")
            {
                info.text = "Distorted Blade";
                stat.text = "No Tier(+300)";
                // This item is listed at a price of 0.
                inv.selectedprice = 0;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "weapon_Nagamaki")
            {
                info.text = "Odachi";
                // Unlike the other weapons, this stat line shows a tier with no bonus figure.
                stat.text = "Tier 6";
                inv.selectedprice = 2500;
                price.text = inv.selectedprice + "g";
                type = sword;
            }
            else if (inv.selectedname == "armor_SteelArmor")
            {
                info.text = "Steel Armor";
                stat.text = "Def: 10";
                inv.selectedprice = 1000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_ZenislayerPlate")
            {
                info.text = "ZeniSlayer Plate";
                stat.text = "Def: 30";
                inv.selectedprice = 13000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_LightbringerPlate")
            {
                info.text = "LightBringer Plate";
                stat.text = "Def: 30";
                inv.selectedprice = 15000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_ChampionPlate")
            {
                info.text = "Champion Plate";
                stat.text = "Def: 40";
                inv.selectedprice = 20000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_CommanderPlate")
            {
                info.text = "Commander Plate";
                stat.text = "Def: 20";
                inv.selectedprice = 7500;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_KnightPlate")
            {
                info.text = "Knight Plate";
                stat.text = "Def: 15";
                inv.selectedprice = 5000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_IronArmor")
            {
                info.text = "Iron Armor";
                stat.text = "Def: 5";
                inv.selectedprice = 500;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_DarkPlate")
            {
                info.text = "Darkknight Plate";
                stat.text = "Def: 25";
                inv.selectedprice = 10000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_PaladinPlate")
            {
                info.text = "Paladin Plate";
                stat.text = "Def: 25";
                inv.selectedprice = 10000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "armor_TreePlate")
            {
                info.text = "Tree Armor";
                stat.text = "Def: 18";
                inv.selectedprice = 7000;
                price.text = inv.selectedprice + "g";
                type = armor;
            }
            else if (inv.selectedname == "acc_BronzeNecklace")
            {
                info.text = "Traveller Pendant";
                stat.text = "+5 DODGE";
                inv.selectedprice = 1000;
                price.text = inv.selectedprice + "g";
                type = accessory;
            }
            else if (inv.selectedname == "acc_SilverNecklace")
            {
                info.text = "Prayer Pendant";
                stat.text = "+75 PP";
                inv.selectedprice = 5000;
                price.text = inv.selectedprice + "g";
                type = accessory;
            }
            else if (inv.selectedname == "acc_GoldenNecklace")
            {
                info.text = "Bleeding Pendant";
                stat.text = "+100 HP";
                inv.selectedprice = 6000;
                price.text = inv.selectedprice + "g";
                type = accessory;
            }
            else if (inv.selectedname == "acc_LightNecklace")
            {
                info.text = "Relic of Zeni";
                stat.text = "+PP REGEN";
                inv.selectedprice = 10000;
                price.text = inv.selectedprice + "g";
                type = accessory;
            }
            else if (inv.selectedname == "acc_DarkNecklace")
            {
                info.text = "Ornament of Lightless";
                stat.text = "+HP REGEN";
                inv.selectedprice = 10000;
                price.text = inv.selectedprice + "g";
                type = accessory;
            }
        }
        // This is a separate check rather than an else. The three texts are blanked on any frame
        // where nothing is selected.
        if (!inv.selected)
        {
            info.text = null;
            stat.text = null;
            price.text = null;
        }
    }

    /// <summary>
    /// Shows the warning in ETC_TEXT for two seconds and then blanks it. The text is cleared after
    /// two seconds whatever was written there in between.
    /// </summary>
    public IEnumerator ETCTEXT(string warning)
    {
        Etc.text = warning;
        yield return new WaitForSeconds(2.0f);
        Etc.text = null;
    }
}
