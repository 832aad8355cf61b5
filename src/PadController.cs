/*
 * On each mouse press on this object, moves Player1 forward along its local Z by one frame's step
 * at 5 units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class PadController : MonoBehaviour
{
    public Button Up;
    private CharacterController ctrl;

    private void Awake()
    {
        this.ctrl = GameObject.Find("Player1").GetComponent<CharacterController>();
    }

    public void OnMouseDown()
    {
        this.ctrl.transform.Translate(0f, 0f, 5f * Time.deltaTime);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
