/*
 * Plays whole games through the Play helper and checks combat by its results: melee swings and the
 * combo, the skill menu, casting and its cooldowns, mob chasing, rewards, drops and respawn,
 * quest-bound mob groups, and an area attack. Every test starts from Play.NewGame, either directly
 * or through the helpers at the top. It then drives the game with string commands (down, up,
 * click, move, wait), walks and Play.Until, and reads fields of MovementController, MOB, Animator
 * and UI objects found by name. Many asserts sit at fixed waits after an input, so they depend on
 * the game's timings. Each test ends with Play.NoErrors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Combat: the melee combo, the skill menu and casting, mobs, mob groups, area effects.</summary>
public class CombatTests
{
    /// <summary>A new game with the player open to attack, beside the Rackon and facing it.</summary>
    static MovementController BesideRackon(out MOB rackon)
    {
        MovementController ply = Play.NewGame();
        ply.Immun = false;
        rackon = Play.Find<MOB>("Rackon");
        // missrate 100 is the opposite of the setting used by the tests that expect the Rackon to
        // hit the player, which set it to 0.
        rackon.missrate = 100;
        Play.Do("move Player1 70 0 27", "wait 0.1");
        return ply;
    }

    static void PutInSlot(string skill, int slot)
    {
        // Writes the skill's sprite to both the menu slot and the cast button, the pair the skill
        // menu test expects after a pick, so casting tests can skip the menu.
        Play.Find<Image>("SKILL_" + slot).sprite = Play.Find<Image>("CAST_" + slot).sprite = Resources.Load<Sprite>("skill_" + skill);
    }

    // ---- melee ----

    [Fact]
    public void SwingTapPlaysTheComboAndHitsTheRackonOncePerSwing()
    {
        MovementController ply = BesideRackon(out MOB rackon);
        Animator body = Play.Find<Animator>("CHARACTER");
        PadHit swing = Play.Find<PadHit>("SWING_TAP");
        // The first tap is expected to start Attack0 and set combo; the checks then follow the
        // swing: the voice plays sound_swing by 0.15 s, one hit lands by 0.4 s, and by 0.85 s the
        // body is Idle with all three InBattle flags off and no second hit.
        Play.Do("down SWING_TAP", "wait 0.05", "up SWING_TAP");
        Assert.Equal("Attack0", body.state);
        Assert.True(swing.combo);
        Play.Do("wait 0.1");
        AudioSource voice = Play.Find<AudioSource>("PlayerVoice");
        Assert.True(voice.isPlaying);
        Assert.Equal("sound_swing", voice.clip.name);
        Play.Do("wait 0.25");
        Assert.Equal(50 - ply.PlayerDamage, rackon.Health);
        Assert.True(ply.InBattle2);
        Play.Do("wait 0.45");
        Assert.Equal("Idle", body.state);
        Assert.False(ply.InBattle || ply.InBattle2 || ply.InBattle3);
        Assert.Equal(50 - ply.PlayerDamage, rackon.Health);

        // A second tap after the first swing ended is expected to play Attack1, the next step of
        // the combo, hit once more (50 - 2 × PlayerDamage) and leave combo false.
        Play.Do("down SWING_TAP", "wait 0.05", "up SWING_TAP");
        Assert.Equal("Attack1", body.state);
        Play.Do("wait 0.8");
        Assert.Equal(50 - 2 * ply.PlayerDamage, rackon.Health);
        Assert.False(swing.combo);
        Play.NoErrors();
    }

    [Fact]
    public void ATapWhileAnAttackPlaysIsIgnored()
    {
        MovementController ply = BesideRackon(out MOB rackon);
        Animator body = Play.Find<Animator>("CHARACTER");
        // The second tap comes 0.2 s after the first, while Attack0 still plays; the single hit
        // and the Idle state expected afterwards show it was dropped rather than queued.
        Play.Do("down SWING_TAP", "wait 0.05", "up SWING_TAP", "wait 0.15", "down SWING_TAP", "wait 0.05", "up SWING_TAP", "wait 0.7");
        Assert.Equal("Idle", body.state);
        Play.Do("wait 0.5");
        Assert.Equal("Idle", body.state);
        Assert.Equal(50 - ply.PlayerDamage, rackon.Health);
        Play.NoErrors();
    }

    // ---- skill menu ----

    /// <summary>
    /// Okami's quest, played: taken in the village, his golden cup fetched from Mt0 through the
    /// north gate, then brought back. He teaches Wild Slash.
    /// </summary>
    static MovementController WildSlashFromOkami()
    {
        MovementController ply = Play.NewGame();
        ToOkami();
        // Talk and two quest clicks take the quest, which the test sees as quest[8] set to 1.
        Play.Do("click TALK", "click NPC_QUEST", "click NPC_QUEST");
        Assert.Equal(1, ply.quest[8]);
        Play.Do("up SETTINGS", "click GAME_TELE", "wait 1.2");
        Play.ToMountain();
        Play.Walk("RIGHTDOWN", 3.2f);
        // Reaching the cup is checked only through the TEMPWARN text.
        Assert.Equal("GOT QUEST ITEM", Play.Text("TEMPWARN_Text"));
        Play.Do("up SETTINGS", "click GAME_TELE", "wait 1.2");
        ToOkami();
        // On the return, the second quest click and NPC_LEAVE finish the talk; the unlock is read
        // from the warning text.
        Play.Do("click TALK", "click NPC_QUEST", "click NPC_LEAVE");
        Assert.Equal("SKILL UNLOCKED", Play.Text("TEMPWARN_Text"));
        return ply;
    }

    /// <summary>From the village's spawn point to Okami.</summary>
    static void ToOkami()
    {
        Play.Walk("LEFT", 1.18f);
        Play.Walk("LEFTUP", 2.33f);
    }

    [Fact]
    public void SkillMenuPutsAnUnlockedActiveSkillInTheChosenSlot()
    {
        MovementController ply = WildSlashFromOkami();
        // Panels are checked by scale throughout: Vector3.one for shown, Vector3.zero for hidden;
        // here SKILL_TAP swaps the inventory for the skill panel.
        Play.Do("click BAG", "click SKILL_TAP");
        Assert.Equal(Vector3.one, Play.Scale("SKILL_Panel"));
        Assert.Equal(Vector3.zero, Play.Scale("INVENTORY_Panel"));
        Assert.Equal("skill_wildslash", Play.Find<Image>("SKILL_WILDSLASH").sprite.name);

        Play.Do("click SKILL_WILDSLASH", "wait 0.05");
        Assert.StartsWith("Wild Slash", Play.Text("SKILL_DESC"));
        Assert.Equal("Active", Play.Text("SKILL_STATE"));
        // Slot first, then skill: the pick is expected to fill both SKILL_2 and CAST_2.
        Play.Do("click SKILL_2", "click SKILL_WILDSLASH");
        Assert.Equal("skill_wildslash", Play.Find<Image>("SKILL_2").sprite.name);
        Assert.Equal("skill_wildslash", Play.Find<Image>("CAST_2").sprite.name);
        // Putting the same skill in slot 4 is expected to clear slot 2 back to classicpanel, so a
        // skill sits in one slot at a time.
        Play.Do("click SKILL_4", "click SKILL_WILDSLASH");
        Assert.Equal("skill_wildslash", Play.Find<Image>("CAST_4").sprite.name);
        Assert.Equal("classicpanel", Play.Find<Image>("SKILL_2").sprite.name);
        Assert.Equal("classicpanel", Play.Find<Image>("CAST_2").sprite.name);

        Play.Do("click SKILL_EXIT", "wait 0.05");
        Assert.Equal(Vector3.zero, Play.Scale("SKILL_Panel"));
        // Closing the panel is expected to drop the selected skill.
        Assert.Null(ply.skl.selectedskill);
        Play.NoErrors();
    }

    [Fact]
    public void LockedAndPassiveSkillsNeverGoInASlot()
    {
        MovementController ply = Play.NewGame();
        // PIERCE is still locked in a new game, so the pick leaves slot 1 empty and activated
        // false.
        Play.Do("click BAG", "click SKILL_TAP", "click SKILL_1", "click SKILL_PIERCE", "wait 0.05");
        Assert.Equal("Locked", Play.Text("SKILL_STATE"));
        Assert.Equal("classicpanel", Play.Find<Image>("SKILL_1").sprite.name);
        Assert.False(ply.skl.activated);

        // SELFCARE is unlocked directly, skipping its quest; being Passive it still may not go in
        // a slot.
        ply.skl.unlockskill("SELFCARE");
        Play.Do("click SKILL_1", "click SKILL_SELFCARE", "wait 0.05");
        Assert.Equal("Passive", Play.Text("SKILL_STATE"));
        Assert.Equal("classicpanel", Play.Find<Image>("SKILL_1").sprite.name);
        Assert.Equal("classicpanel", Play.Find<Image>("CAST_1").sprite.name);
        Play.NoErrors();
    }

    // ---- casting ----

    [Fact]
    public void CastingWildSlashChargesThrowsTheSlashAndHitsTheRackon()
    {
        MovementController ply = WildSlashFromOkami();
        Animator body = Play.Find<Animator>("CHARACTER");
        // Puts Wild Slash in slot 1 through the menu and turns action mode on, which casting needs
        // (see the test with too little PP).
        Play.Do("click BAG", "click SKILL_TAP", "click SKILL_1", "click SKILL_WILDSLASH", "click SKILL_EXIT", "click TOGGLE_ACTION");
        // Levels come from many kills: level 10, with 50 PP.
        ply.Level = 9;
        ply.Experience = 180;
        Play.Do("up SETTINGS", "click GAME_TELE", "wait 1.2");
        MOB rackon = Play.Find<MOB>("Rackon");
        Play.Walk("RIGHTUP", 4.16f);
        Play.Walk("RIGHT", 3.53f);
        Play.Do("wait 1.5");
        Assert.Equal(50, ply.Pp);
        Assert.Equal(20, ply.PlayerDamage);
        // A cast from slot 1 is expected to start Charge, set NowCasting and show UIBLOCK.
        Play.Do("click CAST_1", "wait 0.05");
        Assert.Equal("Charge", body.state);
        Assert.True(ply.NowCasting);
        Assert.Equal(Vector3.one, Play.Scale("UIBLOCK"));
        // CAST_2 is an empty slot here; clicking it during the charge is expected to start no
        // cooldown there, as COOLDOWN_2 stays hidden below.
        Play.Do("wait 0.55", "click CAST_2");
        Assert.Equal("WildSlash", body.state);
        Play.Until(() => ply.throwit);
        // Numbers at the throw: PP 50 - 20 = 30, and damage 20 × 1.5 = 30 while the slash is out;
        // the Rackon takes 30 of its 50 health once, and damage is back to 20 when throwit ends.
        Assert.Equal(30, ply.Pp);
        Assert.Equal(30, ply.PlayerDamage);
        Play.Do("wait 0.05");
        Assert.Equal(Vector3.one, Play.Scale("Skill0"));
        Assert.Equal(50 - 30, rackon.Health);
        float x = Play.Position("SlashEffect").x;
        Play.Do("wait 0.1");
        Assert.True(Play.Position("SlashEffect").x > x);
        Play.Do("wait 0.4");
        Assert.False(ply.throwit);
        Assert.Equal(20, ply.PlayerDamage);
        Assert.Equal(50 - 30, rackon.Health);

        Play.Do("wait 0.1");
        // The slot 1 cooldown is expected to show 5 and count down: after 1 s the text reads 4 and
        // the fill is 4 / 5 = 0.8, and after 4 more seconds it is hidden.
        Assert.Equal(Vector3.one, Play.Scale("COOLDOWN_1"));
        Assert.Equal("5", Play.Text("COOLDOWN_TEXT_1"));
        Assert.Equal(Vector3.zero, Play.Scale("COOLDOWN_2"));
        Play.Do("wait 1");
        Assert.Equal("4", Play.Text("COOLDOWN_TEXT_1"));
        Assert.Equal(0.8f, Play.Find<Image>("COOLDOWN_1").fillAmount, 3);
        Play.Do("wait 4");
        Assert.Equal(Vector3.zero, Play.Scale("COOLDOWN_1"));
        Play.NoErrors();
    }

    [Fact]
    public void EachOtherSkillTakesItsCostAndMultipliesTheDamage()
    {
        MovementController ply = Play.NewGame();
        // The expected damage values match the base of 11 times 2, 2.5 and 4 with the fraction
        // dropped (27.5 becomes 27).
        string[] skills = { "uppercut", "windwhirl", "dragoncut" };
        int[] costs = { 40, 60, 100 };
        int[] damage = { 22, 27, 44 };
        string[] shown = { "Skill1", "Skill2", "Skill3" };
        Play.Do("click TOGGLE_ACTION");
        for (int i = 0; i < 3; i++)
        {
            PutInSlot(skills[i], i + 1);
            // PP is reset to 200 each round so every cost is checked from the same start and even
            // the 100 cost fits.
            ply.MaxPp = ply.Pp = 200;
            Play.Do("click CAST_" + (i + 1));
            Play.Until(() => ply.throwit);
            Assert.Equal(damage[i], ply.PlayerDamage);
            Assert.Equal(200 - costs[i], ply.Pp);
            // A single 60 Hz frame lets the effects show before the longer wait hides them.
            Engine.Step(1f / 60f);
            Assert.Equal(Vector3.one, Play.Scale(shown[i]));
            Assert.Equal(Vector3.one, Play.Scale("SlashEffect"));
            // After 2.5 s the effect is expected hidden, damage back to 11 and the body Idle, so
            // the next round starts clean.
            Play.Do("wait 2.5");
            Assert.Equal(Vector3.zero, Play.Scale(shown[i]));
            Assert.Equal(11, ply.PlayerDamage);
            Assert.Equal("Idle", Play.Find<Animator>("CHARACTER").state);
        }
        Play.NoErrors();
    }

    [Fact]
    public void NothingIsCastOutOfActionModeOrWithTooLittlePp()
    {
        MovementController ply = Play.NewGame();
        Animator body = Play.Find<Animator>("CHARACTER");
        PutInSlot("uppercut", 2);
        ply.MaxPp = ply.Pp = 100;
        // This cast comes before action mode is on, so nothing is expected to play.
        Play.Do("click CAST_2", "wait 0.1");
        Assert.Equal("Idle", body.state);
        Play.Do("click TOGGLE_ACTION");
        // 39 is one short of uppercut's cost of 40 from the test above.
        ply.Pp = 39;
        Play.Do("click CAST_2", "wait 0.1");
        Assert.Equal("Idle", body.state);
        Play.Do("wait 1");
        // A refused cast is expected to start no cooldown.
        Assert.Equal(Vector3.zero, Play.Scale("COOLDOWN_2"));
        Play.NoErrors();
    }

    [Fact]
    public void WindwhirlKnocksTheRackonBack()
    {
        MovementController ply = BesideRackon(out MOB rackon);
        PutInSlot("windwhirl", 3);
        Play.Do("click TOGGLE_ACTION");
        ply.MaxPp = ply.Pp = 100;
        Play.Do("click CAST_3");
        // Waits for the hit rather than a fixed time; 50 - 27 matches windwhirl's damage in the
        // test above, and the Rackon is expected near z 36, pushed away from the player at z 27.
        Play.Until(() => rackon.Health < 50f);
        Assert.Equal(50 - 27, rackon.Health);
        Assert.Equal(36f, rackon.transform.position.z, 1);
        Play.NoErrors();
    }

    // ---- mobs ----

    [Fact]
    public void ARackonChasesAttacksAndDiesOnceGivingItsRewardsThenRespawns()
    {
        MovementController ply = Play.NewGame();
        // Immun off, Def 0, Hp 1000 and Level 7 fix the numbers of the hit below.
        ply.Immun = false;
        ply.Def = 0;
        ply.MaxHp = ply.Hp = 1000;
        ply.Level = 7;
        MOB rackon = Play.Find<MOB>("Rackon");
        rackon.missrate = 0;
        // With the player at z 15, the Rackon is expected at about z 25 after one second, walking,
        // with its name and 100 percent shown.
        Play.Do("move Player1 70 0 15", "wait 1");
        Assert.Equal(25f, rackon.transform.position.z, 0);
        Assert.Equal("MOBWALK", Play.Find<Animation>("Rackon_body").playing);
        Assert.Equal("Rackon %100", Play.Text("EnemyHp"));
        Assert.True(ply.TargetInRange);
        Play.Until(() => ply.Hp < 1000, 2f);
        // The expected hit is 4 + 7 / 2 in integer division: 4 + 3 = 7, so Hp 993; the Rackon has
        // closed to within 3.5 of the player.
        Assert.Equal(1000 - (4 + 7 / 2), ply.Hp);
        Assert.True(rackon.transform.position.z - 15f < 3.5f);

        // Damage 100 ends the 50-health Rackon in one swing.
        ply.PlayerDamage = 100;
        Play.Do("down SWING_TAP", "wait 0.05", "up SWING_TAP", "wait 0.45");
        Assert.False(rackon.Alive);
        Assert.Equal("MOBDEATH", Play.Find<Animation>("Rackon_body").playing);
        Assert.Equal(5, ply.Experience);
        Assert.Equal(5, ply.behaviour);
        Assert.Equal(20, ply.gold);
        Assert.Equal("+20 G", Play.Text("TEMPWARN_Text"));
        // Checking experience and gold again a second later shows the rewards are given once.
        Play.Do("wait 1");
        Assert.Equal(5, ply.Experience);
        Assert.Equal(20, ply.gold);

        // With the player back at the origin, the group is expected hidden and the Rackon at
        // Rackon_home; 30 s later it is alive at its full 50 health, and the group shows one
        // second after that.
        Play.Do("move Player1 0 0 0", "wait 1");
        Assert.Equal(Vector3.zero, Play.Scale("Rackon_group"));
        Assert.Equal(Play.Position("Rackon_home"), rackon.transform.position);
        Play.Do("wait 30");
        Assert.True(rackon.Alive);
        Assert.Equal(50f, rackon.Health);
        Play.Do("wait 1");
        Assert.Equal(Vector3.one, Play.Scale("Rackon_group"));
        Play.NoErrors();
    }

    [Fact]
    public void TheDodgeBonusAddsToTheMissRate()
    {
        MovementController ply = Play.NewGame();
        ply.Immun = false;
        ply.Def = 0;
        // acc_dodge 100 with missrate 0 is expected to make the Rackon's attacks miss over 2.1 s,
        // so Hp is expected at 10 and MIND shows MISS.
        ply.acc_dodge = 100;
        MOB rackon = Play.Find<MOB>("Rackon");
        rackon.missrate = 0;
        Play.Do("move Player1 70 0 28", "wait 2.1");
        Assert.Equal(10, ply.Hp);
        Assert.Contains("MISS", Play.Text("MIND"));
        Play.NoErrors();
    }

    [Fact]
    public void AMobWalksHomeOutOfRangeAndWhenThePlayerDies()
    {
        MovementController ply = Play.NewGame();
        ply.Immun = false;
        MOB rackon = Play.Find<MOB>("Rackon");
        rackon.missrate = 100;
        Play.Do("move Player1 70 0 15", "wait 1.5");
        float near = rackon.transform.position.z;
        Assert.True(near < 25f);
        // When the player steps back to z -5, the Rackon is expected to move away, and 5 s later
        // it stands idle.
        Play.Do("move Player1 70 0 -5", "wait 1");
        Assert.True(rackon.transform.position.z > near);
        Play.Do("wait 5");
        Assert.Equal("MOBIDLE", Play.Find<Animation>("Rackon_body").playing);

        // Once its health is set to 40, the test expects range 40 and the Rackon to come in below
        // z 25, though the player has not moved.
        rackon.Health = 40f;
        Play.Do("wait 0.1");
        Assert.Equal(40f, rackon.range);
        Play.Do("wait 2");
        Assert.True(rackon.transform.position.z < 25f);

        // After Died the Rackon is expected back past z 25.
        ply.Died();
        Play.Do("wait 3");
        Assert.True(rackon.transform.position.z > 25f);
        Play.NoErrors();
    }

    [Fact]
    public void ARegeneratingMobHealsAwayFromThePlayer()
    {
        MovementController ply = Play.NewGame();
        MOB rackon = Play.Find<MOB>("Rackon");
        rackon.regeneration = true;
        rackon.Health = 40f;
        ply.Immun = false;
        // The expected 40.4 and then 40.804 are two gains of 1 percent each: 40 × 1.01 and 40.4 ×
        // 1.01.
        Play.Do("move Player1 70 0 -10", "wait 0.1");
        Assert.Equal(40.4f, rackon.Health, 3);
        Play.Do("wait 3");
        Assert.Equal(40.804f, rackon.Health, 3);
        Play.NoErrors();
    }

    [Fact]
    public void KillsMoveQuestCountersAndDropsFollowTheDropType()
    {
        MovementController ply = BesideRackon(out MOB rackon);
        ply.PlayerDamage = 100;
        ply.questmain = 11;
        ply.questmob_main = 4;
        // Behaviour 998 plus the 5 a kill gives would be 1003; 1000 is expected, so the total is
        // held at 1000.
        ply.behaviour = 998;
        rackon.DropType = 1;
        rackon.item = "weapon_KnightKlinge";
        Play.Do("down SWING_TAP", "wait 0.05", "up SWING_TAP", "wait 0.45");
        // The kill is expected to take questmob_main from 4 to 5 and questmain from 11 to 12;
        // DropType 1 puts the set item in ITEM_SLOT_0.
        Assert.Equal(12, ply.questmain);
        Assert.Equal(5, ply.questmob_main);
        Assert.Equal(1000, ply.behaviour);
        Assert.Equal("weapon_KnightKlinge", Play.Find<SlotData>("ITEM_SLOT_0").currency);

        // After 40 s the Rackon is back. Renamed Ratket, with side quest 17 active and DropType 2,
        // its kill is expected to count on questmob_side and give an HP pot.
        Play.Do("wait 40");
        rackon.namez = "Ratket";
        rackon.DropType = 2;
        ply.questactive = 17;
        Play.Do("move Player1 70 0 27", "wait 0.1", "down SWING_TAP", "wait 0.05", "up SWING_TAP", "wait 0.45");
        Assert.Equal(1, ply.questmob_side);
        Assert.Equal(4, ply.hp_pot);
        Assert.Equal("GOT HP POT", Play.Text("TEMPWARN_Text"));
        Play.NoErrors();
    }

    [Fact]
    public void ABossIsMarkedAndStaysDead()
    {
        MovementController ply = BesideRackon(out MOB rackon);
        rackon.boss = 3;
        ply.PlayerDamage = 100;
        Play.Do("down SWING_TAP", "wait 0.05", "up SWING_TAP", "wait 0.45");
        // Two seconds later GameObject.Find gives null, which in this engine means no living
        // object of that name.
        Assert.Equal(1, ply.boss_list[3]);
        Play.Do("wait 2");
        Assert.Null(GameObject.Find("Rackon"));
        Play.NoErrors();
    }

    // ---- mob groups ----

    [Fact]
    public void AMobGroupShowsOnlyWhileItsQuestIsInItsState()
    {
        MovementController ply = Play.NewGame();
        MOB gobrin = Play.Find<MOB>("Gobrin");
        // Before the quest the Gobrin group is expected hidden and its MOB disabled.
        Assert.Equal(Vector3.zero, Play.Scale("Gobrin_group"));
        Assert.False(gobrin.enabled);
        Play.Walk("RIGHTUP", 0.7f);
        Assert.False(ply.Immun);
        // Taking the quest is expected to show the group, enable the MOB and set Immun.
        Play.Do("click TALK", "click NPC_QUEST", "click NPC_QUEST", "wait 0.1");
        Assert.Equal(Vector3.one, Play.Scale("Gobrin_group"));
        Assert.True(gobrin.enabled);
        Assert.True(ply.Immun);
        // Once quest[2] reaches 2, the group is expected hidden and disabled again.
        Play.Walk("LEFTDOWN", 4.86f);
        Assert.Equal(2, ply.quest[2]);
        Assert.Equal(Vector3.zero, Play.Scale("Gobrin_group"));
        Assert.False(gobrin.enabled);
        Play.NoErrors();
    }

    // ---- area effects ----

    [Fact]
    public void TheGrimoireMastersTestLeadsToTheRootAttackThatFallsOnThePlayersSpotAndComesBackFaster()
    {
        MovementController ply = Play.NewGame();
        Play.ToMountain();
        Play.Walk("RIGHTDOWN", 1.55f);
        Play.Do("click TALK", "click NPC_QUEST", "click NPC_QUEST");
        Assert.Equal(1, ply.quest[1]);
        // Six Grayblades: the one nearby comes at the player each time it is back from its home.
        Play.Walk("LEFT", 2.5f);
        // Up to 400 swings of about 0.85 s each, stopping as soon as quest[1] turns 2.
        for (int i = 0; i < 400 && ply.quest[1] != 2; i++) Play.Do("down SWING_TAP", "wait 0.05", "up SWING_TAP", "wait 0.8");
        Assert.Equal(2, ply.quest[1]);
        Play.Walk("RIGHT", 2.5f);
        Play.Do("click TALK", "click NPC_QUEST", "wait 0.1");
        // Talking with quest[1] at 2 is expected to load scene zc2, where the root starts hidden.
        Assert.Equal("zc2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(Vector3.zero, Play.Scale("zelkot_root"));

        // The root is expected within 8.1 s; the player's spot is saved as it appears.
        Play.Until(() => Play.Scale("zelkot_root") == Vector3.one, 8.1f);
        Vector3 spot = ply.transform.position;
        int hp = ply.Hp;
        // Walking away for a second avoids the root: Hp is unchanged and the root stays on the
        // saved x and z.
        Play.Walk("DOWN", 1f);
        Assert.Equal(hp, ply.Hp);
        Assert.Equal(spot.x, Play.Position("zelkot_root").x, 3);
        Assert.Equal(spot.z, Play.Position("zelkot_root").z, 3);

        Play.Until(() => Play.Scale("zelkot_root") == Vector3.zero, 3f);
        // After the root hides, its next appearance is expected between 6.9 and 7.1 s, inside the
        // first 8.1 s limit. The player stands still this time and is expected to die within a
        // second and see DEATH_Panel.
        Play.Do("wait 6.9");
        Assert.Equal(Vector3.zero, Play.Scale("zelkot_root"));
        Play.Do("wait 0.2");
        Assert.Equal(Vector3.one, Play.Scale("zelkot_root"));
        Play.Until(() => !ply.Alive, 1f);
        Assert.Equal(Vector3.one, Play.Scale("DEATH_Panel"));
        Play.NoErrors();
    }

    [Fact]
    public void TheLevelSignHidesAtFiftyAndTheWallLetsThePlayerThroughOutsideTheVillage()
    {
        MovementController ply = Play.NewGame();
        // The sign is expected to show at the starting level and to be hidden about 2 s after
        // Level is set to 50.
        Play.Do("wait 2");
        Assert.Equal(Vector3.one, Play.Scale("sign_level"));
        // Levels come from many kills.
        ply.Level = 50;
        Play.Do("wait 2.1");
        Assert.Equal(Vector3.zero, Play.Scale("sign_level"));

        // fullfree is expected false in the village. wallbreaker turns on only at the spot reached
        // by walking down then right, and off again on the way back. fullfree is expected true on
        // Mt0.
        Assert.False(ply.upp.fullfree);
        Play.Walk("DOWN", 1.06f);
        Play.Walk("RIGHT", 1.18f);
        Assert.True(ply.upp.wallbreaker);
        Play.Walk("LEFT", 1.18f);
        Assert.False(ply.upp.wallbreaker);
        Play.Walk("UP", 1.06f);
        Play.ToMountain();
        Assert.Equal("Mt0", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(ply.upp.fullfree);
        Play.NoErrors();
    }
}
