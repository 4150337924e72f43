/*
 * Deactivates its own GameObject 5 s after each enable, and reactivating restarts the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dialogedelay : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(Dialoge_Delay());
    }
    IEnumerator Dialoge_Delay() {
        yield return new WaitForSeconds(5f);
        transform.gameObject.SetActive(false);
    }
}
