/*
 * Casts a ray forward from this object each frame and drains the shared task slider while the ray
 * hits something tagged water. When the slider empties, the code hides the slider, disables this
 * component and completes the level after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ValueOfSlider : MonoBehaviour
{

    public float rayDistance;   
    void LateUpdate()
    {
        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(Vector3.forward);


        // The ray reaches rayDistance, as far as the drawn debug ray.
        if (Physics.Raycast(transform.position, fwd, out hit, rayDistance))
        {
            Debug.Log(hit.collider.name);
            if (hit.collider.CompareTag("water"))
            {
                Debug.Log("machartun");
                // The drain is counted per frame, not per second: from 1 it takes 250 hitting
                // frames, about four seconds at 60 frames per second.
                Gameplay_Script_Handler.gsh.taskslider.value -= 0.004f;
                // Zero is exact because the slider clamps; the check then stops, so completion
                // starts once.
                if (Gameplay_Script_Handler.gsh.taskslider.value == 0)
                {
                    Gameplay_Script_Handler.gsh.taskslider.gameObject.SetActive(false);
                    StartCoroutine(delayedLevelComplete());
                    // Disabling the component stops LateUpdate but not the coroutine just started,
                    // which still runs to the end.
                    enabled = false;
                }
            }
            
        }
        Debug.DrawRay(transform.position, fwd * rayDistance, Color.red);
    }
    IEnumerator delayedLevelComplete()
    {
        Gameplay_Script_Handler.gsh.hideAllControls();
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        Gameplay_Script_Handler.gsh.sprayWater.SetActive(false);
        yield return new WaitForSeconds(1f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug(1);

    }
}
