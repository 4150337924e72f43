using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed task: the slider drains on its own each frame. At zero the task ends and the
/// level-complete dialogue runs.
/// </summary>
public class guitarplaying : MonoBehaviour
{
    public GameObject fadeToBlack;
    public GameObject ploughing_anim;
    public GameObject vaccum_hand;


    private void LateUpdate()
    {
        // About 0.0009 is taken per frame, so the time is frame-rate dependent. From 1 it takes
        // about 1111 frames, roughly 18.5s at 60 fps.
        Gameplay_Script_Handler.gsh.taskslider.value -= .0009f;
        // Exact zero works only if the slider clamps at its minimum of 0. The task then stops, so
        // its end runs once.
        if (Gameplay_Script_Handler.gsh.taskslider.value == 0)
        {
            Gameplay_Script_Handler.gsh.taskslider.gameObject.SetActive(false);
            StartCoroutine(DelayedGuitarEnd());
            enabled = false;
        }
    }

    private IEnumerator DelayedGuitarEnd()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(initFadeToBlack(1));
        yield return new WaitForSeconds(1f);
        Gameplay_Script_Handler.gsh.vaccumbutton.SetActive(false);
        fadeToBlack.SetActive(false);
        ploughing_anim.SetActive(false);
        // The slider is shown again, but the task has stopped, so it neither drains nor ends again.
        Gameplay_Script_Handler.gsh.taskslider.gameObject.SetActive(true);
        Gameplay_Script_Handler.gsh.thirdPersonControl
            .transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        Gameplay_Script_Handler.gsh.level_complete_dailoug(.5f);
    }

    public IEnumerator initFadeToBlack(float animSpeed)
    {
        if (animSpeed == 1)
        {
            fadeToBlack.SetActive(true);

            yield return new WaitForSeconds(2f);
            StartCoroutine(initFadeToBlack(-1));
        }
    }
}
