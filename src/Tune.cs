/*
 * A graphics menu with three settings: texture quality, view distance and detail objects. Each is
 * kept as an int (grap 1–3, dis 1–2, det 1–2) and shown on a label. Each button handler applies
 * its setting straight to Unity state and records the choice. load replays the stored values
 * through the same handlers, then hides the loading screen. mor toggles the second menu page, and
 * donen hides this menu by scaling it to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tune : MonoBehaviour {


    /// <summary>
    /// The defaults 3, 2 and 2 are the NORMAL texture, NORMAL distance and detail ON choices.
    /// </summary>
    public int grap = 3;
    public int dis = 2;
    public int det = 2;


    Button g_lower;
    Button g_low;
    Button g_norm;
    Button d_near;
    Button d_norm;
    Button e_off;
    Button e_on;
    Button more;
    Button done;
    Text texture;
    Text clippings;
    Text etcs;
    Transform menu2;


    private void Awake()
    {
        menu2 = GameObject.Find("TUNE_MENU2").transform;
        g_lower = GameObject.Find("GRAPH_LOWER").GetComponent<Button>();
        g_low = GameObject.Find("GRAPH_LOW").GetComponent<Button>();
        g_norm = GameObject.Find("GRAPH_NORM").GetComponent<Button>();
        d_near = GameObject.Find("GRAPH_D_NEAR").GetComponent<Button>();
        d_norm = GameObject.Find("GRAPH_D_NORMAL").GetComponent<Button>();
        e_off = GameObject.Find("GRAPH_E_OFF").GetComponent<Button>();
        e_on = GameObject.Find("GRAPH_E_ON").GetComponent<Button>();
        more = GameObject.Find("TUNE_MORE").GetComponent<Button>();
        done = GameObject.Find("TUNE_DONE").GetComponent<Button>();



        g_lower.onClick.AddListener(glower);
        g_low.onClick.AddListener(glow);
        g_norm.onClick.AddListener(gnorm);
        d_near.onClick.AddListener(dnear);
        d_norm.onClick.AddListener(dnorm);
        e_off.onClick.AddListener(eoff);
        e_on.onClick.AddListener(eon);
        more.onClick.AddListener(mor);
        done.onClick.AddListener(donen);

        texture = GameObject.Find("grptext_currency").GetComponent<Text>();
        clippings = GameObject.Find("grp_d_text_currency").GetComponent<Text>();
        etcs = GameObject.Find("grp_e_text_currency").GetComponent<Text>();


    }










    void glower()
    {
        // Unity then drops two mip levels from every texture, so a 1024-pixel texture is used at
        // 256. The value 1 in glow halves it, and 0 uses full size.
        QualitySettings.masterTextureLimit = 2;
        grap = 1;

       
        texture.text = "LOWER";

    }

    void glow()
    {
        QualitySettings.masterTextureLimit = 1;
        grap = 2;

       
        texture.text = "LOW";

    }

    void gnorm()
    {
        QualitySettings.masterTextureLimit = 0;
        grap = 3;

      
        texture.text = "NORMAL";
    }


    void dnear()
    {
        // The camera draws only to 50 units, and the fog object is halved to match. dnorm restores
        // 100 and full scale.
        GameObject.Find("DynamicCAM").GetComponent<Camera>().farClipPlane = 50;
        GameObject.Find("Player_Fog").transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        dis = 1;

      

        clippings.text = "NEAR";
    }

    void dnorm()
    {
        GameObject.Find("DynamicCAM").GetComponent<Camera>().farClipPlane = 100;
        GameObject.Find("Player_Fog").transform.localScale = new Vector3(1f, 1f, 1f);
        dis = 2;


        clippings.text = "NORMAL";
    }


    void eoff()
    {

        // FindGameObjectsWithTag returns only active objects, so detail objects that are inactive
        // now keep their renderer state. Tagged objects without a Renderer are skipped.
        var gameObjects = GameObject.FindGameObjectsWithTag("detail");
        for (var i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i].GetComponent<Renderer>()!=null)
            {
                gameObjects[i].GetComponent<Renderer>().enabled = false;
            }
        }

        det = 1;

        etcs.text = "OFF";
    }

    void eon()
    {
        var gameObjects = GameObject.FindGameObjectsWithTag("detail");
        for (var i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i].GetComponent<Renderer>() != null)
            {
                gameObjects[i].GetComponent<Renderer>().enabled = true;
            }
        }
        det = 2;


        etcs.text = "ON";

    }






    void mor()
    {
        // Any scale other than zero counts as open, so the first click hides a page that started
        // visible.
        if (menu2.localScale == new Vector3(0,0,0))
        {
            menu2.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            menu2.localScale = new Vector3(0, 0, 0);
        }
    }

    void donen()
    {

        transform.localScale = new Vector3(0, 0, 0);
    }




    /// <summary>
    /// Values outside the listed ranges match no branch and leave that setting as it is. Since the
    /// fields are public, they can be set before this call to restore saved choices.
    /// </summary>
    public void load()
    {

        if (grap == 1)
        {
            glower();
        }
        else if (grap == 2)
        {
            glow();
        }
        else if (grap == 3)
        {
            gnorm();
        }


        if (dis == 1)
        {
            dnear();
        }
        else if (dis == 2)
        {
            dnorm();
        }


        if (det == 1)
        {
            eoff();
        }
        else if (det == 2)
        {
            eon();
        }

        // The loading screen is hidden only after all three settings are applied.
        GameObject.Find("LOADING_SCREEN").transform.localScale = new Vector3(0, 0, 0);


    }



}
