/*
 * Drives a vehicle selection screen in which a camera slides along Z to the shown vehicle, and the
 * arrow buttons, lock panel and stats follow the shown index. Unlock state is kept in PlayerPrefs
 * under "Car" plus the index, and coins are spent through the store singleton. Selecting a car
 * opens its color picker on the first press and sets a color key. A later press saves selectedCar
 * and loads the next scene after a delay. initializeData also picks city or mountain scenery and
 * skybox from the saved level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicleSelection_Handler : MonoBehaviour
{
    /// <summary>
    /// Index of the vehicle on screen. It indexes cameraLookAt_ZAxis, vehicleStats, vehicleRev and
    /// colorPicker alike, so those arrays must line up.
    /// </summary>
    public int shownId;

    /// <summary>
    /// One camera Z position per vehicle. Its length sets the last index.
    /// </summary>
    public float[] cameraLookAt_ZAxis;
    public GameObject rightButton, leftButton, vehicleSelection_Cam, selectButton, carLocked, unlockButton, insufficientCoins, videoCoins, unlockCarsOnly, coinBar, vehicleSelectionObject;
    public bool showStats, inColorPicker;
    public GameObject[] vehicleStats, colorPicker, vehicleRev;
    public GameObject mountains, City;
    public int selectedLevel_Prefs;
    public Material citySkybox, MountainSkybox;

    public void initializeData()
    {
        ConsoliGSSUtills.hideBanner();

        leftRight_Button_Activity();

        // Falls back to level 1 when no level is saved. Levels 6, 7, 9 and 10 get the city; every
        // other value gets the mountains.
        selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
        if (selectedLevel_Prefs == 6 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 10)
        {
            City.SetActive(true);
            mountains.SetActive(false);
            RenderSettings.skybox = citySkybox;
        }
        else
        {
            mountains.SetActive(true);
            City.SetActive(false);
            RenderSettings.skybox = MountainSkybox;
        }
    }

    /// <summary>
    /// Refreshes the controls for shownId. Index 0 is shown unlocked and selectable without reading
    /// PlayerPrefs; other indexes go through checkCarUnlock.
    /// </summary>
    void leftRight_Button_Activity()
    {
        if (shownId == 0)
        {
            leftButton.SetActive(false);
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }

        // With five Z positions, for example, index 4 hides the right button.
        if (shownId == (cameraLookAt_ZAxis.Length - 1))
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }

        if (showStats)
        {
            showVehicleStats(shownId);
        }

        if (shownId != 0)
        {
            checkCarUnlock();
        }
    }

    void checkCarUnlock()
    {
        // A car with no saved key reads as 0 and counts as locked until unlockCar writes 1.
        if (PlayerPrefs.GetInt("Car" + shownId, 0) == 0)
        {
            carLocked.SetActive(true);
            unlockButton.SetActive(true);
            selectButton.SetActive(false);
            // The first child of the lock panel shows the store price for this index.
            carLocked.transform.GetChild(0).GetComponent<Text>().text = MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId).ToString();
        }
        else
        {
            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
        }
    }

    void showVehicleStats(int vehicleId)
    {
        // Every stat panel is hidden before the one for vehicleId is shown, so one stays visible.
        for (int i = 0; i < vehicleStats.Length; i++)
        {
            vehicleStats[i].SetActive(false);
        }

        vehicleStats[vehicleId].SetActive(true);

    }

    public void unlockCar()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }


        // With 1000 coins and a cost of 600, for example, 400 coins remain and the car's key is
        // saved as 1. With fewer coins nothing is spent and the shortfall panel opens.
        if (MyStoreHandler.myStoreInstance.getTotalCoins() >= MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId))
        {


            MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() - MyStoreHandler.myStoreInstance.returnCostOfProduct(shownId));

            carLocked.SetActive(false);
            selectButton.SetActive(true);
            unlockButton.SetActive(false);
            PlayerPrefs.SetInt("Car" + shownId, 1);

        }
        else
        {
            insufficientCoins.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the click and closes the shortfall panel, the same as notOpenStore.
    /// </summary>
    public void openStore()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        insufficientCoins.SetActive(false);
    }

    public void notOpenStore()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        insufficientCoins.SetActive(false);
    }

    public void SelectionButtonEvent(string temp)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // The current rev sound is turned off before the index moves, and the new vehicle's sound
        // is turned on at the end. Any other string turns the same sound off and on again.
        vehicleRev[shownId].GetComponent<AudioSource>().enabled = false;

        if (temp.Equals("Left"))
        {
            // The index is not bounds-checked here. The arrow buttons are hidden at either end,
            // which keeps it inside the arrays.
            shownId -= 1;
            leftRight_Button_Activity();
            // iTween moves the camera over two seconds to the new Z and keeps X and Y.
            iTween.MoveTo(vehicleSelection_Cam, new Vector3(vehicleSelection_Cam.transform.position.x,
                                vehicleSelection_Cam.transform.position.y,
                                cameraLookAt_ZAxis[shownId]), 2);
        }
        else if (temp.Equals("Right"))
        {
            shownId += 1;
            leftRight_Button_Activity();
            iTween.MoveTo(vehicleSelection_Cam, new Vector3(vehicleSelection_Cam.transform.position.x,
                                vehicleSelection_Cam.transform.position.y,
                                cameraLookAt_ZAxis[shownId]), 2);
        }

        vehicleRev[shownId].GetComponent<AudioSource>().enabled = true;
    }

    public void backVehicleSelection()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        vehicleSelectionObject.SetActive(false);
    }

    public void selectCurrentCar()
    {
        // On the first press for a car, the color picker opens, navigation and coin UI hide, and
        // the color key is set, so the next press selects the car.
        if (PlayerPrefs.GetInt("Car" + shownId + " Color", 0) == 1)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            PlayerPrefs.SetInt("selectedCar", shownId);
            // The coroutine hides the select button at once, so it cannot be pressed again during
            // the two-second wait.
            StartCoroutine(delayedSceneStart());
        }
        else
        {
            inColorPicker = true;
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            videoCoins.SetActive(false);
            unlockCarsOnly.SetActive(false);
            coinBar.SetActive(false);
            selectButton.SetActive(true);
            colorPicker[shownId].SetActive(true);
            PlayerPrefs.SetInt("Car" + shownId + " Color", 1);
        }

    }

    IEnumerator delayedSceneStart()
    {
        selectButton.SetActive(false);

        yield return new WaitForSeconds(2f);

        Menus_Script_Handler.msh.loadingScreenObject.SetActive(true);

        // Loads the scene at build index 2.
        SceneManager.LoadScene(2);
    }

}
