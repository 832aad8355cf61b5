/*
 * Holds the swing pad's state: hit is true while a pointer is held down, and comb sets combo for
 * 1.5 seconds. CombineStart and Combinator read and reset these flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class PadHit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public bool hit;
    public bool combo;

    public void OnPointerDown(PointerEventData eventData)
    {
        this.hit = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.hit = false;
    }

    public void comb()
    {
        base.StartCoroutine(this.combine());
    }

    private IEnumerator combine()
    {
        this.combo = true;
        yield return new WaitForSeconds(1.5f);
        this.combo = false;
    }
}
