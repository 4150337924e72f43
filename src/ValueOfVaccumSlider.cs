/*
 * Watches the shared task slider and, once it reaches zero, hides the slider and the vacuum button
 * and runs a delayed end step. That step fades to black, moves a chain of three vacuum triggers
 * one step forward and lets the third-person joystick move again. The component turns itself off
 * while the step runs and back on when it ends.
 */
using System.Collections;
using UnityEngine;

public class ValueOfVaccumSlider : MonoBehaviour
{
    public GameObject fadeToBlack;
    public GameObject ploughing_anim;
    public GameObject vaccum_trigger1;
    public GameObject vaccum_trigger2;
    public GameObject vaccum_trigger3;
    public GameObject vaccum_hand;
    public GameObject nexttrigger;

    private void Start()
    {
    }

    private void LateUpdate()
    {
        // The check pauses while a run is under way, so one zero moves the chain one step.
        if (Gameplay_Script_Handler.gsh.taskslider.value == 0)
        {
            Gameplay_Script_Handler.gsh.taskslider.gameObject.SetActive(false);
            Gameplay_Script_Handler.gsh.vaccumbutton.SetActive(false);
            StartCoroutine(DelayedVacuumEnd());
            enabled = false;
        }
    }

    private IEnumerator DelayedVacuumEnd()
    {
        yield return new WaitForSeconds(1f);
        // fadeToBlack is switched off after the next one-second wait, while initFadeToBlack is
        // still in its two-second wait.
        StartCoroutine(initFadeToBlack(1f));
        yield return new WaitForSeconds(1f);
        fadeToBlack.SetActive(false);
        ploughing_anim.SetActive(false);
        // Only the first active trigger in the order 1, 2, 3 moves on. The first step leaves the
        // slider hidden; the later two show it again.
        if (vaccum_trigger1.activeSelf)
        {
            vaccum_trigger1.SetActive(false);
            vaccum_trigger2.SetActive(true);
            Gameplay_Script_Handler.gsh.thirdPersonControl
                .transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        }
        else if (vaccum_trigger2.activeSelf)
        {
            Gameplay_Script_Handler.gsh.taskslider.gameObject.SetActive(true);
            vaccum_trigger2.SetActive(false);
            vaccum_trigger3.SetActive(true);
            Gameplay_Script_Handler.gsh.thirdPersonControl
                .transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        }
        else if (vaccum_trigger3.activeSelf)
        {
            Gameplay_Script_Handler.gsh.taskslider.gameObject.SetActive(true);
            vaccum_trigger3.SetActive(false);
            nexttrigger.SetActive(true);
            Gameplay_Script_Handler.gsh.thirdPersonControl
                .transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        }
        // Turning the component back on restarts the zero check in LateUpdate for the next
        // trigger's task.
        enabled = true;

        Debug.Log("ender");
    }

    public IEnumerator initFadeToBlack(float animSpeed)
    {
        // Any other value, such as the -1 of the call it makes to itself, skips the block and ends
        // at once.
        if (animSpeed == 1)
        {
            fadeToBlack.SetActive(true);

            yield return new WaitForSeconds(2f);
            StartCoroutine(initFadeToBlack(-1));
        }
    }
}
