/*
 * Pickupsit runs a timed swap. After 1.2 seconds the pickup object hides, 0.2 seconds later the
 * drop object appears, and half a second after that this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class babypickuptrigger : MonoBehaviour
{
    public GameObject baby_pickup;
    public GameObject baby_drop;
    public void Pickupsit()
    {
        StartCoroutine(babypickup());
    }

    IEnumerator babypickup()
    {
        yield return new WaitForSeconds(1.2f);
        baby_pickup.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        baby_drop.SetActive(true);
        yield return new WaitForSeconds(.5f);
        Destroy(this.gameObject);
    }
}
