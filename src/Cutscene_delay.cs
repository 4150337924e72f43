/*
 * Hides its own GameObject Time seconds after each enable, so reactivating it restarts the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cutscene_delay : MonoBehaviour
{
    public float Time ;
    private void OnEnable()
    {
        StartCoroutine(Dialoge_Delay());
    }
    IEnumerator Dialoge_Delay() {
        yield return new WaitForSeconds(Time);
        transform.gameObject.SetActive(false);
    }
}
