/*
 * Starts the shutter animation by enabling its Animator when a Player-tagged object enters. The
 * coroutine delayedBoxOff turns that Animator off again after six seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class shutterup : MonoBehaviour
{
    public GameObject shutter;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            shutter.GetComponent<Animator>().enabled = true;
        }
    }
    IEnumerator delayedBoxOff()
    {
        yield return new WaitForSeconds(6f);

        shutter.GetComponent<Animator>().enabled = false;
    }
}
