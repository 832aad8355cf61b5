/*
 * Builds, for each loaded scene, the objects that its scripts look up by name, choosing the layout
 * by scene name. Menu, CharScene and Selection each have their own builder; every other name gets
 * the shared Area layout, with extras for sc, Mt0, tutorial and zc2. Make is the base of every
 * helper. It places an object under a parent at a local position and sets scale zero when the
 * object is hidden, which is what Host.Press checks. Label, Press, Picture, Clip and Clips add
 * Text, Button, Image, audio and Animation pieces on top of Make. In CharScene the HUD is built
 * before the player, because Player fetches HUD labels and buttons through GameObject.Find.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part of each scene: in the handler of sceneLoaded it makes every object that the
    /// scripts in that scene find, with the components they get and their inspector values.
    /// Panels that start hidden have scale 0.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Called for every load whatever the mode; names are compared exactly, and any name not
        /// listed falls to Area.
        /// </summary>
        public static void Build(Scene scene, LoadSceneMode mode)
        {
            if (scene.name == "Menu") Menu();
            else if (scene.name == "CharScene") CharScene();
            else if (scene.name == "Selection") Selection();
            else Area(scene.name);
        }

        // ---- helpers ----

        static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f, bool hidden = false)
        {
            GameObject go = new GameObject(name);
            // The last argument false keeps the new object's local values, so x, y and z below are
            // relative to the parent; with no parent they are world coordinates.
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            // Hiding only zeroes the scale; the object is not deactivated, and Host.Press refuses
            // it and every child under it.
            if (hidden) go.transform.localScale = Vector3.zero;
            return go;
        }

        static Text Label(string name, Transform parent, string text = "", bool hidden = false)
        {
            // A label is placed at its parent's origin; only the name, text and hidden flag vary.
            Text t = Make(name, parent, hidden: hidden).AddComponent<Text>();
            t.text = text;
            return t;
        }

        static Button Press(string name, Transform parent, bool hidden = false)
        {
            // No listener is added here, so any reaction to a click comes from components that
            // scripts attach or find.
            return Make(name, parent, hidden: hidden).AddComponent<Button>();
        }

        static Image Picture(GameObject go, string sprite)
        {
            Image i = go.AddComponent<Image>();
            // Resources.Load returns null for a missing path, which Host.Show prints as
            // sprite=none.
            i.sprite = Resources.Load<Sprite>(sprite);
            return i;
        }

        static AudioClip Clip(string path) { return Resources.Load<AudioClip>(path); }

        static Animation Clips(GameObject go, params string[] names)
        {
            Animation a = go.AddComponent<Animation>();
            // Each clip is registered under the same name it carries, with length 1.
            foreach (string n in names) a.AddClip(new AnimationClip { name = n, length = 1f }, n);
            return a;
        }

        // ---- Menu ----

        static void Menu()
        {
            Transform men0 = Make("MEN0", null).transform;
            // MENU0 starts hidden, so "click NEW_GAME", LOAD_GAME or CREDITS prints hidden until
            // MENU0's scale is made non-zero.
            Transform menu0 = Make("MENU0", men0, hidden: true).transform;
            Make("TAP", men0).AddComponent<MENUSTART>();
            Press("NEW_GAME", menu0);
            Press("LOAD_GAME", menu0);
            Press("CREDITS", menu0);
            Make("CREDITS_SCREEN", men0, hidden: true);
            Make("LOADING_START", men0);
            GameObject statue = Make("statue0", null);
            statue.AddComponent<AudioSource>();
            statue.AddComponent<GameStart>();
        }

        // ---- CharScene: the player, its world objects and the whole HUD ----

        static void CharScene()
        {
            Make("SpawnPoint", null);
            Transform ui = Make("UI", null).transform;
            // Must run before Player: Player calls GameObject.Find("NICK") and the others, then
            // GetComponent on the result, and with no HUD yet Find would give null.
            Hud(ui);
            Transform pack = Make("PACK", null).transform;
            pack.gameObject.AddComponent<Locked_Elements>();
            Player(pack, ui);
        }

        static void Player(Transform pack, Transform ui)
        {
            GameObject player = Make("Player1", pack);
            player.tag = "Player";
            // The movement values are set on a component that sits on the object tagged Player.
            MovementController mov = player.AddComponent<MovementController>();
            player.AddComponent<CharacterController>();
            mov.charselection = true;
            // Each pool starts full: Hp and MaxHp are both 10, Pp and MaxPp both 5.
            mov.Hp = mov.MaxHp = 10;
            mov.Pp = mov.MaxPp = 5;
            // These lookups reach from the player into the UI tree built by Hud.
            mov.nick = GameObject.Find("NICK").GetComponent<Text>();
            mov.hpText = GameObject.Find("HP_TEXT").GetComponent<Text>();
            mov.hpperc = GameObject.Find("HP_PERC").GetComponent<Text>();
            mov.ppText = GameObject.Find("PP_TEXT").GetComponent<Text>();
            mov.LevelText = GameObject.Find("LEVEL_TEXT").GetComponent<Text>();
            mov.ExpText = GameObject.Find("EXP_TEXT").GetComponent<Text>();
            mov.EnemyInRange = GameObject.Find("EnemyHp").GetComponent<Text>();
            mov.Revive = GameObject.Find("REVIVE").GetComponent<Button>();
            mov.ToggleAction = GameObject.Find("TOGGLE_ACTION").GetComponent<Button>();
            mov.taps = Clip("sound_tap");
            Transform p = player.transform;

            // CHARACTER carries the animator whose states and transitions Controller defines.
            Controller(Make("CHARACTER", p).AddComponent<Animator>());

            // FocusPoint stands beside Player1, not under it: the player is turned to a marker's
            // heading, and markers under the player would turn with it.
            Transform focus = Make("FocusPoint", pack, 0f, 1.5f, 0f).transform;
            // With unit scales the camera sits at (0, 3.5, -6) relative to PACK: FocusPoint's (0,
            // 1.5, 0) plus the camera's own (0, 2, -6).
            GameObject cam = Make("DynamicCAM", focus, 0f, 2f, -6f);
            cam.AddComponent<Camera>().farClipPlane = 100f;
            cam.AddComponent<playercam>();
            string[] dirs = { "u_dir", "ru_dir", "r_dir", "rd_dir", "d_dir", "ld_dir", "l_dir", "lu_dir" };
            for (int i = 0; i < dirs.Length; i++)
            {
                // Eight markers turn 45 degrees apart about Y: u_dir 0, ru_dir 45, r_dir 90, and
                // so on up to lu_dir at 315.
                Make(dirs[i], focus).transform.localEulerAngles = new Vector3(0f, 45f * i, 0f);
            }

            Make("PlayerVoice", p).AddComponent<AudioSource>();
            Make("PlayerDamageRange", p, 0f, 0f, 1.5f);
            Make("Face", p).AddComponent<SkinnedMeshRenderer>();
            // Makes 0_Hair to 8_Hair: indexes 0 to 3 get a SkinnedMeshRenderer and 4 to 8 a
            // MeshRenderer; the cast gives both branches the common type Renderer.
            for (int i = 0; i < 9; i++)
            {
                GameObject hair = Make(i + "_Hair", p);
                Renderer r = i < 4 ? (Renderer)hair.AddComponent<SkinnedMeshRenderer>() : hair.AddComponent<MeshRenderer>();
                // Only 1_Hair starts enabled.
                r.enabled = i == 1;
            }
            string[] gear =
            {
                "Angel_Cutter", "Demon_Basher", "Steel_Klinge", "Champion_Klinge", "Cleaver_Klinge",
                "Commander_Klinge", "KnightKlinge", "Iron_Klinge", "Zelkot_Klinge", "Darkknight_Klinge",
                "Paladin_Klinge", "Nagamaki_Klinge", "ZENISLAYER_PLATE", "STEEL_ARMOR", "LIGHTBRINGER_PLATE",
                "CHAMPION_PLATE", "COMMANDER_PLATE", "KNIGHT_PLATE", "DARK_PLATE", "PALADIN_PLATE",
                "IRON_ARMOR", "TREE_PLATE", "acc_Bronze", "acc_Silver", "acc_Gold", "acc_Light", "acc_Dark"
            };
            foreach (string g in gear)
            {
                // Each gear model is tagged gameitem, which sets the models apart from the
                // player's other children.
                GameObject model = Make(g, p);
                model.tag = "gameitem";
                model.AddComponent<SkinnedMeshRenderer>();
            }
            // The status marks start hidden, all except Player_Fog, which starts shown.
            Make("Player_Poison", p, hidden: true);
            Make("Player_Curse", p, hidden: true);
            Make("Player_Fear", p, hidden: true);
            Make("Player_Fog", p);
            Make("levelingeffect", p, hidden: true);

            Make("WalkSound", pack).AddComponent<AudioSource>();
            Make("ETC_Sound", pack).AddComponent<AudioSource>();
            Make("ENV_Sound", pack).AddComponent<AudioSource>();
            Make("MusicPlayer", pack).AddComponent<AudioSource>();
            GameObject slash = Make("SlashEffect", pack, hidden: true);
            slash.AddComponent<SlashEffect>();
            // SlashEffect is hidden and carries a trigger sphere of radius 3 and four hidden
            // children, Skill0 to Skill3.
            SphereCollider sphere = slash.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 3f;
            for (int i = 0; i < 4; i++) Make("Skill" + i, slash.transform, hidden: true);
            // player_tornado gets the single clip TORNADE.
            Clips(Make("player_tornado", pack), "TORNADE");
        }

        /// <summary>CHARACTER's controller: the states and triggers that its behaviours use.</summary>
        static void Controller(Animator a)
        {
            a.AddState("Idle", 1f, ScriptableObject.CreateInstance<CombineStart>());
            Combinator first = ScriptableObject.CreateInstance<Combinator>();
            Combinator second = ScriptableObject.CreateInstance<Combinator>();
            // Both Combinator instances share the swing clip; combo is set only on the second, and
            // that alone sets Attack1's behaviour apart from Attack0's.
            first.hett = second.hett = Clip("sound_swing");
            second.combo = true;
            a.AddState("Attack0", 0.8f, first);
            a.AddState("Attack1", 0.8f, second);
            a.AddState("Charge", 0.6f, ScriptableObject.CreateInstance<Charger>());
            a.AddState("WildSlash", 0.8f, ScriptableObject.CreateInstance<Skill_WS>());
            a.AddState("Uppercut", 0.8f, ScriptableObject.CreateInstance<Skill_UPC>());
            a.AddState("Windwhirl", 0.8f, ScriptableObject.CreateInstance<Skill_WW>());
            a.AddState("Dragoncut", 1f, ScriptableObject.CreateInstance<Skill_DRC>());
            a.AddState("Hit", 0.6f, ScriptableObject.CreateInstance<Hit>());
            // Stagger is the only state given two behaviours.
            a.AddState("Stagger", 0.8f, ScriptableObject.CreateInstance<Stagger>(), ScriptableObject.CreateInstance<HitController>());
            // Transitions are given as source state, trigger and target, so Combo0 leads to
            // Attack0 from Idle but to WildSlash from Charge.
            a.AddTransition("Idle", "Combo0", "Attack0");
            a.AddTransition("Idle", "Combo1", "Attack1");
            a.AddTransition("Idle", "Charge", "Charge");
            a.AddTransition("Charge", "Combo0", "WildSlash");
            a.AddTransition("Charge", "Combo1", "Uppercut");
            a.AddTransition("Charge", "Combo2", "Windwhirl");
            a.AddTransition("Charge", "Combo3", "Dragoncut");
            foreach (string skill in new[] { "WildSlash", "Uppercut", "Windwhirl", "Dragoncut" })
            {
                // All four skill states lead to Hit on the trigger named Hit.
                a.AddTransition(skill, "Hit", "Hit");
            }
            // STUN leads to Stagger only from Idle.
            a.AddTransition("Idle", "STUN", "Stagger");
        }

        static void Hud(Transform ui)
        {
            Make("LOADING_SCREEN", ui, hidden: true);
            Make("UIBLOCK", ui, hidden: true);

            Transform control = Make("CONTROL_Panel", ui).transform;
            control.gameObject.AddComponent<Control>();
            // The pad is centred at (200, 200); the four straight joints sit 100 from the centre,
            // and the diagonals sit 71 along each axis, about 100 away since 71 times the square
            // root of 2 is about 100.4.
            Make("SENSETIVE_PAD", control, 200f, 200f).AddComponent<PadSensetive>();
            Make("WALKPAD", control, 200f, 200f);
            Make("JOINT_UP", control, 200f, 300f);
            Make("JOINT_DOWN", control, 200f, 100f);
            Make("JOINT_LEFT", control, 100f, 200f);
            Make("JOINT_RIGHT", control, 300f, 200f);
            Make("JOINT_LEFTUP", control, 129f, 271f);
            Make("JOINT_RIGHTUP", control, 271f, 271f);
            Make("JOINT_LEFTDOWN", control, 129f, 129f);
            Make("JOINT_RIGHTDOWN", control, 271f, 129f);
            // DASH_POINT sits 160 above the pad centre, and FINGER_POINT at the centre; both start
            // hidden.
            Make("DASH_POINT", control, 200f, 360f, hidden: true);
            Make("FINGER_POINT", control, 200f, 200f, hidden: true);
            PadUp up = Make("UP_TAP", control).AddComponent<PadUp>();
            up.stepp = Clip("sound_step");
            up.drink = Clip("sound_drink");
            Make("UP_PAD", control).AddComponent<PadController>();
            Press("CAST_POTIONHP", control);
            Press("CAST_POTIONPP", control);
            Label("POTIONHP_COUNT", control, "3");
            Label("POTIONPP_COUNT", control, "3");
            Transform swing = Make("SWING", control).transform;
            Make("SWING_TAP", swing).AddComponent<PadHit>();
            for (int n = 1; n <= 4; n++)
            {
                // Builds CAST_1 to CAST_4, each with a hidden COOLDOWN_n holding an Image and
                // COOLDOWN_TEXT_n; the cooldown label is hidden through its parent.
                Button cast = Press("CAST_" + n, swing);
                Picture(cast.gameObject, "classicpanel");
                GameObject cool = Make("COOLDOWN_" + n, cast.transform, hidden: true);
                cool.AddComponent<Image>();
                Label("COOLDOWN_TEXT_" + n, cool.transform);
            }
            Make("CAMPAD", control).AddComponent<MoveCamera>();
            Make("CAMROTPAD", control);
            Press("TOGGLE_ACTION", control);

            Transform info = Make("INFO_Panel", ui).transform;
            Label("NICK", info);
            Label("HP_TEXT", info);
            Label("HP_PERC", info);
            Label("PP_TEXT", info);
            Label("LEVEL_TEXT", info);
            Label("EXP_TEXT", info);
            Label("EnemyHp", info);
            Label("MIND", info);
            // The player photo starts with the debuff_none sprite.
            Picture(Make("PLAYER_PHOTO", info), "debuff_none");
            Make("HP_BAR_RED", info).AddComponent<Image>();
            Make("PP_BAR_BLU", info).AddComponent<Image>();
            Make("PP_BAR_YEL", info).AddComponent<Image>();
            Press("StealthPanel", info);
            GameObject quest = Make("QUEST", info);
            quest.AddComponent<Button>();
            quest.AddComponent<QuestManager>().tap = Clip("sound_tap");
            GameObject bag = Make("BAG", info);
            bag.AddComponent<Button>();
            bag.AddComponent<BAG_OPEN>().tap = Clip("sound_tap");
            // SETTINGS gets PadSettingsOn but no Button, so "click SETTINGS" invokes nothing,
            // unlike QUEST, BAG and MAP, which each get a Button.
            Make("SETTINGS", info).AddComponent<PadSettingsOn>().tap = Clip("sound_tap");
            GameObject map = Make("MAP", info);
            map.AddComponent<Button>();
            map.AddComponent<Map_Data>();

            // The warning panel starts hidden, and REVIVE sits under the hidden DEATH_Panel, so
            // clicking it prints hidden until the panel's scale is made non-zero.
            Transform warn = Make("TEMPWARN_Panel", ui, hidden: true).transform;
            Label("TEMPWARN_Text", warn);
            Transform death = Make("DEATH_Panel", ui, hidden: true).transform;
            Press("REVIVE", death);

            Inventory(ui);
            Skills(ui);

            // The settings menu and its five buttons start hidden.
            Transform setting = Make("SETTING_MENU", ui, hidden: true).transform;
            Press("GAME_BACK", setting);
            Press("GAME_TELE", setting);
            Press("GAME_TUNE", setting);
            Press("GAME_SAVE", setting);
            Press("GAME_LOAD", setting);

            Transform tune = Make("TUNE_Panel", ui, hidden: true).transform;
            tune.gameObject.AddComponent<Tune>();
            Press("GRAPH_LOWER", tune);
            Press("GRAPH_LOW", tune);
            Press("GRAPH_NORM", tune);
            // The three setting labels start as NORMAL, NORMAL and ON.
            Label("grptext_currency", tune, "NORMAL");
            Press("TUNE_MORE", tune);
            Press("TUNE_DONE", tune);
            // TUNE_MENU2 is hidden inside the hidden TUNE_Panel, so its buttons need both scales
            // to be non-zero before they can be pressed.
            Transform menu2 = Make("TUNE_MENU2", tune, hidden: true).transform;
            Press("GRAPH_D_NEAR", menu2);
            Press("GRAPH_D_NORMAL", menu2);
            Label("grp_d_text_currency", menu2, "NORMAL");
            Press("GRAPH_E_OFF", menu2);
            Press("GRAPH_E_ON", menu2);
            Label("grp_e_text_currency", menu2, "ON");

            Transform list = Make("MAP_LIST", ui, hidden: true).transform;
            // MAP_LIST and MAP_EISYA both start hidden, and MAP_PLAYER inside them is hidden along
            // with them.
            GameObject eisya = Make("MAP_EISYA", list, hidden: true);
            eisya.AddComponent<Button>();
            Picture(eisya, "map_eisya");
            Make("MAP_PLAYER", eisya.transform);

            Transform questPanel = Make("QUEST_Panel", ui, hidden: true).transform;
            // Only the side quest description starts with text; the other descriptions start
            // empty.
            Label("SIDE_QUEST_DESC", questPanel, "-No Side Quest Yet-");
            Label("MAIN_QUEST_DESC", questPanel);
            Label("SIDE_MOB_DESC", questPanel);
            Label("MAIN_MOB_DESC", questPanel);
            Label("SIDE_COM_DESC", questPanel);
            Picture(Make("SQI_SLOT", questPanel), "UIMask");
            Picture(Make("HQI_SLOT", questPanel), "UIMask");
            Press("QUEST_PNL_LEAVE", questPanel);
            Press("QUEST_ABORT", questPanel);

            // NPC_Panel is the only panel directly under UI placed away from its origin, at (568,
            // 320, 0).
            Transform npc = Make("NPC_Panel", ui, 568f, 320f, 0f, hidden: true).transform;
            Label("NPC_NAME", npc);
            Label("NPC_DIALOGUE", npc);
            // The quest label is made inside the NPC_QUEST button, not beside it.
            Label("NPC_QUEST_TEXT", Press("NPC_QUEST", npc).transform);
            Press("NPC_JOB", npc);
            Press("NPC_LEAVE", npc);
            Transform shop = Make("NPC_SHOP", npc, hidden: true).transform;
            // Builds two shop rows, each with an item image, name, price and buy button, under the
            // hidden NPC_SHOP inside the hidden NPC_Panel.
            for (int n = 1; n <= 2; n++)
            {
                Picture(Make("NPCITEM_" + n, shop), "UIMask");
                Label("NPCITEMNAME_" + n, shop);
                Label("NPCPRICE_" + n, shop);
                Press("NPC_BUY_" + n, shop);
            }
            // TALK and OPEN_CST are hidden buttons directly under UI, outside every panel.
            Press("TALK", ui, hidden: true);
            Transform teleport = Make("TELEPORT_Panel", ui, hidden: true).transform;
            Press("DYES", teleport);
            Press("DNO", teleport);
            Press("OPEN_CST", ui, hidden: true);
        }

        static void Inventory(Transform ui)
        {
            Transform inv = Make("INVENTORY_Panel", ui, hidden: true).transform;
            // The Inventory component on the hidden panel gets three clips: tap, equip and coin.
            Inventory bag = inv.gameObject.AddComponent<Inventory>();
            bag.tap = Clip("sound_tap");
            bag.equip = Clip("sound_equip");
            bag.coin = Clip("sound_coin");
            foreach (string stat in new[] { "DMG_STAT", "ADMG_STAT", "HP_STAT", "PP_STAT", "DEF_STAT", "LVL_STAT", "GOLD_STAT", "ACC_STAT" })
            {
                Label(stat, inv);
            }
            Make("PLAYERBAR_GOOD", inv).AddComponent<Image>();
            Make("PLAYERBAR_EVIL", inv).AddComponent<Image>();
            Label("SELECTED_NAME", inv);
            Label("SELECTED_STAT", inv);
            Label("SELECTED_PRICE", inv);
            Label("ETC_TEXT", inv);
            // SELL_ITEM starts hidden even within the hidden panel, so it needs its own scale set
            // as well as the panel's.
            Press("SELL_ITEM", inv, hidden: true);
            Transform slots = Make("ITEM_SLOTS", inv).transform;
            // Makes sixteen slots, ITEM_SLOT_0 to ITEM_SLOT_15, each with a UIMask image, a Button
            // and SlotData.
            for (int i = 0; i < 16; i++)
            {
                GameObject slot = Make("ITEM_SLOT_" + i, slots);
                Picture(slot, "UIMask");
                slot.AddComponent<Button>();
                slot.AddComponent<SlotData>();
            }
            // The weapon and armor slots start with iron sprites; the accessory slot starts with
            // the empty mask.
            Picture(Make("SLOT_WEAPON", inv), "weapon_IronKlinge");
            Picture(Make("SLOT_ARMOR", inv), "armor_IronArmor");
            Picture(Make("SLOT_ACCESSORY", inv), "UIMask");
            Picture(Press("DESTROY", inv).gameObject, "UIMask");
            Press("SORT", inv);
            Press("SKILL_TAP", inv);
            // DESTROY_WINDOW sits under UI, not under INVENTORY_Panel, so its visibility does not
            // depend on the panel's scale.
            Transform window = Make("DESTROY_WINDOW", ui, hidden: true).transform;
            Picture(Make("IMAGE_ITEM", window), "UIMask");
            Press("YES_DESTROY", window);
            Press("NO_DESTROY", window);
        }

        static void Skills(Transform ui)
        {
            Transform panel = Make("SKILL_Panel", ui, hidden: true).transform;
            panel.gameObject.AddComponent<Skillset>();
            Label("SKILL_DESC", panel);
            Label("SKILL_STATE", panel);
            Press("SKILL_EXIT", panel);
            Transform menu = Make("SKILL_MENU", panel).transform;
            string[] icons =
            {
                "WILDSLASH", "DRAGONCUT", "WINDWHIRL", "UPPERCUT", "PIERCE", "BERSERK", "CALL",
                "SELFCARE", "AGILE", "STAINLESS", "DEVOTED", "IMMUNE", "BOULDER", "EXECUTIONER"
            };
            // Makes fourteen skill icons named SKILL_ plus the icon word, each starting with the
            // skill_locked sprite.
            foreach (string icon in icons)
            {
                GameObject go = Make("SKILL_" + icon, menu);
                Picture(go, "skill_locked");
                go.AddComponent<Button>();
                go.AddComponent<SkillData>();
            }
            Transform player = Make("SKILL_PLAYER", panel).transform;
            // SKILL_1 to SKILL_4 are the player's slots; their names do not clash with the SKILL_
            // plus word icons.
            for (int n = 1; n <= 4; n++)
            {
                Picture(Press("SKILL_" + n, player).gameObject, "classicpanel");
            }
        }

        // ---- Selection ----

        static void Selection()
        {
            Make("Customizator", null).AddComponent<Customizator>();
            GameObject menu = Make("SELECTION_MENU", null);
            // Only this menu gets a Canvas; the labels and buttons below are its children.
            menu.AddComponent<Canvas>();
            Transform m = menu.transform;
            Label("nhair", m);
            Label("nface", m);
            Label("STORY_TEXT", m);
            foreach (string b in new[] { "DONE", "HAIR_R", "HAIR_L", "FACE_R", "FACE_L", "STORY_NEXT" }) Press(b, m);
            // STORY_IMAGE sits inside STRYP, which sits inside the menu, and starts with story_1.
            Picture(Make("STORY_IMAGE", Make("STRYP", m).transform), "story_1");
            // Filed and AUDID sit at the root, outside the menu.
            Label("Filed", null);
            Make("AUDID", null).AddComponent<AudioSource>();
        }

        // ---- every other scene: an area the player arrives in ----

        static readonly string[] Labels = { "n", "s", "w", "e", "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "z", "x", "c", "v", "b" };

        static void Area(string name)
        {
            // Every area gets a spawner, a SpawnPoint at (5, 0, 5) and four compass points 40 from
            // the origin.
            Make("Spawner", null).AddComponent<Spawner>();
            Make("SpawnPoint", null, 5f, 0f, 5f);
            Make("SpawnPoint_n", null, 0f, 0f, 40f);
            Make("SpawnPoint_s", null, 0f, 0f, -40f);
            Make("SpawnPoint_w", null, -40f, 0f, 0f);
            Make("SpawnPoint_e", null, 40f, 0f, 0f);
            // From index 4 the labels run 1 to 9, 0, z, x, c, v, b: 15 points in a row at z = -80
            // with x = 10 * (i - 4) - 70, so "1" is at -70, "8" at 0 and "b" at 70.
            for (int i = 4; i < Labels.Length; i++)
            {
                Make("SpawnPoint_" + Labels[i], null, 10f * (i - 4) - 70f, 0f, -80f);
            }
            // Every area has this trigger sphere of radius 2 at (15, 0, -5).
            GameObject wall = Make("wall_pass", null, 15f, 0f, -5f);
            wall.AddComponent<Additional_Effects>().effect = -1;
            SphereCollider w = wall.AddComponent<SphereCollider>();
            w.isTrigger = true;
            w.radius = 2f;
            // These are separate ifs, not else-ifs, but the names differ, so at most one extra
            // builder runs.
            if (name == "sc") Village();
            if (name == "Mt0") Mountain();
            if (name == "tutorial") Tutorial();
            if (name == "zc2") Make("zelkot_root", null, 0f, 0f, 10f).AddComponent<Additional_Effects>().effect = 1;
        }

        static NPC Person(string name, float x, float z, int job, int questcode)
        {
            // Each NPC stands at ground height with three clips and a _prompt marker 2 above it.
            GameObject go = Make(name, null, x, 0f, z);
            Clips(go, "npc_idle", "npc_walk", "npc_do");
            Make(name + "_prompt", go.transform, 0f, 2f, 0f);
            NPC npc = go.AddComponent<NPC>();
            npc.job = job;
            npc.questcode = questcode;
            return npc;
        }

        static void Village()
        {
            Person("man_blacksmith", 10f, 10f, 1, 2);
            Person("woman_healer", -10f, 10f, 3, 18);
            Person("man_mayor", 0f, 20f, 0, 100);
            // Only this villager has travel set; its two points, man_village_1_t1 and
            // man_village_1_t2, lie 5 either side of its own x of 25.
            Person("man_village_1", 25f, -10f, 0, -1).travel = true;
            Make("man_village_1_t1", null, 20f, 0f, -10f);
            Make("man_village_1_t2", null, 30f, 0f, -10f);
            Make("questitem_2", null, -20f, 0f, -20f);
            Make("questitem_main_14", null, 20f, 0f, 20f);
            // The two teleporters are named after the scenes Mt0 and tutorial, and each carries a
            // post string.
            Make("Mt0", null, -25f, 0f, 0f).AddComponent<Teleporter>().post = "NORTH";
            Make("tutorial", null, 0f, 0f, -25f).AddComponent<Teleporter>().post = "DEFAULT";
            // Okami, who gives quest 8 and teaches Wild Slash: NPC names him man_gmaster.
            Person("man_gmaster", -20f, 20f, 0, 8);

            // Arguments run code, item, gold, potion: chest_0 gives armor_KnightPlate, chest_1 has
            // item "0" and 500 gold, and chest_2 has item "0" and 1 potion.
            Chest("chest_0", 30f, 30f, 0, "armor_KnightPlate", 0, 0);
            Chest("chest_1", -30f, 30f, 1, "0", 500, 0);
            Chest("chest_2", 30f, -30f, 2, "0", 0, 1);

            Mob(Make("Rackon_group", null).transform, "Rackon", 70f, 30f);
            // The Gobrin group starts hidden, and its mob starts with the MOB component disabled
            // and the poison effect; the Rackon group is shown at once.
            MOB_ACTIVATOR group = Make("Gobrin_group", null, 0f, 0f, 0f, hidden: true).AddComponent<MOB_ACTIVATOR>();
            group.Count = 1;
            group.code1 = 2;
            group.code2 = 1;
            MOB gobrin = Mob(Make("Gobrin_slot", group.transform).transform, "Gobrin", -70f, 30f);
            gobrin.enabled = false;
            gobrin.effect = "poison";

            // The bird hangs at height 10, and the four targets mark the corners (plus or minus
            // 10, 10, plus or minus 10) around it.
            Transform bird = Make("bird", null, 0f, 10f, 0f).transform;
            Clips(bird.gameObject, "pigeonf");
            bird.gameObject.AddComponent<StaticBird>();
            Make("target1", null, 10f, 10f, 10f);
            Make("target2", null, 10f, 10f, -10f);
            Make("target3", null, -10f, 10f, -10f);
            Make("target4", null, -10f, 10f, 10f);

            // Signs and the hidden quest image differ only in position and effect value.
            Make("sign_level", null, 5f, 0f, -15f).AddComponent<Additional_Effects>().effect = 2;
            Make("sign_quest", null, -5f, 0f, -15f).AddComponent<Additional_Effects>().effect = 77;
            Make("image_quest", null, 0f, 0f, -15f, hidden: true).AddComponent<Additional_Effects>().effect = 102;
            for (int i = 0; i < 2; i++)
            {
                // grass_0 is at x -15 and grass_1 at x 15, both at z 15 and tagged detail.
                GameObject grass = Make("grass_" + i, null, -15f + 30f * i, 0f, 15f);
                grass.tag = "detail";
                grass.AddComponent<MeshRenderer>();
            }
        }

        static void Mountain()
        {
            Make("questitem_8", null, 20f, 0f, 20f);
            Person("grimoire_master", 10f, 30f, 0, 1);
            // Grayblade keeps every default from Mob except that its effect is curse.
            Mob(Make("Grayblade_group", null).transform, "Grayblade", -30f, 30f).effect = "curse";
        }

        static void Chest(string name, float x, float z, int code, string item, int gold, int potion)
        {
            GameObject go = Make(name, null, x, 0f, z);
            // Each chest gets the Chest_Unlock clip and a Treasure carrying the four values passed
            // in.
            Clips(go, "Chest_Unlock");
            Treasure t = go.AddComponent<Treasure>();
            t.code = code;
            t.item = item;
            t.gold = gold;
            t.potion = potion;
        }

        /// <summary>A mob under its group's slot: child 0 the body with its clips, child 1 the hit effect.</summary>
        static MOB Mob(Transform slot, string name, float x, float z)
        {
            // The home marker is a separate object at the root, so it stays at (x, 0, z) whatever
            // the slot or group does; the mob starts at home's world position under its slot.
            Transform home = Make(name + "_home", null, x, 0f, z).transform;
            GameObject go = Make(name, slot);
            go.transform.position = home.position;
            go.tag = "EnemyFar";
            // The body must be made before the hit effect so that the two keep child indices 0 and
            // 1.
            Clips(Make(name + "_body", go.transform), "MOBATTACK", "MOBIDLE", "MOBWALK", "MOBRUN", "MOBDEATH");
            Make(name + "_hiteffect", go.transform, hidden: true);
            go.AddComponent<SphereCollider>().radius = 1f;
            MOB mob = go.AddComponent<MOB>();
            mob.home = home;
            mob.namez = name;
            // Every mob starts with the same stats, full at 50 health, damage 4, 20 gold and 5
            // exp; callers change only the effect and enabled.
            mob.honor = 5;
            mob.DropType = 0;
            mob.Rarity = 2;
            mob.gold = 20;
            mob.item = "0";
            mob.damage = 4;
            mob.Health = mob.MAXHealth = 50f;
            mob.exp = 5;
            return mob;
        }

        static void Tutorial()
        {
            Make("Tutorial", null).AddComponent<Tutorial>();
            // SkipTutorial is a Button at the root, so it can be pressed without opening any
            // panel.
            Press("SkipTutorial", null);
            Make("Target_Arrow", null, 0f, 5f, 10f);
            // The hidden blocked marker sits 2 short of the fence at z 20.
            Make("blocked", null, 0f, 2f, 18f, hidden: true);
            Make("blockfence", null, 0f, 0f, 20f);
        }
    }
}
