/*
 * Runs a character creation screen. Awake loads five face textures, finds the labels and buttons
 * by their scene names and wires each button to a handler. The hair and face handlers step an
 * index forward or back around a fixed ring of nine hair styles or five faces. Each step swaps the
 * visible renderer or texture, updates the label and copies the index onto the player's
 * MovementController. The story button walks a nine-step slide show, and the done button hides the
 * menu and loads the next scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Customizator : MonoBehaviour
{
    /// <summary>
    /// Player component. Start sets it, and Hairl, Facer and Facel look it up again before writing
    /// charhair or charface.
    /// </summary>
    MovementController ply;

    /// <summary>
    /// Typed as the base Renderer so it can hold both the SkinnedMeshRenderer used by hair 0 to 3
    /// and the MeshRenderer used by hair 4 to 8.
    /// </summary>
    Renderer hair;
    Text h, f;
    Texture face0, face1, face2, face3, face4;
    Image stoi;
    Transform st;
    Text sdia;
    AudioSource au;
    /// <summary>
    /// Story page counter. It starts at the int default of 0, only nxt changes it, and it never
    /// goes past 9.
    /// </summary>
    int nx;

    /// <summary>
    /// Current hair and face indices. They are floats but are only ever set to whole numbers: hair
    /// 0 to 8, face 0 to 4. The handlers test them with exact equality, so a value outside those
    /// sets matches no branch and a click changes nothing visible.
    /// </summary>
    public float hnumber = 1f, fnumber = 1f;

    private void Awake()
    {
        // Face texture order sets the face index: face0 is index 0 and face4 is index 4.
        face0 = Resources.Load<Texture>("test3face_0");
        face1 = Resources.Load<Texture>("test3face_1");
        face2 = Resources.Load<Texture>("test3face_2");
        face3 = Resources.Load<Texture>("test3face_3");
        face4 = Resources.Load<Texture>("test3face_4");

        // GameObject.Find only returns an active object with exactly this name. If none exists it
        // returns null, and GetComponent on that null throws, stopping Awake.
        h = GameObject.Find("nhair").GetComponent<Text>();
        f = GameObject.Find("nface").GetComponent<Text>();

        h.text = "Adventurer";
        f.text = "Handsome";

        // Six buttons are wired here: DONE, the two hair arrows, the two face arrows and the story
        // advance button.
        Button btn = GameObject.Find("DONE").GetComponent<Button>();
        btn.onClick.AddListener(Donecustomization);

        Button btn2 = GameObject.Find("HAIR_R").GetComponent<Button>();
        btn2.onClick.AddListener(Hairr);

        Button btn3 = GameObject.Find("HAIR_L").GetComponent<Button>();
        btn3.onClick.AddListener(Hairl);

        Button btn4 = GameObject.Find("FACE_R").GetComponent<Button>();
        btn4.onClick.AddListener(Facer);

        Button btn5 = GameObject.Find("FACE_L").GetComponent<Button>();
        btn5.onClick.AddListener(Facel);

        Button btn6 = GameObject.Find("STORY_NEXT").GetComponent<Button>();
        btn6.onClick.AddListener(nxt);

        // The story panel, its image, its text and the audio source are cached here for nxt to
        // update on each click.
        st = GameObject.Find("STRYP").transform;
        stoi = GameObject.Find("STORY_IMAGE").GetComponent<Image>();
        sdia = GameObject.Find("STORY_TEXT").GetComponent<Text>();
        au = GameObject.Find("AUDID").GetComponent<AudioSource>();
    }

    void Start()
    {
        // Looked up in Start, which runs after every object's Awake, so Player1 has already
        // initialized itself.
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        // The starting face texture, face1, matches the default fnumber of 1 and the "Handsome"
        // label set in Awake. The hair defaults match the same way: hnumber 1 and "Adventurer".
        GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face1);
        ply.Immun = true;
    }

    void Donecustomization()
    {//Then play
        // Hides the selection canvas and brings the loading, control and info panels to full scale
        // before the scene change.
        GameObject.Find("SELECTION_MENU").GetComponent<Canvas>().enabled = false;
        GameObject.Find("LOADING_SCREEN").transform.localScale = new Vector3(1f, 1f, 1f);
        GameObject.Find("CONTROL_Panel").transform.localScale = new Vector3(1f, 1f, 1f);
        GameObject.Find("INFO_Panel").transform.localScale = new Vector3(1f, 1f, 1f);
        // Copies the typed name from the Filed text into the player's nick label before loading.
        ply.nick.text = GameObject.Find("Filed").GetComponent<Text>().text;
        // Loads by scene name, so a scene called sc must be included in the build.
        SceneManager.LoadScene("sc");



    }

    //NEXT
    void Hairr()
    {
        // Forward ring. Each branch hides the current style's renderer, shows the next one, and
        // sets hnumber, the label and ply.charhair together so all three stay in step. Example:
        // from the default 1, one click shows 2_Hair, labels it Eastern and sets charhair to 2.
        if (hnumber == 0f)
        {
            GameObject.Find("0_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            hair = GameObject.Find("1_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            hnumber = 1f;
            h.text = "Adventurer";
            ply.charhair = 1;
        }
        else if (hnumber == 1f)
        {
            GameObject.Find("1_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            hair = GameObject.Find("2_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            hnumber = 2f;
            h.text = "Eastern";
            ply.charhair = 2;
        }
        else if (hnumber == 2f)
        {
            GameObject.Find("2_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            hair = GameObject.Find("3_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            hnumber = 3f;
            h.text = "Royal";
            ply.charhair = 3;
        }
        else if (hnumber == 3f)
        {
            GameObject.Find("3_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            // From style 4 onward the hair objects carry a MeshRenderer instead of a
            // SkinnedMeshRenderer, so the component type asked for must match each object.
            hair = GameObject.Find("4_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 4f;
            h.text = "Cool";
            ply.charhair = 4;
        }
        else if (hnumber == 4f)
        {
            GameObject.Find("4_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("5_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 5f;
            h.text = "Peasant";
            ply.charhair = 5;
        }
        else if (hnumber == 5f)
        {
            GameObject.Find("5_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("6_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 6f;
            h.text = "Stranger";
            ply.charhair = 6;
        }
        else if (hnumber == 6f)
        {
            GameObject.Find("6_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("7_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 7f;
            h.text = "Stylish";
            ply.charhair = 7;
        }
        else if (hnumber == 7f)
        {
            hnumber = 8f;
            GameObject.Find("7_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("8_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            h.text = "Pestilent";
            ply.charhair = 8;
        }
        else if (hnumber == 8f)
        {
            // Wraps from the last style, 8, back to 0, labelled Wild.
            hnumber = 0f;
            GameObject.Find("8_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("0_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            h.text = "Wild";
            ply.charhair = 0;
        }
    }
    /// <summary>
    /// Backward ring, the mirror of Hairr: 0 wraps to 8, and every other index steps down by one
    /// with the same renderer, label and charhair updates.
    /// </summary>
    void Hairl()
    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();

        if (hnumber == 0f)
        {
            GameObject.Find("0_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            // Stepping from 0 to 8 hides a SkinnedMeshRenderer and shows a MeshRenderer; the
            // Renderer-typed field accepts either.
            hair = GameObject.Find("8_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 8f;
            h.text = "Pestilent";
            ply.charhair = 8;
        }
        else if (hnumber == 1f)
        {
            GameObject.Find("1_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            hair = GameObject.Find("0_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            hnumber = 0f;
            h.text = "Wild";
            ply.charhair = 0;
        }
        else if (hnumber == 2f)
        {
            GameObject.Find("2_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            hair = GameObject.Find("1_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            hnumber = 1f;
            h.text = "Adventurer";
            ply.charhair = 1;
        }
        else if (hnumber == 3f)
        {
            // Styles 1 to 3 are skinned meshes, so both the hidden and the shown component here
            // are SkinnedMeshRenderer.
            GameObject.Find("3_Hair").GetComponent<SkinnedMeshRenderer>().enabled = false;
            hair = GameObject.Find("2_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            hnumber = 2f;
            h.text = "Eastern";
            ply.charhair = 2;
        }
        else if (hnumber == 4f)
        {
            // Crossing from 4 back to 3 switches from the MeshRenderer group to the
            // SkinnedMeshRenderer group.
            GameObject.Find("4_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("3_Hair").GetComponent<SkinnedMeshRenderer>();
            hair.enabled = true;
            hnumber = 3f;
            h.text = "Royal";
            ply.charhair = 3;
        }
        else if (hnumber == 5f)
        {
            GameObject.Find("5_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("4_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 4f;
            h.text = "Cool";
            ply.charhair = 4;
        }
        else if (hnumber == 6f)
        {
            GameObject.Find("6_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("5_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 5f;
            h.text = "Peasant";
            ply.charhair = 5;
        }
        else if (hnumber == 7f)
        {
            GameObject.Find("7_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("6_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 6f;
            h.text = "Stranger";
            ply.charhair = 6;
        }
        else if (hnumber == 8f)
        {
            GameObject.Find("8_Hair").GetComponent<MeshRenderer>().enabled = false;
            hair = GameObject.Find("7_Hair").GetComponent<MeshRenderer>();
            hair.enabled = true;
            hnumber = 7f;
            h.text = "Stylish";
            ply.charhair = 7;
        }
    }
    /// <summary>
    /// Forward face ring over the five textures loaded in Awake, with 4 wrapping to 0. Only
    /// _MainTex on the Face material changes; the mesh stays the same. Reading .material gives this
    /// renderer its own material instance, so other objects sharing the material are not
    /// retextured. Example: fnumber 4 sets face0, labels it Nice-Guy and sets charface to 0.
    /// </summary>
    void Facer()
    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();

        if (fnumber == 0f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face1);
            fnumber = 1f;
            f.text = "Handsome";
            ply.charface = 1;
        }
        else if (fnumber == 1f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face2);
            fnumber = 2f;
            f.text = "Attractive";
            ply.charface = 2;
        }
        else if (fnumber == 2f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face3);
            fnumber = 3f;
            f.text = "Savage";
            ply.charface = 3;
        }
        else if (fnumber == 3f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face4);
            fnumber = 4f;
            f.text = "Edgy";
            ply.charface = 4;
        }
        else if (fnumber == 4f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face0);
            fnumber = 0f;
            f.text = "Nice-Guy";
            ply.charface = 0;
        }
    }
    /// <summary>
    /// Backward face ring: 0 wraps to 4 (Edgy), and every other index steps down by one with the
    /// matching texture, label and charface.
    /// </summary>
    void Facel()
    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();

        if (fnumber == 0f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face4);
            fnumber = 4f;
            f.text = "Edgy";
            ply.charface = 4;
        }
        else if (fnumber == 1f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face0);
            fnumber = 0f;
            f.text = "Nice-Guy";
            ply.charface = 0;
        }
        else if (fnumber == 2f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face1);
            fnumber = 1f;
            f.text = "Handsome";
            ply.charface = 1;
        }
        else if (fnumber == 3f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face2);
            fnumber = 2f;
            f.text = "Attractive";
            ply.charface = 2;
        }
        else if (fnumber == 4f)
        {
            GameObject.Find("Face").GetComponent<SkinnedMeshRenderer>().material.SetTexture("_MainTex", face3);
            fnumber = 3f;
            f.text = "Savage";
            ply.charface = 3;
        }
    }

    /// <summary>
    /// Advances the story by one page per click. The first click moves nx to 1 and loads sprite
    /// story_2, because the name uses nx + 1. Pages 1 to 8 each set a sprite and a block of text.
    /// At 9 no sprite is loaded; instead the panel is hidden and the selection music starts. From
    /// then on the outer check fails and further clicks do nothing.
    /// </summary>
    void nxt()
    {
        if (nx < 9)
        {

           nx++;
           if (nx<9)  {
                // Resources.Load returns null when no sprite has this name, which leaves the Image
                // with no sprite.
                stoi.sprite = Resources.Load<Sprite>("story_" + Convert.ToString(nx + 1));
            }

            // The text is picked by the page number after the increment, so the text for page 1
            // appears together with image story_2.
            if (nx == 1)
            {
                sdia.text = "IN THE MIDDLE OF THEIR ADVENTURE, THEY FOUND A MYSTERIOUS OBJECT, LOOKED LIKE A CRYSTAL, \n FIRST THEY TOUGHT THEY MAY BECOME RICH WITH IT, \n BUT THEN IT STARTED SHINING LIKE A SUN, AND SOMETHING LIKE AN EYE APPEARED INSIDE. \n THEY WERE CONFUSED, SCARED BY THE MYSTERY AND FELL INTO \n FEAR...";
            }

            else if (nx == 2)
            {
                sdia.text = "I AM HAND OF THE GOD, \n GIVEN TO HIS PROPHET, \n WITH SECRETS IN THIS POD, \n TOLD TO REBORN AS A BEQUEST. \n THIS WAS VOICE OF THE MYSTERIOUS STONE, CALLED ITSELF 'KOORU STONE'... \n NO ONE WAS ABLE TO SAY SOMETHING, A MIRACLE HAD TO HAPPEN THAT DAY.";
            }

            else if (nx == 3)
            {
                 sdia.text = "THIS HOLY OBJECT CONTAINED A PIECE FROM GOD'S DIGNITY, \n THIS ENERGY SHARED BETWEEN ADVENTURERS DEPENDING ON THEIR WILL POWERS.  \n SWORD WAS EARTH, GLAIVE WAS DARK, SABRE WAS WATER, KATANA WAS FIRE, \n KILIJ WAS WIND, RAPIER WAS LIGHT, LANCE AND SCYTHE WERE HAVING DARKLIGHT... \n DAGGER WAS NONE, NONE BUT ATLEAST HAD POWERS SIMILAR TO OTHERS. \n RULES OF THE CREATION WAS BEING REWRITTEN...  ";
            }

            else if (nx == 4)
            {
                sdia.text = "AFTER THAT, ADVENTURERS WERE IDENTIFYING THEMSELVES DAY BY DAY. \n AND THEY MADE UP THEIR OWN 'GODS' WITH PERSONALITY THEY WANT. \n DAYS GO BY, THEIR PERCEPTION THROUGH LIFE AND EXISTENCE HAS CHANGED. \n THEY WANTED TO RULE THE WORLD WITH THEIR POWER... \n TO BECOME SOMETHING RESPECTED... TO BECOME SOMETHING OUT OF THE WORD ''ORDINARY'', \n AS THEIR FINAL PART OF ADVENTURE. ";
            }

            else if (nx == 5)
            {
                sdia.text = "EVERYTHING WAS LIKE HOW THEY WERE EXPECTING... \n RESPECT, HIGHNESS, DIGNITY, WARRIORS TO GODS. \n EVEN SACRIFICES, SACRIFICES THAT WERE FOR FAKE GODS... \n THE ACT WAS TOTALLY NOT BEING HAND OF GOD, \n THEY PRETEND LIKE GODS SO MUCH THAT THEY BELIEVED THEY ACTUALLY ARE. \n THEIR LIGHT LOOKED LIKE A SUN, YET IT WAS JUST A REFLECTION BY THE MOON.";
            }

            else if (nx == 6)
            {
                sdia.text = "BUT ONE DAY, \n GRUMA, SYMBOL OF DAGGER, QUESTIONED BY HIGH PRIEST OF NINE GODS...  \n 'WHY YOU RESEMBLE NOTHING WHEN OTHER CONTROLS THE WHOLE LIFE AND NATURE?' \n THIS QUESTION PUT GRUMA IN DOUBT, AND HE REPLIED WITH A LIE TO THE PRIEST, \n 'BECAUSE I NEED TO BE COMPLATED, TAKE MY HOLY DAGGER AND COMPLATE ME AS MY RIGHT HAND.'  \n GRUMA HAD SOMETHING IN HIS MIND THAT MAY CHANGE THINGS AROUND.";
            }

            else if (nx == 7)
            {
                sdia.text = "PRIEST WAS SOMEONE WITH STRONG PERSONALITY, \n KOORU STONE'S VIEW OF JUSTICE WAS BASED ON THIS, SO GRADUALLY, POWER STARTED TO POUR INTO GRUMA... \n HE WAS GETTING SO POWERFUL THAT OTHER GODS WERE FADING OUT. \n ALL OTHER 8 USED THEIR WHOLE POWER TO KILL THE PRIEST AND SEAL THE GRUMA.  \n BUT GRUMA WAS ABLE TO PROTECT PRIEST WITH HIS ENHANCED POWERS, \n SO OTHER GODS WERE TRYING TO SEAL GRUMA HOPELESSLY... ";
            }

            else if (nx == 8)
            {
                sdia.text = " IN THE END, 8 GODS SEALED THEMSELVES WITH GRUMA, \n THEIR EXISTENCE WAS GETTING FORGOTTEN DAY BY DAY...THIS WAS CALLED MALEDICTION TOWER \n BECAUSE CHAOS RULED THE WORLD AFTER KOORU STONE GOT INTO \n ENDLESS LOOP OF BEING UNDER PRESSURE FROM POWERS OF IT AND POURING IT AWAY.  \n  ONLY WAY WAS REMOVING IT TOTALLY FROM OUR WORLD,\n EVEN IF THIS THING WAS GOING TO BE CALLED AS THE MALEDICTED ONE, SOMEONE HAS TO... ";
            }
            else if (nx == 9)
            {
                // Scaling to zero hides the story panel but leaves its GameObject active.
                st.localScale = Vector3.zero;
                // Swaps the source's clip for the selection music and restarts playback from the
                // beginning.
                au.clip= Resources.Load<AudioClip>("music_selection");
                au.Play();
            }
        }
    }
}
