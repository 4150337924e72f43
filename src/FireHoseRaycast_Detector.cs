/*
 * Casts a ray each frame from this transform along its forward axis, up to rayDistance. While it
 * hits a collider tagged Fire, the shared fireSlider on Gameplay_Script_Handler.gsh drops by 0.001
 * per frame. At 0 the slider is hidden, and when selectedLevel_Prefs is 2 the level-complete
 * sequence starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireHoseRaycast_Detector : MonoBehaviour
{
    public float rayDistance;

    void LateUpdate()
    {
        RaycastHit hit;
        Vector3 forward = transform.TransformDirection(Vector3.forward);

        // The ray reaches rayDistance, as far as the drawn debug ray.
        if (Physics.Raycast(transform.position, forward, out hit, rayDistance))
        {
            Debug.Log(hit.collider.name);
            if (hit.collider.CompareTag("Fire"))
            {
                // The drop is per frame, not per second, so from 1 it takes 1000 frames on target.
                Gameplay_Script_Handler.gsh.fireSlider.value -= 0.001f;
                // The exact comparison can match because Slider clamps its value to its minimum,
                // when that minimum is 0.
                if (Gameplay_Script_Handler.gsh.fireSlider.value == 0)
                {

                    Gameplay_Script_Handler.gsh.fireSlider.gameObject.SetActive(false);
                    // Level completion follows only when selectedLevel_Prefs is 2, 2 s after the
                    // controls are hidden.
                    if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 2)
                    {
                        StartCoroutine(delayedLevelComplete());
                        // Disabling stops LateUpdate so the coroutine starts once; a started
                        // coroutine keeps running on a disabled component.
                        enabled = false;
                    }
                    
                }
            }
        }

        Debug.DrawRay(transform.position, forward * rayDistance, Color.red);
    }

    IEnumerator delayedLevelComplete(){
        Gameplay_Script_Handler.gsh.hideAllControls();
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        Gameplay_Script_Handler.gsh.sprayWater.SetActive(false);
        yield return new WaitForSeconds(2f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug(1);
    }
}
