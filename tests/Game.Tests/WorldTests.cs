/*
 * Plays through the village and the places beyond it. Every test ends with Play.NoErrors, and most
 * start from Play.NewGame, which returns the player's MovementController. Steps are scripted as
 * Play.Do commands such as click, up, down, wait and move. Results are read back from UI scales
 * (one shown, zero hidden), texts, sprite names and SlotData.currency, where "UIMask" marks an
 * empty bag slot. Several tests set player fields such as gold, behaviour and quest counters
 * directly to reach a state quickly. The save/load tests expect GAME_LOAD to bring back the state
 * taken at GAME_SAVE.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The world: bag and gear, shops, NPC talk and quests, the quest tracker, chests,
/// gates and arrival, map, tutorial, title and bird.</summary>
public class WorldTests
{
    /// <summary>
    /// Returns the name of the sprite an Image shows; the tests read "UIMask" here as an empty
    /// slot.
    /// </summary>
    static string Sprite(string name) { return Play.Find<Image>(name).sprite.name; }

    /// <summary>A press in the joystick's dead zone, as a player's first touch: it ends the arrival immunity.</summary>
    static void FirstTouch()
    {
        Play.Do("touch 200 200", "down SENSETIVE_PAD", "wait 0.05", "up SENSETIVE_PAD", "touch");
    }

    // ---- bag and gear ----

    [Fact]
    public void BagShowsStatsAndAnItemClickedTwiceIsWorn()
    {
        // A new game starts with 0 gold, and the bag shows 11 damage, 10 HP and 5 defence; opening
        // the bag hides the settings menu and the map list.
        MovementController ply = Play.NewGame();
        Play.Do("up SETTINGS", "click BAG", "wait 0.05");
        Assert.Equal(Vector3.one, Play.Scale("INVENTORY_Panel"));
        Assert.Equal(Vector3.zero, Play.Scale("SETTING_MENU"));
        Assert.Equal(Vector3.zero, Play.Scale("MAP_LIST"));
        Assert.Equal("11", Play.Text("DMG_STAT"));
        Assert.Equal("10", Play.Text("HP_STAT"));
        Assert.Equal("5", Play.Text("DEF_STAT"));
        Assert.Equal("0G", Play.Text("GOLD_STAT"));

        // The dropped item lands in bag slot 0 and flashes GOT AN ITEM.
        ply.inv.DropItem("weapon_SteelKlinge");
        Assert.Equal("weapon_SteelKlinge", Sprite("ITEM_SLOT_0"));
        Assert.Equal("GOT AN ITEM", Play.Text("TEMPWARN_Text"));
        // The first click only selects the slot and fills the name, stat and price fields;
        // clicking the same slot again wears the item.
        Play.Do("wait 0.05", "click ITEM_SLOT_0", "wait 0.05");
        Assert.Equal("Steel Glaive", Play.Text("SELECTED_NAME"));
        Assert.Equal("Tier 1(+40)", Play.Text("SELECTED_STAT"));
        Assert.Equal("500g", Play.Text("SELECTED_PRICE"));
        // Wearing swaps the items: the Steel Glaive moves to the weapon slot and the Iron one it
        // replaces comes back into bag slot 0, with the matching sword model shown. Shown damage
        // goes from 11 to 41, the PlayerDamage value with the +40 bonus.
        Play.Do("click ITEM_SLOT_0", "wait 0.05");
        Assert.Equal("weapon_SteelKlinge", Sprite("SLOT_WEAPON"));
        Assert.Equal("weapon_IronKlinge", Sprite("ITEM_SLOT_0"));
        Assert.Equal(40, ply.AdditionalDamage);
        Assert.Equal(41, ply.PlayerDamage);
        Assert.True(Play.Find<Renderer>("Steel_Klinge").enabled);
        Assert.False(Play.Find<Renderer>("Iron_Klinge").enabled);
        Assert.Equal("41", Play.Text("DMG_STAT"));

        // Clicking BAG while the inventory is open closes it and brings the map list back.
        Play.Do("click BAG");
        Assert.Equal(Vector3.zero, Play.Scale("INVENTORY_Panel"));
        Assert.Equal(Vector3.one, Play.Scale("MAP_LIST"));
        Play.NoErrors();
    }

    [Fact]
    public void ArmorAndAccessoriesSetTheirBonusesAndTheBehaviourBarsFill()
    {
        MovementController ply = Play.NewGame();
        ply.behaviour = 500;
        ply.passive_skills[2] = 1;
        ply.inv.DropItem("armor_SteelArmor");
        ply.inv.DropItem("acc_SilverNecklace");
        // The save is taken before either item is worn, so the load at the end returns to this
        // point.
        Play.Do("up SETTINGS", "click GAME_SAVE", "up SETTINGS");
        Play.Do("click BAG", "click ITEM_SLOT_0", "wait 0.05", "click ITEM_SLOT_0", "wait 0.05");
        // Steel Armor lifts Def from the starting 5 to 15.
        Assert.Equal(15, ply.Def);
        Assert.True(Play.Find<Renderer>("STEEL_ARMOR").enabled);
        Play.Do("click ITEM_SLOT_1", "wait 0.05", "click ITEM_SLOT_1", "wait 0.05");
        // The necklace adds 75 to the base 5 PP, so MaxPp is 80 and the accessory stat reads +75
        // PP.
        Assert.Equal(75, ply.acc_pp);
        Assert.Equal(80, ply.MaxPp);
        Assert.Equal("+75 PP", Play.Text("ACC_STAT"));
        Assert.True(Play.Find<Renderer>("acc_Silver").enabled);
        // A behaviour of 500 fills the good bar to 0.5, so the bar spans 0 to 1000. Likewise -250
        // fills the evil bar to 0.25 and empties the good one.
        Assert.Equal(0.5f, Play.Find<Image>("PLAYERBAR_GOOD").fillAmount, 3);
        ply.behaviour = -250;
        Play.Do("wait 0.05");
        Assert.Equal(0.25f, Play.Find<Image>("PLAYERBAR_EVIL").fillAmount, 3);
        Assert.Equal(0f, Play.Find<Image>("PLAYERBAR_GOOD").fillAmount);

        // Loading the save from before the necklace was worn takes its bonus off again.
        Play.Do("up SETTINGS", "click GAME_LOAD", "wait 1.5");
        // After the load, acc_pp is 0 and MaxPp is back to 5 from the save.
        Assert.Equal(0, ply.acc_pp);
        Assert.Equal(5, ply.MaxPp);
        Assert.Equal("", Play.Text("ACC_STAT"));
        Play.NoErrors();
    }

    [Fact]
    public void GearIsNotWornWhileWalking()
    {
        MovementController ply = Play.NewGame();
        ply.inv.DropItem("weapon_SteelKlinge");
        // UP_TAP is held down across the second click, so wearing is asked for while moving and
        // refused; the iron weapon stays worn.
        Play.Do("click BAG", "click ITEM_SLOT_0", "wait 0.05", "down UP_TAP", "click ITEM_SLOT_0", "wait 0.05", "up UP_TAP");
        Assert.Equal("weapon_IronKlinge", Sprite("SLOT_WEAPON"));
        Assert.Equal("You can't do that while moving", Play.Text("ETC_TEXT"));
        Play.NoErrors();
    }

    [Fact]
    public void SortPacksDestroyEmptiesSellPaysAndAFullBagSaysSo()
    {
        MovementController ply = Play.NewGame();
        // Four Steel Glaives fill bag slots 0 to 3.
        for (int i = 0; i < 4; i++) ply.inv.DropItem("weapon_SteelKlinge");
        // DESTROY opens a window showing the selected item; NO_DESTROY closes it and leaves the
        // bag as it was.
        Play.Do("click BAG", "wait 0.05", "click ITEM_SLOT_1", "wait 0.05", "click DESTROY");
        Assert.Equal(Vector3.one, Play.Scale("DESTROY_WINDOW"));
        Assert.Equal("weapon_SteelKlinge", Sprite("IMAGE_ITEM"));
        Play.Do("click NO_DESTROY");
        Assert.Equal(Vector3.zero, Play.Scale("DESTROY_WINDOW"));
        Assert.Equal("weapon_SteelKlinge", Play.Find<SlotData>("ITEM_SLOT_3").currency);
        // Confirming removes slot 1 and the later items move up, so three glaives sit in slots 0
        // to 2 and slot 3 is empty.
        Play.Do("click ITEM_SLOT_1", "wait 0.05", "click DESTROY", "click YES_DESTROY");
        Assert.Equal("UIMask", Play.Find<SlotData>("ITEM_SLOT_3").currency);
        Assert.Equal("UIMask", Sprite("ITEM_SLOT_3"));

        // At the blacksmith, (10, 0, 8), the shop opens beside the bag. Selling slot 0 pays its
        // 500 price and again leaves the empty place at the end, in slot 2.
        Play.Do("move Player1 10 0 8", "wait 0.1", "click TALK", "click NPC_JOB", "click ITEM_SLOT_0", "wait 0.05", "click SELL_ITEM");
        Assert.Equal(500, ply.gold);
        Assert.Equal("UIMask", Play.Find<SlotData>("ITEM_SLOT_2").currency);
        // SORT keeps the two remaining glaives at the front.
        Play.Do("click SORT");
        Assert.Equal("weapon_SteelKlinge", Play.Find<SlotData>("ITEM_SLOT_0").currency);
        Assert.Equal("weapon_SteelKlinge", Play.Find<SlotData>("ITEM_SLOT_1").currency);
        Assert.Equal("UIMask", Play.Find<SlotData>("ITEM_SLOT_2").currency);

        // Two glaives plus fourteen plates fill slots 0 to 15, so the bag holds 16 items and the
        // next drop is refused with both warnings.
        for (int i = 0; i < 14; i++) ply.inv.DropItem("armor_KnightPlate");
        Assert.Equal("armor_KnightPlate", Play.Find<SlotData>("ITEM_SLOT_15").currency);
        ply.inv.DropItem("acc_GoldenNecklace");
        Assert.Equal("BAG IS FULL", Play.Text("TEMPWARN_Text"));
        Assert.Equal("Inventory is Full !", Play.Text("ETC_TEXT"));
        Play.NoErrors();
    }

    [Fact]
    public void WearingAnAccessoryIntoAnEmptySlotLeavesThatBagSlotEmptyForTheNextDrop()
    {
        MovementController ply = Play.NewGame();
        // With no accessory worn, wearing the necklace from slot 0 puts nothing back, so the
        // necklace's 5 dodge applies and the next DropItem lands in slot 0.
        ply.inv.DropItem("acc_BronzeNecklace");
        Play.Do("click BAG", "click ITEM_SLOT_0", "wait 0.05", "click ITEM_SLOT_0", "wait 0.05");
        Assert.Equal("acc_BronzeNecklace", Sprite("SLOT_ACCESSORY"));
        Assert.Equal(5, ply.acc_dodge);
        ply.inv.DropItem("weapon_KnightKlinge");
        Assert.Equal("weapon_KnightKlinge", Sprite("ITEM_SLOT_0"));
        Play.NoErrors();
    }

    // ---- shops ----

    [Fact]
    public void TheBlacksmithsShopSellsGearForItsPrice()
    {
        MovementController ply = Play.NewGame();
        // Next to the blacksmith, TALK then NPC_JOB opens his shop beside the bag.
        Play.Do("move Player1 10 0 8", "wait 0.1", "click TALK", "click NPC_JOB");
        Assert.Equal(Vector3.one, Play.Scale("NPC_SHOP"));
        Assert.Equal(Vector3.one, Play.Scale("INVENTORY_Panel"));
        Assert.Equal("Steel Glaive", Play.Text("NPCITEMNAME_1"));
        Assert.Equal("4000 G", Play.Text("NPCPRICE_1"));
        Assert.Equal("weapon_KnightKlinge", Sprite("NPCITEM_2"));
        // With 0 gold the 4000 G glaive is refused and nothing enters the bag.
        Play.Do("click NPC_BUY_1");
        Assert.Equal("You can't afford that.", Play.Text("ETC_TEXT"));
        Assert.Equal("UIMask", Play.Find<SlotData>("ITEM_SLOT_0").currency);

        // Buying one glaive takes 5000 - 4000, leaving 1000, and puts it in slot 0.
        ply.gold = 5000;
        Play.Do("click NPC_BUY_1");
        Assert.Equal(1000, ply.gold);
        Assert.Equal("weapon_SteelKlinge", Play.Find<SlotData>("ITEM_SLOT_0").currency);

        // Gear that finds the bag full is not charged for.
        ply.gold = 16 * 4000 + 10000;
        // Slot 0 is already taken, so 15 of the 16 clicks buy, for 60000 G, and fill slots 1 to
        // 15. That leaves 74000 - 60000 = 14000, and the sixteenth click, and then the second item
        // too, find the bag full and cost nothing.
        for (int i = 1; i <= 16; i++) Play.Do("click NPC_BUY_1");
        Assert.Equal("weapon_SteelKlinge", Play.Find<SlotData>("ITEM_SLOT_15").currency);
        Assert.Equal("Inventory is Full !", Play.Text("ETC_TEXT"));
        Assert.Equal(4000 + 10000, ply.gold);
        Play.Do("click NPC_BUY_2");
        Assert.Equal(4000 + 10000, ply.gold);
        // NPC_LEAVE closes both the shop and the bag.
        Play.Do("click NPC_LEAVE");
        Assert.Equal(Vector3.zero, Play.Scale("NPC_SHOP"));
        Assert.Equal(Vector3.zero, Play.Scale("INVENTORY_Panel"));
        Play.NoErrors();
    }

    [Fact]
    public void EachTraderJobStocksItsTwoItemsAndPotionsAddOne()
    {
        MovementController ply = Play.NewGame();
        NPC healer = Play.Find<NPC>("woman_healer");
        string[] firsts = { "Steel Glaive", "Steel Armor", "Health Potion", "Health Potion", "Knight's Glaive", "Knight Plate" };
        int[] prices = { 4000, 5000, 500, 400, 9000, 16000 };
        Play.Do("move Player1 -10 0 8", "wait 0.1");
        for (int job = 1; job <= 6; job++)
        {
            // Setting healer.job before each talk changes the stock; sprice1 holds the first
            // item's price. For example, job 3 sells the Health Potion at 500 and job 4 sells it
            // at 400.
            healer.job = job;
            Play.Do("click TALK", "click NPC_JOB");
            Assert.Equal(firsts[job - 1], Play.Text("NPCITEMNAME_1"));
            Assert.Equal(prices[job - 1], ply.inv.sprice1);
            Play.Do("click NPC_LEAVE", "wait 0.05");
        }
        // With job 3 and 2000 G, buying both items costs 1250 and leaves 750, and each buy raises
        // its potion count by one to 4. The message counts Prayer potions out of 9.
        healer.job = 3;
        ply.gold = 2000;
        Play.Do("click TALK", "click NPC_JOB", "click NPC_BUY_1", "click NPC_BUY_2");
        Assert.Equal(4, ply.hp_pot);
        Assert.Equal(4, ply.pp_pot);
        Assert.Equal(750, ply.gold);
        Assert.Equal("You have 4/9 Prayer potions!", Play.Text("ETC_TEXT"));
        Play.NoErrors();
    }

    // ---- NPC talk and quests ----

    [Fact]
    public void TheBlacksmithGivesAQuestAndTakesItBackForItsReward()
    {
        MovementController ply = Play.NewGame();
        // Before the quest the sign is shown and the image hidden; the two swap after the quest is
        // handed in.
        Assert.Equal(Vector3.one, Play.Scale("sign_quest"));
        Assert.Equal(Vector3.zero, Play.Scale("image_quest"));
        Play.Do("move Player1 10 0 8", "wait 0.1");
        // Near the blacksmith his prompt grows to scale 5 and the TALK button appears.
        Assert.Equal(new Vector3(5f, 5f, 5f), Play.Scale("man_blacksmith_prompt"));
        Assert.Equal(Vector3.one, Play.Scale("TALK"));
        Play.Do("click TALK");
        // Talking swaps the control panel for the NPC panel.
        Assert.Equal(Vector3.one, Play.Scale("NPC_Panel"));
        Assert.Equal(Vector3.zero, Play.Scale("CONTROL_Panel"));
        Assert.Equal("Blacksmith Ryon", Play.Text("NPC_NAME"));
        Assert.StartsWith("Isn't it such a nice day", Play.Text("NPC_DIALOGUE"));
        Assert.Equal("TELL ME MORE!", Play.Text("NPC_QUEST_TEXT"));
        Assert.Equal(Vector3.one, Play.Scale("NPC_JOB"));
        Assert.Equal(Vector3.one, Play.Scale("NPC_QUEST"));

        // The first NPC_QUEST tells the story and the second accepts it: quest[2] becomes 1 and
        // questactive 2, the side quest text fills and the NPC panel closes.
        Play.Do("click NPC_QUEST");
        Assert.StartsWith("Yesterday, a Gobro's men", Play.Text("NPC_DIALOGUE"));
        Play.Do("click NPC_QUEST");
        Assert.Equal(1, ply.quest[2]);
        Assert.Equal(2, ply.questactive);
        Assert.StartsWith("You need to go to north-east", Play.Text("SIDE_QUEST_DESC"));
        Assert.Equal(Vector3.zero, Play.Scale("NPC_Panel"));
        Assert.Equal(Vector3.one, Play.Scale("CONTROL_Panel"));

        // Reaching (-20, 0, -19) picks up the quest item: quest[2] moves to 2, its icon fills
        // SQI_SLOT and the object in the world hides.
        Play.Do("move Player1 -20 0 -19", "wait 0.1");
        Assert.Equal(2, ply.quest[2]);
        Assert.Equal("questitem_2", Sprite("SQI_SLOT"));
        Assert.Equal("GOT QUEST ITEM", Play.Text("TEMPWARN_Text"));
        Assert.Equal(Vector3.zero, Play.Scale("questitem_2"));

        // Handing the quest in sets quest[2] to 3 and clears questactive. A Steel Glaive goes into
        // slot 0, and the quest text and slot are emptied.
        Play.Do("move Player1 10 0 8", "wait 0.1", "click TALK", "click NPC_QUEST");
        Assert.Equal(3, ply.quest[2]);
        Assert.Equal(0, ply.questactive);
        Assert.Equal("weapon_SteelKlinge", Play.Find<SlotData>("ITEM_SLOT_0").currency);
        Assert.Equal("-No Side Quest Yet-", Play.Text("SIDE_QUEST_DESC"));
        Assert.Equal("UIMask", Sprite("SQI_SLOT"));
        Play.Do("click NPC_LEAVE");
        Assert.Equal(Vector3.zero, Play.Scale("NPC_Panel"));
        // The sign and image swap only after about 2 s.
        Play.Do("wait 2.1");
        Assert.Equal(Vector3.zero, Play.Scale("sign_quest"));
        Assert.Equal(Vector3.one, Play.Scale("image_quest"));

        // At (10, 0, 4) the player is out of talking range, so the prompt and TALK hide again.
        Play.Do("move Player1 10 0 4", "wait 0.1");
        Assert.Equal(Vector3.zero, Play.Scale("man_blacksmith_prompt"));
        Assert.Equal(Vector3.zero, Play.Scale("TALK"));
        Play.NoErrors();
    }

    [Fact]
    public void TheMayorsMainQuestMovesOnAndPaysAtItsEnd()
    {
        MovementController ply = Play.NewGame();
        // The mayor stands at (0, 0, 18) and offers no job button.
        Play.Do("move Player1 0 0 18", "wait 0.1", "click TALK");
        Assert.Equal("Mayor Lahgen", Play.Text("NPC_NAME"));
        Assert.Equal(Vector3.zero, Play.Scale("NPC_JOB"));
        // Two NPC_QUEST clicks accept the main quest and set questmain to 11.
        Play.Do("click NPC_QUEST", "click NPC_QUEST");
        Assert.Equal(11, ply.questmain);
        Assert.StartsWith("Find and kill 5 rackons", Play.Text("MAIN_QUEST_DESC"));

        // Jumping to step 12 with 5 kills counted lets the next talk finish the step: questmain
        // becomes 13, the kill count goes back to 0 and a Bronze Necklace goes into slot 0.
        ply.questmain = 12;
        ply.questmob_main = 5;
        Play.Do("wait 0.05", "click TALK", "click NPC_QUEST");
        Assert.Equal(13, ply.questmain);
        Assert.Equal(0, ply.questmob_main);
        Assert.Equal("acc_BronzeNecklace", Play.Find<SlotData>("ITEM_SLOT_0").currency);
        // After this step the mayor shows no quest button.
        Play.Do("click NPC_LEAVE", "wait 0.05", "click TALK");
        Assert.Equal(Vector3.zero, Play.Scale("NPC_QUEST"));
        Play.NoErrors();
    }

    [Fact]
    public void AnNpcsLimitRefusesAPlayerTooGoodOrTooEvil()
    {
        MovementController ply = Play.NewGame();
        NPC smith = Play.Find<NPC>("man_blacksmith");
        Play.Do("move Player1 10 0 8", "wait 0.1");
        // With limit -300 a plain NPC refuses behaviour -400 as too evil but talks at -200. With
        // limit 300 it refuses 400 as too nice.
        smith.limit = -300;
        ply.behaviour = -400;
        Play.Do("click TALK");
        Assert.StartsWith("Sorry, you are too evil", Play.Text("NPC_DIALOGUE"));
        Assert.Equal(Vector3.zero, Play.Scale("NPC_QUEST"));
        ply.behaviour = -200;
        Play.Do("click NPC_LEAVE", "wait 0.05", "click TALK");
        Assert.Equal(Vector3.one, Play.Scale("NPC_QUEST"));

        smith.limit = 300;
        ply.behaviour = 400;
        Play.Do("click NPC_LEAVE", "wait 0.05", "click TALK");
        Assert.StartsWith("Sorry, you are too nice", Play.Text("NPC_DIALOGUE"));

        // extreme turns the check round: with limit -300, a behaviour of -100 is not evil enough
        // and the quest button stays hidden.
        smith.extreme = true;
        smith.limit = -300;
        ply.behaviour = -100;
        Play.Do("click NPC_LEAVE", "wait 0.05", "click TALK");
        Assert.StartsWith("I have nothing to do with you since you are not 'EVIL' enough", Play.Text("NPC_DIALOGUE"));
        Assert.Equal(Vector3.zero, Play.Scale("NPC_QUEST"));
        Play.NoErrors();
    }

    [Fact]
    public void OnlyOneSideQuestIsTakenAtATime()
    {
        MovementController ply = Play.NewGame();
        // questside with questactive 5 stands for a side quest already taken, so the blacksmith
        // refuses his and quest[2] stays 0.
        ply.questside = true;
        ply.questactive = 5;
        Play.Do("move Player1 10 0 8", "wait 0.1", "click TALK", "click NPC_QUEST");
        Assert.StartsWith("Looks like you are already on another mission", Play.Text("NPC_DIALOGUE"));
        Assert.Equal(Vector3.zero, Play.Scale("NPC_QUEST"));
        Assert.Equal(0, ply.quest[2]);
        Play.NoErrors();
    }

    [Fact]
    public void TheTravellingVillagerWalksBetweenItsPointsAndWaitsAtEach()
    {
        Play.NewGame();
        Transform villager = GameObject.Find("man_village_1").transform;
        Play.Do("wait 0.1");
        // npc_walk is playing as the villager sets off.
        Assert.Equal("npc_walk", Play.Find<Animation>("man_village_1").playing);
        // After 3 s the villager is within 1 unit of its first point and stays exactly there for 7
        // s; 10.5 s later it is within 1 unit of the second point.
        Play.Do("wait 3");
        Vector3 first = villager.position;
        Assert.True(Vector3.Distance(first, Play.Position("man_village_1_t1")) < 1f);
        Play.Do("wait 7");
        Assert.Equal(first, villager.position);
        Play.Do("wait 10.5");
        Assert.True(Vector3.Distance(villager.position, Play.Position("man_village_1_t2")) < 1f);
        Play.NoErrors();
    }

    // ---- quest tracker ----

    [Fact]
    public void QuestPanelShowsCountsAndAbortDropsTheSideQuest()
    {
        MovementController ply = Play.NewGame();
        // Side quest 17 at stage 2, with kill counts 20 and 3, is set directly; the panel shows
        // both counts and COMPLATED.
        ply.questactive = 17;
        ply.questside = true;
        ply.quest[17] = 2;
        ply.questmob_side = 20;
        ply.questmob_main = 3;
        Play.Do("click BAG", "click QUEST", "wait 0.05");
        Assert.Equal(Vector3.one, Play.Scale("QUEST_Panel"));
        Assert.Equal(Vector3.zero, Play.Scale("INVENTORY_Panel"));
        Assert.Equal("Target Killed : 20", Play.Text("SIDE_MOB_DESC"));
        Assert.Equal("Target Killed : 3", Play.Text("MAIN_MOB_DESC"));
        Assert.Equal("COMPLATED", Play.Text("SIDE_COM_DESC"));
        // QUEST_ABORT clears quest[17], questactive and questside and resets the side quest text.
        Play.Do("click QUEST_ABORT");
        Assert.Equal(0, ply.quest[17]);
        Assert.Equal(0, ply.questactive);
        Assert.False(ply.questside);
        Assert.Equal("-No Side Quest Yet-", Play.Text("SIDE_QUEST_DESC"));
        Play.Do("click QUEST_PNL_LEAVE");
        Assert.Equal(Vector3.zero, Play.Scale("QUEST_Panel"));
        Play.NoErrors();
    }

    [Fact]
    public void TheMainQuestItemIsPickedUpAtStep14InTheVillage()
    {
        MovementController ply = Play.NewGame();
        ply.questmain = 14;
        // With questmain at 14, after GAME_TELE and 0.6 s, walking to (20, 0, 19) picks up the
        // main quest item: questmain moves to 15 and HQI_SLOT fills.
        Play.Do("up SETTINGS", "click GAME_TELE", "wait 0.6", "move Player1 20 0 19", "wait 0.1");
        Assert.Equal(15, ply.questmain);
        Assert.Equal("questitem_main_14", Sprite("HQI_SLOT"));
        Assert.Equal("GOT QUEST ITEM", Play.Text("TEMPWARN_Text"));
        Play.NoErrors();
    }

    // ---- chests ----

    [Fact]
    public void ChestsOpenOneAfterAnotherWithTheButtonEachShows()
    {
        MovementController ply = Play.NewGame();
        // Walking RIGHTUP from spawn reaches a chest whose OPEN_CST button appears; it gives a
        // Knight Plate and no gold.
        Play.Walk("RIGHTUP", 4.16f);
        Assert.Equal(Vector3.one, Play.Scale("OPEN_CST"));
        Play.Do("click OPEN_CST");
        Assert.Equal("armor_KnightPlate", Play.Find<SlotData>("ITEM_SLOT_0").currency);
        Assert.Equal(0, ply.gold);

        // chest_1 pays 500 G and sets chest_list[1] to 1. Only its Chest_Unlock animation plays,
        // and its button hides a second later.
        Play.Walk("LEFT", 7.06f);
        Play.Do("wait 1");
        Assert.Equal(Vector3.one, Play.Scale("OPEN_CST"));
        Play.Do("click OPEN_CST", "wait 0.05");
        Assert.Equal(500, ply.gold);
        Assert.Equal(1, ply.chest_list[1]);
        Assert.Equal("+500 G", Play.Text("TEMPWARN_Text"));
        Assert.Equal("Chest_Unlock", Play.Find<Animation>("chest_1").playing);
        Assert.Null(Play.Find<Animation>("chest_2").playing);
        Play.Do("wait 1");
        Assert.Equal(Vector3.zero, Play.Scale("OPEN_CST"));

        // The third chest fills both potion counts to 9 and flashes FILLED POTS.
        Play.Walk("RIGHTDOWN", 9.98f);
        Play.Do("click OPEN_CST");
        Assert.Equal(9, ply.hp_pot);
        Assert.Equal(9, ply.pp_pot);
        Assert.Equal("FILLED POTS", Play.Text("TEMPWARN_Text"));
        Play.NoErrors();
    }

    /// <summary>From the spawn point to chest_1.</summary>
    static void WalkToChest1() { Play.Walk("UP", 2.94f); Play.Walk("LEFT", 4.12f); }

    [Fact]
    public void AChestOpenedAgainAfterALoadPaysOnceAndStaysOpenAfterTheNextLoad()
    {
        MovementController ply = Play.NewGame();
        // The save is taken before chest_1 opens, so the load restores gold 0 and chest_list[1] 0;
        // opening the chest again pays 500 once.
        Play.Do("up SETTINGS", "click GAME_SAVE");
        WalkToChest1();
        Play.Do("click OPEN_CST", "click GAME_LOAD", "wait 1.5");
        Assert.Equal(0, ply.gold);
        Assert.Equal(0, ply.chest_list[1]);
        WalkToChest1();
        Play.Do("click OPEN_CST");
        Assert.Equal(500, ply.gold);

        // Saving after the second opening and loading again keeps chest_list[1] at 1, so chest_1
        // plays its open animation and shows no button.
        Play.Do("up SETTINGS", "up SETTINGS", "click GAME_SAVE", "click GAME_LOAD", "wait 1.5");
        Assert.Equal(1, ply.chest_list[1]);
        Assert.Equal("Chest_Unlock", Play.Find<Animation>("chest_1").playing);
        Assert.Equal(Vector3.zero, Play.Scale("OPEN_CST"));
        Play.NoErrors();
    }

    // ---- gates and arrival ----

    [Fact]
    public void TheGateTakesThePlayerToTheMountainsNorthSpawn()
    {
        MovementController ply = Play.NewGame();
        FirstTouch();
        // grap is set on TUNE_Panel before the trip; after arriving, the test expects
        // masterTextureLimit 2.
        Play.Find<Tune>("TUNE_Panel").grap = 1;
        Play.Do("move Player1 -24 0 1", "wait 0.1");
        Assert.Equal(Vector3.one, Play.Scale("TELEPORT_Panel"));
        // DNO closes the teleport panel; with the player still in the gate, it opens again after
        // about 5 s.
        Play.Do("click DNO", "wait 1");
        Assert.Equal(Vector3.zero, Play.Scale("TELEPORT_Panel"));
        Play.Do("wait 4.1");
        Assert.Equal(Vector3.one, Play.Scale("TELEPORT_Panel"));

        // DYES shows the loading screen within 0.4 s and stops the music. The player arrives on
        // SpawnPoint_n in Mt0, with the loading screen gone, and music_mountain plays after 1.1 s.
        Play.Do("click DYES");
        Play.Until(() => Play.Scale("LOADING_SCREEN") == Vector3.one, 0.4f);
        Assert.False(Play.Find<AudioSource>("MusicPlayer").isPlaying);
        Play.Do("wait 0.05");
        Assert.Equal("Mt0", SceneManager.GetActiveScene().name);
        Assert.Equal(Play.Position("SpawnPoint_n"), ply.transform.position);
        Assert.Equal(Vector3.zero, Play.Scale("LOADING_SCREEN"));
        Play.Do("wait 1.1");
        Assert.Equal("music_mountain", Play.Find<AudioSource>("MusicPlayer").clip.name);
        Assert.True(Play.Find<AudioSource>("MusicPlayer").isPlaying);
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        Play.NoErrors();
    }

    [Fact]
    public void EachKnownAreaPlaysItsMusicAndQuestMarkersAreSetOnArrival()
    {
        MovementController ply = Play.NewGame();
        string[] areas = { "sc", "Mt0", "gb0", "gr0", "gr1", "zc2", "cv0", "ps0", "pb0", "in0", "hm2", "tp0", "cs0", "cs1", "cs2", "ht0", "zc0", "zc1", "tutorial" };
        string[] music = { "eisya", "mountain", "pass", "grave", "grave2new", "zelkotboss", "cave", "goblinhut", "pub", "inn", "inn", "temple", "castle", "castleinside1", "castleb", "tree", "zelkot0", "zelkot1", "tutorial" };
        AudioSource player = Play.Find<AudioSource>("MusicPlayer");
        ply.MaxHp = ply.Hp = 100000;
        // Each listed scene is loaded in turn, and after 1.1 s the music player holds "music_"
        // plus the matching entry; in0 and hm2 share the inn tune.
        for (int i = 0; i < areas.Length; i++)
        {
            SceneManager.LoadScene(areas[i]);
            Play.Do("wait 1.1");
            Assert.Equal("music_" + music[i], player.clip.name);
        }
        // xx9 is in neither list and leaves the music player with no clip.
        SceneManager.LoadScene("xx9");
        Play.Do("wait 1.1");
        Assert.Null(player.clip);

        // With side quest 2 and main step 14, arriving in sc points objec and mainobjec at those
        // quest items; in Mt0, bn and bh take the opposite values.
        QuestManager tracker = Play.Find<QuestManager>("QUEST");
        ply.questactive = 2;
        ply.questmain = 14;
        SceneManager.LoadScene("sc");
        Play.Do("wait 0.1");
        Assert.Equal(GameObject.Find("questitem_2").transform, tracker.objec);
        Assert.False(tracker.bn);
        Assert.Equal(GameObject.Find("questitem_main_14").transform, tracker.mainobjec);
        Assert.True(tracker.bh);
        SceneManager.LoadScene("Mt0");
        Play.Do("wait 0.1");
        Assert.True(tracker.bn);
        Assert.False(tracker.bh);
        Play.NoErrors();
    }

    // ---- map ----

    [Fact]
    public void TheMapShowsThePlayerAtHalfItsPositionInTheVillageOnly()
    {
        MovementController ply = Play.NewGame();
        // At (40, 0, 10) the map marker sits at (20, 5, 0): half of x, and half of z carried into
        // y.
        Play.Do("move Player1 40 0 10", "click MAP", "wait 0.05");
        Assert.Equal(Vector3.one, Play.Scale("MAP_LIST"));
        Assert.Equal(Vector3.one, Play.Scale("MAP_EISYA"));
        Assert.Equal(new Vector3(20f, 5f, 0f), Play.Position("MAP_PLAYER"));
        // Clicking MAP_EISYA closes both the list and the village map.
        Play.Do("click MAP_EISYA", "wait 0.05");
        Assert.Equal(Vector3.zero, Play.Scale("MAP_LIST"));
        Assert.Equal(Vector3.zero, Play.Scale("MAP_EISYA"));

        // After teleporting and going to the mountain, the map list opens but MAP_EISYA stays
        // hidden.
        Play.Do("up SETTINGS", "click GAME_TELE", "wait 1.2");
        Play.ToMountain();
        Play.Do("click MAP", "wait 0.05");
        Assert.Equal(Vector3.one, Play.Scale("MAP_LIST"));
        Assert.Equal(Vector3.zero, Play.Scale("MAP_EISYA"));
        Play.NoErrors();
    }

    // ---- tutorial ----

    [Fact]
    public void TheTutorialGateLeadsToTheTutorialWhichShowsTheBlockedSignBobsTheArrowAndSkipsToTheVillage()
    {
        MovementController ply = Play.NewGame();
        // Opening chest_1 first gives 500 G, which is back to 0 after SkipTutorial.
        WalkToChest1();
        Play.Do("click OPEN_CST");
        Assert.Equal(500, ply.gold);
        // This walk from chest_1 ends at the tutorial gate, and DYES leads to the tutorial scene.
        Play.Walk("RIGHTDOWN", 4.99f);
        Play.Walk("DOWN", 2.71f);
        Assert.Equal(Vector3.one, Play.Scale("TELEPORT_Panel"));
        Play.Do("click DYES", "wait 1.5");
        Assert.Equal("tutorial", SceneManager.GetActiveScene().name);
        Assert.Equal(Vector3.zero, Play.Scale("blocked"));
        // The blocked sign is hidden on arrival and shows at scale 20 after this short walk.
        Play.Walk("LEFT", 0.59f);
        Play.Walk("UP", 1.41f);
        Play.Do("wait 0.05");
        Assert.Equal(new Vector3(20f, 20f, 20f), Play.Scale("blocked"));
        Transform arrow = GameObject.Find("Target_Arrow").transform;
        // The arrow faces the camera in the ground plane. The xz cross product of arrow.forward
        // and the direction to DynamicCAM is 0, so they are parallel, and their dot product is
        // positive, so they do not point opposite ways.
        Vector3 toCamera = Play.Position("DynamicCAM") - arrow.position;
        Vector3 facing = arrow.forward;
        Assert.Equal(0f, toCamera.x * facing.z - toCamera.z * facing.x, 3);
        Assert.True(toCamera.x * facing.x + toCamera.z * facing.z > 0f);
        // The arrow's height changes by 2 over one 0.02 s step.
        float y = arrow.position.y;
        Play.Do("wait 0.02");
        Assert.Equal(2f, System.Math.Abs(arrow.position.y - y), 3);

        // SkipTutorial shows the loading screen and lands in sc with gold back to 0; Rackon_body
        // is then not playing MOBATTACK.
        Play.Do("click SkipTutorial");
        Assert.Equal(0, ply.gold);
        Assert.Equal(Vector3.one, Play.Scale("LOADING_SCREEN"));
        Play.Do("wait 0.01", "wait 0.05");
        Assert.Equal("sc", SceneManager.GetActiveScene().name);
        Assert.NotEqual("MOBATTACK", Play.Find<Animation>("Rackon_body").playing);
        Play.NoErrors();
    }

    // ---- title and bird ----

    [Fact]
    public void TheTitleTurnsAndReturnLoadsTheVillageBesideIt()
    {
        // This test runs on a bare engine holding only statue0 with GameStart; the sceneLoaded
        // handler records the name and mode of the next load.
        Engine.Reset();
        Transform statue = new GameObject("statue0").transform;
        statue.gameObject.AddComponent<GameStart>();
        string loaded = null;
        LoadSceneMode mode = LoadSceneMode.Single;
        SceneManager.sceneLoaded += (scene, how) => { loaded = scene.name; mode = how; };
        // After 4 s the statue's y angle reads 1 degree to two decimals.
        Engine.Run(4f);
        Assert.Equal(1f, statue.eulerAngles.y, 2);
        // Return loads sc additively, so statue0 is still there.
        Input.SetKeyDown(KeyCode.Return);
        Engine.Step(0.02f);
        Assert.Equal("sc", loaded);
        Assert.Equal(LoadSceneMode.Additive, mode);
        Assert.NotNull(GameObject.Find("statue0"));
        Play.NoErrors();
    }

    [Fact]
    public void TheBirdFliesToItsFourTargetsInTurn()
    {
        Play.NewGame();
        Transform bird = GameObject.Find("bird").transform;
        // target1 is listed again after target4, so the bird must return to its first target,
        // reaching each one within 16 s.
        foreach (string target in new[] { "target1", "target2", "target3", "target4", "target1" })
        {
            Transform t = GameObject.Find(target).transform;
            Play.Until(() => Vector3.Distance(bird.position, t.position) < 1f, 16f);
            Play.Do("wait 0.1");
        }
        // pigeonf is still playing after the full round.
        Assert.Equal("pigeonf", Play.Find<Animation>("bird").playing);
        Play.NoErrors();
    }
}
