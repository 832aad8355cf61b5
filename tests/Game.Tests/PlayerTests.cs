/*
 * Drives the player through the test host as a user would and checks the scene's objects by name.
 * Most tests start with Play.NewGame, which opens the menu in a fresh temporary save folder and
 * goes through character selection into the village. They then mix touches, clicks and waits with
 * direct writes to MovementController fields, and read results back from panels, texts, renderers
 * and animators. A panel counts as shown at scale Vector3.one and hidden at Vector3.zero. Most
 * tests end with Play.NoErrors, so any script exception during the run fails them. The save test
 * reuses one save folder across a restart by passing Application.persistentDataPath back to
 * Play.Menu.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The player: moving, camera, HUD and growth, damage and death, debuffs, potions,
/// messages, save and load, settings.</summary>
public class PlayerTests
{
    /// <summary>
    /// Joints and Markers run in parallel, clockwise from UP: entry i of each names the joystick
    /// joint and the marker object for the same direction. Index i should therefore give a heading
    /// of 45*i degrees; RIGHT at i = 2 gives 90.
    /// </summary>
    static readonly string[] Joints = { "UP", "RIGHTUP", "RIGHT", "RIGHTDOWN", "DOWN", "LEFTDOWN", "LEFT", "LEFTUP" };
    static readonly string[] Markers = { "u_dir", "ru_dir", "r_dir", "rd_dir", "d_dir", "ld_dir", "l_dir", "lu_dir" };

    // ---- joystick ----

    [Fact]
    public void JoystickTurnsToEachMarkerWalksAndDashesInActionMode()
    {
        MovementController ply = Play.NewGame();
        PadUp up = Play.Find<PadUp>("UP_TAP");
        PadSensetive pad = Play.Find<PadSensetive>("SENSETIVE_PAD");
        for (int i = 0; i < 8; i++)
        {
            // TouchAt puts the finger on the joint object's screen point, and the pad press that
            // follows steers towards it.
            Play.TouchAt("JOINT_" + Joints[i]);
            // The short wait lets frames run, so that walk and the heading have been set before
            // they are read.
            Play.Do("down SENSETIVE_PAD", "wait 0.05");
            Assert.True(up.walk);
            // The heading is checked against both the marker's yaw and the fixed 45*i. SameAngle
            // folds the difference into -180..180 before allowing 0.01 degrees, so 315 and -45
            // count as equal.
            Play.SameAngle(GameObject.Find(Markers[i]).transform.eulerAngles.y, ply.transform.eulerAngles.y);
            Play.SameAngle(45f * i, ply.transform.eulerAngles.y);
            // Releasing the pad and sending a bare touch lifts the finger, so walking stops before
            // the next direction is tried.
            Play.Do("up SENSETIVE_PAD", "touch");
            Assert.False(up.walk);
        }
        // After the last release, the finger indicator is back on the pad's centre and hidden by
        // scale zero.
        Assert.Equal(Play.Position("WALKPAD"), Play.Position("FINGER_POINT"));
        Assert.Equal(Vector3.zero, Play.Scale("FINGER_POINT"));

        // Dashing is tested with action mode switched on.
        Play.Do("click TOGGLE_ACTION");
        Assert.True(ply.Action);
        Vector3 start = ply.transform.position;
        Play.TouchAt("DASH_POINT");
        Play.Do("down SENSETIVE_PAD", "wait 1");
        Assert.True(pad.das);
        Assert.Equal(Vector3.one, Play.Scale("DASH_POINT"));
        // One second of dash moves about 13.5 units along z, against 8.5 for a plain walk.
        // Precision 1 means both values must round to the same one decimal place.
        Assert.Equal(13.5f, ply.transform.position.z - start.z, 1);
        Play.Do("up SENSETIVE_PAD", "touch");
        Assert.False(pad.das);
        Assert.False(up.walk);
        Assert.Equal(Vector3.zero, Play.Scale("DASH_POINT"));
        Play.NoErrors();
    }

    [Fact]
    public void JoystickIgnoresTheDeadZoneAndADeadPlayersPress()
    {
        MovementController ply = Play.NewGame();
        PadUp up = Play.Find<PadUp>("UP_TAP");
        PadSensetive pad = Play.Find<PadSensetive>("SENSETIVE_PAD");
        // The touch at 230,200 is expected to fall inside the dead zone, so 0.2 s of holding it
        // leaves walk off and the heading at 0.
        Play.Do("touch 230 200", "down SENSETIVE_PAD", "wait 0.2");
        Assert.False(up.walk);
        Play.SameAngle(0f, ply.transform.eulerAngles.y);
        Assert.False(ply.Immun);
        Play.Do("up SENSETIVE_PAD", "touch");

        // A press with no finger down, as a mouse's, steers nothing until a finger comes.
        Play.Do("down SENSETIVE_PAD", "wait 0.1");
        Assert.False(up.walk);
        Play.TouchAt("JOINT_RIGHT");
        Play.Do("wait 0.05");
        Assert.True(up.walk);
        Play.Do("up SENSETIVE_PAD", "touch");

        // Immun is already false here, so Died leaves the player dead instead of reviving him as
        // in the immunity test.
        ply.Died();
        Assert.False(ply.Alive);
        Play.TouchAt("JOINT_RIGHT");
        Play.Do("down SENSETIVE_PAD", "wait 0.2");
        // doit staying false shows the pad never took the press.
        Assert.False(pad.doit);
        Assert.False(up.walk);
        Play.NoErrors();
    }

    // ---- walking ----

    [Fact]
    public void WalkingMovesForwardAtItsSpeedWithFootsteps()
    {
        MovementController ply = Play.NewGame();
        Vector3 start = ply.transform.position;
        Play.Do("down UP_TAP", "wait 1", "up UP_TAP");
        // Holding UP_TAP for one second moves about 8.5 units along z, and footsteps play while
        // walking.
        Assert.Equal(8.5f, ply.transform.position.z - start.z, 1);
        AudioSource steps = Play.Find<AudioSource>("WalkSound");
        Assert.True(steps.isPlaying);
        Assert.Equal("sound_step", steps.clip.name);
        Vector3 stopped = ply.transform.position;
        Play.Do("wait 0.5");
        // Once UP_TAP is released, half a second passes with no movement at all.
        Assert.Equal(stopped, ply.transform.position);

        // A single "mouse UP_PAD" step must move exactly 5 * Time.deltaTime along z, to four
        // decimals; for a 1/60 s frame that is about 0.0833.
        Play.Do("mouse UP_PAD");
        Assert.Equal(5f * Time.deltaTime, ply.transform.position.z - stopped.z, 4);
        Play.NoErrors();
    }

    // ---- camera ----

    [Fact]
    public void CameraPadTurnsTheFocusWhileHeldTheCameraFollowsTheWalkAndAHeavyHitShakesIt()
    {
        MovementController ply = Play.NewGame();
        Transform focus = GameObject.Find("FocusPoint").transform;
        // With the Mouse X axis at 2, holding CAMPAD for 0.5 s turns the focus to 90 degrees.
        // After release the angle holds, so turning happens only while the pad is held.
        Play.Do("axis Mouse X 2", "down CAMPAD", "wait 0.5");
        Play.SameAngle(90f, focus.localEulerAngles.y);
        Play.Do("up CAMPAD", "wait 0.5");
        Play.SameAngle(90f, focus.localEulerAngles.y);
        Assert.Equal(Vector3.zero, Play.Scale("CAMROTPAD"));

        // The camera's position is taken before walking, so its move can be compared with the
        // player's.
        Vector3 start = ply.transform.position, view = Play.Position("DynamicCAM");
        Play.Do("down UP_TAP", "wait 1", "up UP_TAP");
        Vector3 walked = ply.transform.position - start;
        Assert.True(walked.z > 8f);
        // The focus sits 1.5 above the player, and the camera has moved by exactly the walked
        // vector.
        Assert.Equal(ply.transform.position + new Vector3(0f, 1.5f, 0f), focus.position);
        Assert.Equal(view + walked, Play.Position("DynamicCAM"));

        Transform cam = GameObject.Find("DynamicCAM").transform;
        Vector3 rest = cam.localPosition;
        // At the starting MaxHp of 10, a hit of 5 is over a tenth, so it shakes the camera; the
        // shake has settled within 0.1 s.
        ply.Damaged(5);
        Assert.NotEqual(rest, cam.localPosition);
        Play.Do("wait 0.1");
        Assert.Equal(rest, cam.localPosition);
        Play.NoErrors();
    }

    [Fact]
    public void OnlyAHitOverATenthOfMaxHpShakesTheCameraAndNotWhileCastingOrWithBoulder()
    {
        MovementController ply = Play.NewGame();
        Transform cam = GameObject.Find("DynamicCAM").transform;
        Transform model = GameObject.Find("CHARACTER").transform;
        Vector3 rest = cam.localPosition;

        // A hit of 1 is exactly a tenth of 10, not over it, so the camera stays still. The model
        // still jolts off zero and settles within 0.1 s.
        ply.Damaged(1);
        Assert.Equal(rest, cam.localPosition);
        Assert.NotEqual(Vector3.zero, model.localPosition);
        Play.Do("wait 0.1");
        Assert.Equal(Vector3.zero, model.localPosition);

        // Both casting and passive_skills[5] suppress the shake, even for a 5-point hit.
        ply.NowCasting = true;
        ply.Damaged(5);
        Assert.Equal(rest, cam.localPosition);
        ply.NowCasting = false;
        ply.passive_skills[5] = 1;
        ply.Damaged(5);
        Assert.Equal(rest, cam.localPosition);
        Play.NoErrors();
    }

    // ---- HUD and growth ----

    [Fact]
    public void HudFollowsRegenerationAndExperienceLevelsUp()
    {
        MovementController ply = Play.NewGame();
        // The first regeneration comes within 0.1 s: Hp 5 becomes 6 and Pp 2 becomes 3. By 6.1 s
        // Hp has gained one more while Pp has not, and Pp's next point arrives by 8.1 s.
        ply.Hp = 5;
        ply.Pp = 2;
        Play.Do("wait 0.1");
        Assert.Equal(6, ply.Hp);
        Assert.Equal(3, ply.Pp);
        Assert.Equal("6/10", Play.Text("HP_TEXT"));
        // The red bar's fill is Hp over MaxHp, here 6 / 10 = 0.6.
        Assert.Equal(0.6f, Play.Find<Image>("HP_BAR_RED").fillAmount, 3);
        Assert.Equal("3/5", Play.Text("PP_TEXT"));
        Play.Do("wait 6");
        Assert.Equal(7, ply.Hp);
        Assert.Equal(3, ply.Pp);
        Play.Do("wait 2");
        Assert.Equal(4, ply.Pp);

        // At level 1, 10 experience is enough to level up. MaxHp goes from 10 to 20, Hp and Pp are
        // refilled, experience is reset to 0, and the level effect shows for under 5 s.
        ply.Experience = 10;
        Play.Do("wait 0.1");
        Assert.Equal(2, ply.Level);
        Assert.Equal(20, ply.MaxHp);
        Assert.Equal(20, ply.Hp);
        Assert.Equal(ply.MaxPp, ply.Pp);
        Assert.Equal(0, ply.Experience);
        Assert.Equal("LEVEL : 2", Play.Text("LEVEL_TEXT"));
        Assert.Equal(Vector3.one, Play.Scale("levelingeffect"));
        Play.Do("wait 5");
        Assert.Equal(Vector3.zero, Play.Scale("levelingeffect"));

        // Each click of TOGGLE_ACTION flips Action.
        Play.Do("click TOGGLE_ACTION");
        Assert.True(ply.Action);
        Play.Do("click TOGGLE_ACTION");
        Assert.False(ply.Action);
        Play.NoErrors();
    }

    [Fact]
    public void EachLevelBandHasItsThresholdAndEveryTenthLevelClearsTheBosses()
    {
        MovementController ply = Play.NewGame();
        // At level 12 the threshold is 360. 359 shows as %99 (99.7 percent cut down, not rounded),
        // and 360 levels up.
        ply.Level = 12;
        ply.Experience = 359;
        Play.Do("wait 0.1");
        Assert.Equal(12, ply.Level);
        Assert.Equal("%99", Play.Text("EXP_TEXT"));
        ply.Experience = 360;
        Play.Do("wait 0.1");
        Assert.Equal(13, ply.Level);

        // Going from 9 to 10 with 180 experience also resets boss_list[3] to 0.
        ply.Level = 9;
        ply.boss_list[3] = 1;
        ply.Experience = 180;
        Play.Do("wait 0.1");
        Assert.Equal(10, ply.Level);
        Assert.Equal(0, ply.boss_list[3]);

        // Level 70 is the cap: a large experience leaves the level unchanged, and the text reads "
        // MAX LEVEL " with its spaces.
        ply.Level = 70;
        ply.Experience = 100000;
        Play.Do("wait 0.1");
        Assert.Equal(70, ply.Level);
        Assert.Equal(" MAX LEVEL ", Play.Text("EXP_TEXT"));
        Play.NoErrors();
    }

    [Fact]
    public void ActionModeDoesNotToggleWhileWalking()
    {
        MovementController ply = Play.NewGame();
        // TOGGLE_ACTION is clicked while UP_TAP is still held, and Action must stay off.
        Play.Do("down UP_TAP", "click TOGGLE_ACTION", "up UP_TAP");
        Assert.False(ply.Action);
        Play.NoErrors();
    }

    // ---- damage, death and revival ----

    [Fact]
    public void AMobHitToZeroKillsThePlayerAndReviveWakesInTheInn()
    {
        MovementController ply = Play.NewGame();
        MOB rackon = Play.Find<MOB>("Rackon");
        // The damage of 100 is far over the 10 max HP. Immun is cleared because an immune player
        // is revived on the spot, as the immunity test shows.
        rackon.damage = 100;
        rackon.missrate = -100;
        ply.Immun = false;
        // At 70,0,28 the player is within Rackon's attack, so he dies within 0.5 s.
        Play.Do("move Player1 70 0 28", "wait 0.5");
        Assert.False(ply.Alive);
        Assert.Equal(Vector3.one, Play.Scale("DEATH_Panel"));
        Assert.Equal(Vector3.zero, Play.Scale("CONTROL_Panel"));
        Assert.Equal("DEAD", Play.Text("HP_TEXT"));
        // While dead, controller is off and only the death panel is shown.
        Assert.False(ply.controller);

        // REVIVE loads scene in0, refills Hp and Pp, and restores the control panel and input.
        Play.Do("click REVIVE", "wait 0.1");
        Assert.Equal("in0", SceneManager.GetActiveScene().name);
        Assert.True(ply.Alive);
        Assert.Equal(ply.MaxHp, ply.Hp);
        Assert.Equal(ply.MaxPp, ply.Pp);
        Assert.Equal(Vector3.zero, Play.Scale("DEATH_Panel"));
        Assert.Equal(Vector3.one, Play.Scale("CONTROL_Panel"));
        Assert.True(ply.controller);
        Play.NoErrors();
    }

    [Fact]
    public void DamageFollowsTheDefenceRule()
    {
        MovementController ply = Play.NewGame();
        // With Def 10, a hit of 10 still costs 1 point. A hit of 110 costs 90, written as 100
        // minus Def, not 110 - 10 = 100.
        ply.MaxHp = ply.Hp = 1000;
        ply.Def = 10;
        ply.Damaged(10);
        Assert.Equal(999, ply.Hp);
        ply.Damaged(110);
        Assert.Equal(999 - (100 - 10), ply.Hp);
        Play.NoErrors();
    }

    [Fact]
    public void ImmunityTurnsADeathIntoARevivalOnTheSpot()
    {
        MovementController ply = Play.NewGame();
        // A new game starts immune. Died then revives the player in place with full Hp, uses up
        // Immun, and never shows the death panel.
        Assert.True(ply.Immun);
        ply.Hp = 0;
        ply.Died();
        Assert.True(ply.Alive);
        Assert.Equal(ply.MaxHp, ply.Hp);
        Assert.False(ply.Immun);
        Assert.Equal(Vector3.zero, Play.Scale("DEATH_Panel"));
        Play.NoErrors();
    }

    [Fact]
    public void StaggerAndHitStatesTurnInputOffWhileTheyPlay()
    {
        MovementController ply = Play.NewGame();
        Animator body = Play.Find<Animator>("CHARACTER");
        // A hit puts the body into Stagger within 0.05 s, with input off until it returns to Idle
        // within a second.
        ply.Damaged(5);
        Play.Do("wait 0.05");
        Assert.Equal("Stagger", body.state);
        Assert.False(ply.controller);
        Play.Do("wait 1");
        Assert.Equal("Idle", body.state);
        Assert.True(ply.controller);

        // Action, 100 Pp and the wildslash sprite in CAST_1 let the click cast it. At 1.35 s the
        // body is in Hit with input off, and back to Idle by 2.05 s.
        ply.Action = true;
        ply.MaxPp = ply.Pp = 100;
        Play.Find<Image>("CAST_1").sprite = Resources.Load<Sprite>("skill_wildslash");
        Play.Do("click CAST_1", "wait 1.35");
        Assert.Equal("Hit", body.state);
        Assert.False(ply.controller);
        Play.Do("wait 0.7");
        Assert.Equal("Idle", body.state);
        Assert.True(ply.controller);
        Play.NoErrors();
    }

    // ---- debuffs ----

    [Fact]
    public void AGobrinsHitCanPoisonThePlayerAndArrivingInTheVillageCleansesIt()
    {
        MovementController ply = Play.NewGame();
        // The potion chest, then the blacksmith's quest, which brings the Gobrins out.
        Play.Walk("RIGHTDOWN", 4.16f);
        Play.Walk("DOWN", 1.18f);
        Play.Do("click OPEN_CST");
        Play.Walk("LEFTUP", 3.33f);
        Play.Walk("UP", 2.24f);
        Play.Do("click TALK", "click NPC_QUEST", "click NPC_QUEST");
        Play.Walk("LEFTUP", 3.49f);
        Play.Walk("LEFT", 6.95f);
        // Waits up to 4000 steps of 0.1 s for a debuff. An HP potion is drunk whenever Hp falls
        // below 5, so the Gobrins' hits do not kill the player first.
        for (int i = 0; i < 4000 && !ply.under_effect; i++)
        {
            if (ply.Hp < 5) Play.Do("click CAST_POTIONHP");
            Play.Do("wait 0.1");
        }
        Assert.Equal("debuff_poison", Play.Find<Image>("PLAYER_PHOTO").sprite.name);
        Assert.Equal(Vector3.one, Play.Scale("Player_Poison"));

        // From beside the Gobrin's home: the reloaded Gobrin must not strike at the player's old spot before he is placed.
        Play.Do("up SETTINGS", "click GAME_TELE", "wait 0.016666668", "wait 0.016666668");
        // Checked after two 1/60 s frames, before the 0.6 s wait lets the arrival finish.
        Assert.NotEqual("MOBATTACK", Play.Find<Animation>("Gobrin_body").playing);
        Play.Do("wait 0.6");
        // Arriving cleanses the poison, and Hp does not drop over the next two seconds.
        Assert.False(ply.under_effect);
        Assert.Equal(Vector3.zero, Play.Scale("Player_Poison"));
        Assert.Equal("debuff_none", Play.Find<Image>("PLAYER_PHOTO").sprite.name);
        int hp = ply.Hp;
        Play.Do("wait 2");
        Assert.True(ply.Hp >= hp);
        Play.NoErrors();
    }

    [Fact]
    public void FearSlowsCurseDrainsPpAndDrainsNeverGoBelowOne()
    {
        MovementController ply = Play.NewGame();
        // Debuff is a coroutine started directly. Fear cuts speed to 0.3 at once and restores 1
        // after its 2 s.
        ply.StartCoroutine(ply.Debuff("fear", 2, 0));
        Assert.Equal(0.3f, ply.speed);
        Assert.Equal(Vector3.one, Play.Scale("Player_Fear"));
        Play.Do("wait 2.05");
        Assert.Equal(1f, ply.speed);
        Assert.Equal(Vector3.zero, Play.Scale("Player_Fear"));
        Assert.False(ply.under_effect);

        ply.MaxPp = ply.Pp = 100;
        // After about a second of curse Pp stands at 65, written as 60 + 5. When the 3 s are over
        // it is held at 1 instead of falling further.
        ply.StartCoroutine(ply.Debuff("curse", 3, 80));
        Assert.Equal(Vector3.one, Play.Scale("Player_Curse"));
        Play.Do("wait 1.05");
        Assert.Equal(60 + 5, ply.Pp);
        Play.Do("wait 2");
        Assert.Equal(1, ply.Pp);
        Assert.Equal(Vector3.zero, Play.Scale("Player_Curse"));

        ply.Hp = 3;
        // Poison with 40 on 3 Hp likewise stops at 1.
        ply.StartCoroutine(ply.Debuff("poison", 1, 40));
        Play.Do("wait 1.05");
        Assert.Equal(1, ply.Hp);
        Play.NoErrors();
    }

    // ---- potions ----

    [Fact]
    public void PotionsHealUpToTheMaximumAndCountDown()
    {
        MovementController ply = Play.NewGame();
        // From the starting 3, each HP potion lowers the count by one. It heals 40 (30 to 70), but
        // never past MaxHp (90 to 100).
        ply.MaxHp = 100;
        ply.Hp = 30;
        Play.Do("click CAST_POTIONHP");
        Assert.Equal(70, ply.Hp);
        Assert.Equal("2", Play.Text("POTIONHP_COUNT"));
        // The drink sound is played through the WalkSound source.
        Assert.Equal("sound_drink", Play.Find<AudioSource>("WalkSound").clip.name);
        ply.Hp = 90;
        Play.Do("click CAST_POTIONHP");
        Assert.Equal(100, ply.Hp);
        Assert.Equal("1", Play.Text("POTIONHP_COUNT"));

        ply.MaxPp = 100;
        ply.Pp = 10;
        // A PP potion restores 30, from 10 to 40.
        Play.Do("click CAST_POTIONPP");
        Assert.Equal(40, ply.Pp);
        Assert.Equal("2", Play.Text("POTIONPP_COUNT"));
        Play.NoErrors();
    }

    [Fact]
    public void NoPotionIsDrunkAtFullHealthOrWithNoneLeftAndCountsStopAtNine()
    {
        MovementController ply = Play.NewGame();
        // At full health the potion is refused: MIND reads "FULL  " and the count stays 3.
        Play.Do("click CAST_POTIONHP");
        Assert.Equal("FULL  ", Play.Text("MIND"));
        Assert.Equal("3", Play.Text("POTIONHP_COUNT"));

        ply.Hp = 1;
        // Only the count's text is set to 0, and that alone stops the drink.
        Play.Do("type POTIONHP_COUNT 0", "click CAST_POTIONHP");
        Assert.Equal(1, ply.Hp);
        Assert.Equal("0", Play.Text("POTIONHP_COUNT"));

        // Adding 12 and 8 potions stops both counts, and pp_pot, at 9.
        ply.upp.addhp_potion(12);
        ply.upp.addpp_potion(8);
        Assert.Equal("9", Play.Text("POTIONHP_COUNT"));
        Assert.Equal("9", Play.Text("POTIONPP_COUNT"));
        Assert.Equal(9, ply.pp_pot);
        Play.NoErrors();
    }

    // ---- messages ----

    [Fact]
    public void WarnShowsItsPanelAndMindAddsThoughtsForThreeSeconds()
    {
        MovementController ply = Play.NewGame();
        // warn shows its panel. mind appends each thought with a trailing space, and both are
        // cleared after three seconds.
        ply.warn("HELLO");
        ply.mind("ONE");
        ply.mind("TWO");
        Assert.Equal(Vector3.one, Play.Scale("TEMPWARN_Panel"));
        Assert.Equal("HELLO", Play.Text("TEMPWARN_Text"));
        Assert.Equal("ONE TWO ", Play.Text("MIND"));
        Play.Do("wait 3.05");
        Assert.Equal(Vector3.zero, Play.Scale("TEMPWARN_Panel"));
        Assert.Equal("", Play.Text("MIND"));
        Play.NoErrors();
    }

    // ---- save and load ----

    [Fact]
    public void SaveThenLoadBringsBackTheGameWhereItStood()
    {
        MovementController ply = Play.NewGame();
        // The camera is turned a little so its angle can be checked after loading. The axis is
        // then put back to 0.
        Play.Do("axis Mouse X 10", "down CAMPAD", "wait 0.05", "up CAMPAD", "axis Mouse X 0");
        float cam = GameObject.Find("FocusPoint").transform.localEulerAngles.y;
        ply.gold = 1234;
        ply.behaviour = -40;
        ply.quest[2] = 1;
        ply.questactive = 2;
        ply.boss_list[4] = 1;
        ply.chest_list[1] = 1;
        ply.passive_skills[2] = 1;
        ply.charhair = 6;
        ply.charface = 3;
        // Two more HP potions on the starting 3 make the 5 that Saved expects.
        ply.upp.addhp_potion(2);
        ply.inv.DropItem("weapon_SteelKlinge");
        ply.skl.unlockskill("WILDSLASH");
        Play.Find<Image>("SKILL_1").sprite = Play.Find<Image>("CAST_1").sprite = Resources.Load<Sprite>("skill_wildslash");
        Play.Find<QuestManager>("QUEST").dia_side.text = "find the bar";
        // As in the settings test, two SETTINGS presses follow the tune panel before a menu button
        // is clicked. The player is moved to 3,0,8 before saving.
        Play.Do("up SETTINGS", "click GAME_TUNE", "click GRAPH_LOW", "click TUNE_DONE", "move Player1 3 0 8", "up SETTINGS", "up SETTINGS", "click GAME_SAVE");
        // Saving writes pinfo.dat under the save folder and warns "GAME SAVED".
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "pinfo.dat")));
        Assert.Equal("GAME SAVED", Play.Text("TEMPWARN_Text"));

        // Every saved value is changed here: potions up to 9, normal graphics, the slot item
        // destroyed, the camera reset. A load can then pass only by restoring them.
        ply.gold = 0;
        ply.behaviour = 0;
        ply.quest[2] = 0;
        ply.boss_list[4] = 0;
        ply.chest_list[1] = 0;
        ply.passive_skills[2] = 0;
        ply.upp.addhp_potion(9);
        Play.Do("click GAME_TUNE", "click GRAPH_NORM", "click TUNE_DONE", "move Player1 -12 0 -2");
        Play.Do("click BAG", "click ITEM_SLOT_0", "click DESTROY", "click YES_DESTROY", "click BAG");
        GameObject.Find("FocusPoint").transform.localEulerAngles = Vector3.zero;
        // Loading moves to scene sc and puts the player back at 3,0,8.
        Play.Do("up SETTINGS", "up SETTINGS", "click GAME_LOAD", "wait 1.5");
        Assert.Equal("sc", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(3f, 0f, 8f), ply.transform.position);
        Saved(ply, cam);

        // Restarting the host with the same folder loads from the menu. Play.Player is looked up
        // again because the old reference belongs to the game before the restart.
        Play.Menu(Application.persistentDataPath);
        Play.Do("wait 3.1", "up TAP", "click LOAD_GAME", "wait 1.6");
        ply = Play.Player;
        Assert.Equal("sc", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(3f, 0f, 8f), ply.transform.position);
        Saved(ply, cam);
        // The name typed at character creation comes back too.
        Assert.Equal("Arin", ply.nick.text);
        Play.NoErrors();
    }

    /// <summary>
    /// Checks the values set before the save. Potions are 3 + 2 = 5. Only hair 6's renderer is on.
    /// Graphics level 2 matches masterTextureLimit 1, and the loading screen is hidden again.
    /// </summary>
    static void Saved(MovementController ply, float cam)
    {
        Assert.Equal(1234, ply.gold);
        Assert.Equal(-40, ply.behaviour);
        Assert.Equal(1, ply.quest[2]);
        Assert.Equal(2, ply.questactive);
        Assert.Equal(1, ply.boss_list[4]);
        Assert.Equal(1, ply.chest_list[1]);
        Assert.Equal(1, ply.passive_skills[2]);
        Assert.Equal(5, ply.hp_pot);
        Assert.Equal("5", Play.Text("POTIONHP_COUNT"));
        Assert.Equal(6, ply.charhair);
        Assert.True(Play.Find<Renderer>("6_Hair").enabled);
        Assert.False(Play.Find<Renderer>("1_Hair").enabled);
        Assert.Equal(3, ply.charface);
        Assert.Equal("test3face_3", Play.Find<Renderer>("Face").material.GetTexture("_MainTex").name);
        Assert.Equal("weapon_SteelKlinge", Play.Find<SlotData>("ITEM_SLOT_0").currency);
        Assert.Equal("skill_wildslash", Play.Find<Image>("SKILL_WILDSLASH").sprite.name);
        Assert.Equal("skill_wildslash", Play.Find<Image>("CAST_1").sprite.name);
        Assert.Equal("find the bar", Play.Text("SIDE_QUEST_DESC"));
        Assert.Equal(2, Play.Find<Tune>("TUNE_Panel").grap);
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        Play.SameAngle(cam, GameObject.Find("FocusPoint").transform.localEulerAngles.y);
        Assert.Equal(Vector3.zero, Play.Scale("LOADING_SCREEN"));
    }

    [Fact]
    public void WithNoSaveNeitherLoadDoesAnythingAndAFileOfAnotherTypeIsRefused()
    {
        // With no save file, LOAD_GAME on the menu stays in Menu.
        Play.Menu();
        Play.Do("wait 3.1", "up TAP", "click LOAD_GAME", "wait 0.5");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        MovementController ply = Play.NewGame();
        // In game, GAME_LOAD without a save leaves the player where he stands and the loading
        // screen hidden.
        Play.Do("move Player1 3 0 8", "up SETTINGS", "click GAME_LOAD", "wait 1.5");
        Assert.Equal(new Vector3(3f, 0f, 8f), ply.transform.position);
        Assert.Equal(Vector3.zero, Play.Scale("LOADING_SCREEN"));

        // A file of another serializable type is written under the save's name. Loading it logs
        // exactly one error and leaves gold and position unchanged, so this test checks the count
        // instead of calling NoErrors.
        using (FileStream f = File.Create(Path.Combine(Application.persistentDataPath, "pinfo.dat")))
        {
#pragma warning disable SYSLIB0011
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, new Intruder());
#pragma warning restore SYSLIB0011
        }
        Play.Do("click GAME_LOAD", "wait 1.5");
        Assert.Equal(1, Engine.ErrorCount);
        Assert.Equal(0, ply.gold);
        Assert.Equal(new Vector3(3f, 0f, 8f), ply.transform.position);
    }

    /// <summary>
    /// A serializable type with a large gold value, so a load that took its data would show up in
    /// the player's gold.
    /// </summary>
    [System.Serializable]
    class Intruder
    {
        public int gold = 999999;
    }

    // ---- settings ----

    [Fact]
    public void SettingsMenuOpensTunesAndTeleportsHome()
    {
        MovementController ply = Play.NewGame();
        // While the settings menu shows, the map list and inventory are hidden. Closing the menu
        // brings the map list back.
        Play.Do("click MAP", "up SETTINGS");
        Assert.Equal(Vector3.one, Play.Scale("SETTING_MENU"));
        Assert.Equal(Vector3.zero, Play.Scale("MAP_LIST"));
        Assert.Equal(Vector3.zero, Play.Scale("INVENTORY_Panel"));
        Play.Do("up SETTINGS");
        Assert.Equal(Vector3.zero, Play.Scale("SETTING_MENU"));
        Assert.Equal(Vector3.one, Play.Scale("MAP_LIST"));
        Play.Do("up SETTINGS", "click GAME_BACK");
        Assert.Equal(Vector3.zero, Play.Scale("SETTING_MENU"));

        Play.Do("up SETTINGS", "click GAME_TUNE");
        Assert.Equal(Vector3.one, Play.Scale("TUNE_Panel"));
        Assert.Equal(Vector3.zero, Play.Scale("SETTING_MENU"));
        // GRAPH_LOWER sets masterTextureLimit to 2 and labels it LOWER.
        Play.Do("click GRAPH_LOWER");
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        Assert.Equal("LOWER", Play.Text("grptext_currency"));
        Play.Do("click TUNE_MORE");
        Assert.Equal(Vector3.one, Play.Scale("TUNE_MENU2"));
        // Distance NEAR sets the far clip to 50 and the fog scale to 0.5; effects OFF hides the
        // grass.
        Play.Do("click GRAPH_D_NEAR", "click GRAPH_E_OFF");
        Assert.Equal(50f, Play.Find<Camera>("DynamicCAM").farClipPlane);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Play.Scale("Player_Fog"));
        Assert.Equal("NEAR", Play.Text("grp_d_text_currency"));
        Assert.False(Play.Find<Renderer>("grass_0").enabled);
        Assert.Equal("OFF", Play.Text("grp_e_text_currency"));
        Play.Do("click TUNE_MORE", "click TUNE_DONE");
        Assert.Equal(Vector3.zero, Play.Scale("TUNE_MENU2"));
        Assert.Equal(Vector3.zero, Play.Scale("TUNE_Panel"));

        // The village's first frame runs without a physics step: the mobs must not measure the player before he is placed.
        Play.Walk("UP", 0.3f);
        // The teleport shows the loading screen at once. Within 0.2 s the player stands at
        // SpawnPoint, the screen is hidden, and the village's grass renders again.
        Play.Do("wait 0.006", "up SETTINGS", "up SETTINGS", "click GAME_TELE");
        Assert.Equal(Vector3.one, Play.Scale("LOADING_SCREEN"));
        Play.Do("wait 0.2");
        Assert.Equal(Play.Position("SpawnPoint"), ply.transform.position);
        Assert.Equal(Vector3.zero, Play.Scale("LOADING_SCREEN"));
        Assert.True(Play.Find<Renderer>("grass_0").enabled);
        // Rackon must not be attacking on arrival.
        Assert.NotEqual("MOBATTACK", Play.Find<Animation>("Rackon_body").playing);
        Play.NoErrors();
    }

    [Fact]
    public void TuneLoadReplaysTheStoredLevelsAndHidesTheLoadingScreen()
    {
        Play.NewGame();
        Tune tune = Play.Find<Tune>("TUNE_Panel");
        // Stored levels of 1 replay as masterTextureLimit 2, far clip 50 and hidden grass, the
        // same as LOWER, NEAR and OFF in the settings test.
        tune.grap = 1;
        tune.dis = 1;
        tune.det = 1;
        Play.Do("up SETTINGS", "click GAME_TELE");
        tune.load();
        Assert.Equal(2, QualitySettings.masterTextureLimit);
        Assert.Equal(50f, Play.Find<Camera>("DynamicCAM").farClipPlane);
        Assert.False(Play.Find<Renderer>("grass_1").enabled);
        // load also hides the loading screen that GAME_TELE had shown.
        Assert.Equal(Vector3.zero, Play.Scale("LOADING_SCREEN"));
        Play.NoErrors();
    }
}
