/*
 * Spins this object 0.25 degrees per second around Y, and loads scene sc additively when Enter is
 * pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        base.transform.Rotate(0f, 0.25f * Time.deltaTime, 0f);
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene("sc", LoadSceneMode.Additive);
        }
    }
}
