/*
 * Moves the player from walking into the car when the third-person character touches this trigger.
 * On entry it starts a fade to black on the shared Gameplay_Script_Handler.gsh. Two seconds later
 * it either hands control to the car or reloads third-person controls, depending on two inspector
 * flags. The car switch depends on the saved level number and enables the car controller, cameras,
 * map and level-complete trigger through the same shared handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerEntering_Car : MonoBehaviour
{
    public bool enableCarControls;
    public bool enableThirdPersonControl;

    private void OnTriggerEnter(Collider col)
    {
        // Only colliders whose object carries the Invector third-person controller count; other
        // bodies passing through the trigger are ignored.
        if (col.transform.GetComponent<Invector.CharacterController.vThirdPersonController>())
        {
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            // If both flags are set, the car branch wins and third-person controls are not loaded.
            if (enableCarControls)
            {
                StartCoroutine(delayedEnableCarControls());

            }
            else if (enableThirdPersonControl)
            {
                StartCoroutine(delayedEnableThirdPersonControls());
            }

        }

    }
    IEnumerator delayedEnableCarControls()
    {
        // Waits two seconds after the fade was started before touching any control state.
        yield return new WaitForSeconds(2);
        // Levels 3, 4 and 6 hide the male character and show gp_2, while level 5 and the default
        // branch hide the casual lady model instead.
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 3 ||
            Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 4 ||
            Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 6)
        {
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<Rigidbody>().isKinematic = false;
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.gp_2.SetActive(true);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_Man.SetActive(false);
            Gameplay_Script_Handler.gsh.playerCarEnter.SetActive(false);
            Gameplay_Script_Handler.gsh.enableLevelCompleteTrigger();
            Gameplay_Script_Handler.gsh.loadCarControls();
            Gameplay_Script_Handler.gsh.Car_map.SetActive(true);
        }
        else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 5)
        {
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            // Turning the vehicle camera off and straight back on makes Unity run OnDisable and
            // then OnEnable on its components.
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(false);

            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<Rigidbody>().isKinematic = false;
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_Casual_lady.SetActive(false);
            Gameplay_Script_Handler.gsh.playerCarEnter.SetActive(false);
            Gameplay_Script_Handler.gsh.enableLevelCompleteTrigger();
            Gameplay_Script_Handler.gsh.Car_map.SetActive(true);
            Gameplay_Script_Handler.gsh.loadCarControls();

        }
        else
        {
            // The default branch leaves the rigidbody's kinematic flag and the car map as they
            // are.
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_Casual_lady.SetActive(false);
            Gameplay_Script_Handler.gsh.playerCarEnter.SetActive(false);
            Gameplay_Script_Handler.gsh.enableLevelCompleteTrigger();
            Gameplay_Script_Handler.gsh.loadCarControls();
        }

    }
    IEnumerator delayedEnableThirdPersonControls()
    {
        yield return new WaitForSeconds(2);
        Gameplay_Script_Handler.gsh.loadThirdPersonControls();
    }
}
