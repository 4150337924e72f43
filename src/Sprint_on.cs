/*
 * Hides the sprint button while a Player-tagged collider stays inside this trigger and shows it
 * again when it leaves.
 */
using UnityEngine;

public class Sprint_on : MonoBehaviour
{
    public GameObject Sprint_btn;
    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            Sprint_btn.SetActive(false);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Sprint_btn.SetActive(true);
        }
    }
}
