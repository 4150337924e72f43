/*
 * Shows the vacuum button when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class WaterBtnOnOFF : MonoBehaviour
{
    public GameObject VacuumButton;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            VacuumButton.SetActive(true);
        }
    }
}
