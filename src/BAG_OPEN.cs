/*
 * Toggles the inventory panel from a button click, using localScale 0 or 1 as the open state, and
 * plays a click sound through the PlayerVoice audio source.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BAG_OPEN : MonoBehaviour
{
    Button openbag;

    Transform Inv;

    public AudioClip tap; //버튼 클릭음
    AudioSource asource; // 오디오 소스

    private void Awake()
    {
        asource = GameObject.Find("PlayerVoice").GetComponent<AudioSource>();
        openbag = this.gameObject.GetComponent<Button>();
        // The handler and panel are set up in Awake, so the named objects must exist at that
        // point.
        openbag.onClick.AddListener(open);
        Inv = GameObject.Find("INVENTORY_Panel").transform;
    }

    void open() //가방 버튼 동작
    {
        asource.clip = tap;
        asource.Play(); //버튼 클릭음 재생

        // Opening hides the settings menu and map list, and closing shows the map list again, so
        // inventory and map are not visible together. A scale that is neither exactly 0 nor 1
        // matches neither branch.
        if (Inv.transform.localScale == new Vector3(0, 0, 0))
        {
            GameObject.Find("SETTING_MENU").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("MAP_LIST").transform.localScale = new Vector3(0f, 0f, 0f);
            Inv.transform.localScale = new Vector3(1, 1, 1);

            //인벤토리 가방과 지도는 공존하지 않는다.
        }

        else if (Inv.transform.localScale == new Vector3(1, 1, 1))
        {
            GameObject.Find("MAP_LIST").transform.localScale = new Vector3(1f, 1f, 1f);
            Inv.transform.localScale = new Vector3(0, 0, 0);
        }

        // The skill panel is closed on every click, whether the inventory opened or closed.
        if (GameObject.Find("SKILL_Panel").transform.localScale == new Vector3(1, 1, 1))
        {
            GameObject.Find("SKILL_Panel").transform.localScale = new Vector3(0, 0, 0);
        }
    }
}
