/*
 * Any collider entering, whatever its tag, disables this object's BoxCollider 2 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyPlantTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    { 
        // Each entry starts its own coroutine, and later ones only disable it again.
        StartCoroutine(DelayPlanting());
    }

    IEnumerator DelayPlanting(){
        yield return new WaitForSeconds(2f);
        GetComponent<BoxCollider>().enabled=false;
        yield return new WaitForSeconds(0.2f);
    }
}
