/*
 * Shows VacuumButton when a Player-tagged collider enters; nothing here hides it again.
 */
using UnityEngine;

public class VaccumOnOff : MonoBehaviour
{
    public GameObject VacuumButton;
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            VacuumButton.SetActive(true);
        }
    }
}
