/*
 * Drains Task_Slider on a timer each time this component is enabled, then hides the slider and
 * refills it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TaskSlider : MonoBehaviour
{
    public Slider Task_Slider;
    void OnEnable()
    {
        StartCoroutine(delay_Slider());
    }
    IEnumerator delay_Slider()
    {
        while (true)
        {
            // Starting from 1, the 0.05 step every 0.2 seconds reaches 0 after about 20 steps,
            // roughly four seconds.
            Task_Slider.value -= 0.05f;
            yield return new WaitForSeconds(0.2f);
            if (Task_Slider.value == 0)
            {
                Task_Slider.gameObject.SetActive(false);
                // Resetting to 1 lets the next OnEnable start from a full slider.
                Task_Slider.value = 1;
                yield break;
            }
        }
    }
    IEnumerator delayedLevelComplete()
    {
        Gameplay_Script_Handler.gsh.hideAllControls();
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        yield return new WaitForSeconds(5f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug(1);
    }
}
