/*
 * Drives the Animator on this trigger's parent door. A player entering sets one of two bools,
 * chosen by PositiveSide. Any collider leaving, not only the player, starts a coroutine that
 * clears the same bool one second later and resets this object's rotation 2.1 seconds after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutomaticDoorOpen : MonoBehaviour
{

    public bool PositiveSide;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The Animator is switched on here before the bool is set, so a disabled Animator
            // starts running on first entry.
            transform.parent.gameObject.GetComponent<Animator>().enabled = true;
            if (PositiveSide)
            {
                print("boy triggered");
                transform.parent.gameObject.GetComponent<Animator>().SetBool("doorOpen", true);
            }
            else
            {
                transform.parent.gameObject.GetComponent<Animator>().SetBool("doorOpenOther", true);
            }
        }
    }


    private void OnTriggerExit(Collider other)
    {
        StartCoroutine(backanim());
    }

    IEnumerator backanim()
    {
        yield return new WaitForSeconds(1);
        if (PositiveSide)
        {
            transform.parent.gameObject.GetComponent<Animator>().SetBool("doorOpen", false);
        }
        else
        {
            transform.parent.gameObject.GetComponent<Animator>().SetBool("doorOpenOther", false);
        }
        yield return new WaitForSeconds(2.1f);
        // This resets the world rotation of this trigger object, not of the parent door.
        transform.rotation = Quaternion.identity;
    }
}
