/*
 * Shows the footprints at Start. When a Player-tagged object enters, it hides the yellow trigger
 * and the plants in hand, then after half a second hides the footprints and shows the next
 * trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pianoplay : MonoBehaviour
{
    public GameObject pianopanel;
    public GameObject pianotrigger;
    public GameObject thirdpersoncontrol;
    public GameObject completepanel;
    public GameObject Nexttrigger;
    public GameObject triggeryellow;
    public GameObject Plantsinhand;
    public GameObject Footprints; 
    // Start is called before the first frame update
    void Start()
    {
        Footprints.SetActive(true);
    }

   

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(delayedBoxOff());
        }
    }
    /// <summary>
    /// Runs once for each player entry, because nothing here turns this trigger off.
    /// </summary>
    IEnumerator delayedBoxOff()
    {
        triggeryellow.SetActive(false);
        Plantsinhand.SetActive(false);
        yield return new WaitForSeconds(.5f);
        Footprints.SetActive(false);
        Nexttrigger.SetActive(true);
        yield return new WaitForSeconds(1f);
    }

}
