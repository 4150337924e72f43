/*
 * Turns on the particle object when a Player-tagged object enters.
 */
using UnityEngine;

public class partical : MonoBehaviour
{

    public GameObject particals;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            particals.SetActive(true);

        }
    }

}
