/*
 * When a Player-tagged object enters, the shared third-person control object is switched off and
 * the water spray is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WaterTrigger : MonoBehaviour
{

    public GameObject SprayWater;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Gameplay_Script_Handler.gsh.thirdPersonControl.SetActive(false);
            SprayWater.SetActive(true);
        }

    }
   
}
