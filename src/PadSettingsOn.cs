/*
 * Runs the settings menu. A tap on this control toggles SETTING_MENU, hiding the inventory and map
 * list when it opens and bringing the map list back when it closes. The back, tune and teleport
 * buttons wired in Awake close the menu, swap to the tune panel, or reload scene sc. Panels are
 * shown and hidden by scaling them to 1 or 0, and setting records whether the menu is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PadSettingsOn : MonoBehaviour, IPointerUpHandler, IEventSystemHandler
{
    private Button tuneButton;
    public AudioClip tap;
    private AudioSource asource;
    private bool setting;

    private void Awake()
    {
        this.asource = GameObject.Find("PlayerVoice").GetComponent<AudioSource>();
        Button backButton = GameObject.Find("GAME_BACK").GetComponent<Button>();
        backButton.onClick.AddListener(this.close);
        Button teleButton = GameObject.Find("GAME_TELE").GetComponent<Button>();
        teleButton.onClick.AddListener(this.telep);
        this.tuneButton = GameObject.Find("GAME_TUNE").GetComponent<Button>();
        this.tuneButton.onClick.AddListener(this.tunes);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.asource.clip = this.tap;
        this.asource.Play();
        if (!this.setting)
        {
            GameObject.Find("INVENTORY_Panel").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("MAP_LIST").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("SETTING_MENU").transform.localScale = new Vector3(1f, 1f, 1f);
            this.setting = true;
            return;
        }
        GameObject.Find("MAP_LIST").transform.localScale = new Vector3(1f, 1f, 1f);
        GameObject.Find("SETTING_MENU").transform.localScale = new Vector3(0f, 0f, 0f);
        this.setting = false;
    }

    private void close()
    {
        this.asource.clip = this.tap;
        this.asource.Play();
        GameObject.Find("SETTING_MENU").transform.localScale = new Vector3(0f, 0f, 0f);
        this.setting = false;
    }

    private void tunes()
    {
        GameObject.Find("SETTING_MENU").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("TUNE_Panel").transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void telep()
    {
        GameObject.Find("SETTING_MENU").transform.localScale = new Vector3(0f, 0f, 0f);
        this.setting = false;
        GameObject.Find("LOADING_SCREEN").transform.localScale = new Vector3(1f, 1f, 1f);
        // Player1 gets Immun before sc loads in single mode, which replaces the loaded scenes; a
        // press on the walk pad clears Immun.
        GameObject.Find("Player1").GetComponent<MovementController>().Immun = true;
        SceneManager.LoadScene("sc");
    }
}
