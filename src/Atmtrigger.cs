/*
 * When the player enters this trigger it shows the ATM panel, then half a second later turns off
 * this object's BoxCollider so the trigger stops firing and hides the arrow, and six seconds after
 * that hides the stars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Atmtrigger : MonoBehaviour
{
    public GameObject atmpanel;
    public GameObject arrow;
    public GameObject stars;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            atmpanel.SetActive(true);
            StartCoroutine(AutoAction());
        }
    }

    IEnumerator AutoAction()
    {
        yield return new WaitForSeconds(0.5f);

        gameObject.GetComponent<BoxCollider>().enabled = false;
        arrow.SetActive(false);
        yield return new WaitForSeconds(6);
        stars.SetActive(false);
    }

    IEnumerator delayedBoxOff()
    {
        yield return new WaitForSeconds(6f);
        atmpanel.SetActive(false);
    }
}
