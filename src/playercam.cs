using System.Collections;
using UnityEngine;

/// <summary>
/// The player's camera, on DynamicCAM. While a camera pad is held it turns FocusPoint about y by
/// the Mouse X axis times the player's Sense; shake jolts the camera on a heavy hit. After the walk
/// each frame, FocusPoint, which holds the camera, is put back over the player at the height above
/// him that it had, so the camera follows him.
/// </summary>
public class playercam : MonoBehaviour
{
    MovementController ply;
    MoveCamera pad;
    Transform focus;
    float height;

    void Awake()
    {
        ply = GameObject.Find("Player1").GetComponent<MovementController>();
        pad = FindObjectOfType<MoveCamera>();
        focus = GameObject.Find("FocusPoint").transform;
        height = focus.position.y - ply.transform.position.y;
    }

    void Update()
    {
        if (pad.caming)
        {
            focus.Rotate(0f, Input.GetAxis("Mouse X") * ply.Sense, 0f);
        }
    }

    void LateUpdate()
    {
        Vector3 p = ply.transform.position;
        focus.position = new Vector3(p.x, p.y + height, p.z);
    }

    /// <summary>
    /// Jolts the camera and puts it back where it was, as hitshake does for the model.
    /// </summary>
    public IEnumerator shake()
    {
        transform.Translate(0.1f, 0.1f, 0f);
        yield return new WaitForSeconds(0.05f);
        transform.Translate(-0.1f, -0.1f, 0f);
    }
}
