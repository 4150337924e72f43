/*
 * Runs a task trigger that a car or a walking character can complete. A car, with an
 * RCC_CarControllerV3 on the collider or its root, fills a progress bar while inside. When the bar
 * is full, a final spot marks the level complete; other spots report the task to
 * Gameplay_Script_Handler.gsh, enable the next trigger and turn this one off. A third-person
 * character reports the task at once and, on non-final spots, hands over after the cutscene times
 * elapse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelTaskHandler : MonoBehaviour {
  public Image imageParent;
  public Image imageFiller;

  public bool inParkingSpot;

  public bool levelCompleted;
  public bool finalSpot;
  public GameObject spawnNextTrigger;
  public GameObject OnFireObject;
  public GameObject[] CutScenes;
  public float[] Cutscenes_time;
  public bool IncreasedTaskCheck;
  public GameObject IncreasedTask;

  public static LevelTaskHandler gsh;
  /// <summary>
  /// The static gsh points at whichever instance ran Start last, and the bar images come from
  /// Gameplay_Script_Handler, so all triggers drive the same bar.
  /// </summary>
  void Start() {
    gsh = this;
    imageParent = Gameplay_Script_Handler.gsh.imageParent;
    imageFiller = Gameplay_Script_Handler.gsh.imageFiller;
  }

  IEnumerator delayedUpdateHandler() {
    // Each pass adds 0.005, waits 0.01 seconds and starts a fresh copy of itself, so an empty bar
    // takes 200 steps, at least 2 seconds, to fill while the car is held kinematic. Image clamps
    // fillAmount to 0–1, so the last step lands on exactly 1.
    if (imageFiller.fillAmount < 1 && inParkingSpot && !levelCompleted) {
      imageFiller.fillAmount += 0.005f;
      yield return new WaitForSeconds(0.01f);
      StartCoroutine(delayedUpdateHandler());
      Gameplay_Script_Handler.gsh.playerCar.GetComponent<Rigidbody>()
          .isKinematic = true;
      Debug.Log("LOOP1");
    }

    if (imageFiller.fillAmount == 1 && finalSpot && inParkingSpot &&
        !levelCompleted) {
      imageFiller.fillAmount = 0;
      imageParent.gameObject.SetActive(false);
      imageFiller.gameObject.SetActive(false);
      StopCoroutine(delayedUpdateHandler());
      StartCoroutine(delayedLevelComplete());
      Debug.Log("LOOP2");
    }

    else if (imageFiller.fillAmount == 1 && finalSpot && inParkingSpot &&
             !levelCompleted) {
      imageFiller.fillAmount = 0;
      imageParent.gameObject.SetActive(false);
      imageFiller.gameObject.SetActive(false);
      StopCoroutine(delayedUpdateHandler());
      Debug.Log("LOOP3");
    }

    else if (imageFiller.fillAmount == 1 && !finalSpot && inParkingSpot &&
             !levelCompleted) {

      // A non-final spot reports the task, enables the next trigger, then deactivates this object,
      // which also stops its running coroutines.
      if (!finalSpot) {
        imageFiller.fillAmount = 0;
        imageParent.gameObject.SetActive(false);
        imageFiller.gameObject.SetActive(false);
        Gameplay_Script_Handler.gsh.taskHandler(
            Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
        if (spawnNextTrigger) {
          spawnNextTrigger.SetActive(true);
        }
        gameObject.SetActive(false);
      }

      Debug.Log("LOOP4");
    }

    else if (inParkingSpot && !levelCompleted) {
      Debug.Log("LOOP5");
      yield return null;
    } else if (inParkingSpot && levelCompleted && finalSpot) {
      imageParent.gameObject.SetActive(false);
      imageFiller.gameObject.SetActive(false);
      Gameplay_Script_Handler.gsh.taskHandler(
          Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
    }
  }

  IEnumerator delayedLevelComplete() {
    levelCompleted = true;
    Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
    yield return new WaitForSeconds(2f);
  }

  public void scenecall() { StartCoroutine(Cutscene_player()); }
  /// <summary>
  /// Shows each cutscene in turn for its matching Cutscenes_time entry, so that array must be at
  /// least as long as CutScenes.
  /// </summary>
  public IEnumerator Cutscene_player() {
    for (int i = 0; i < CutScenes.Length; i++) {
      CutScenes[i].SetActive(true);
      yield return new WaitForSeconds(Cutscenes_time[i]);
      CutScenes[i].SetActive(false);
    }
  }
  void OnTriggerEnter(Collider col) {
    if (col.transform.GetComponent<RCC_CarControllerV3>()) {
      Debug.Log(
          "Outer ++++++++++++++++++++++" +
          col.transform.GetComponent<RCC_CarControllerV3>().name);
    }
    // Disabling the box collider keeps further entries from restarting the fill while the car is
    // inside.
    if (col.transform.root.GetComponent<RCC_CarControllerV3>()) {
      Debug.Log("Inner Collider");
      GetComponent<BoxCollider>().enabled = false;
      inParkingSpot = true;
      imageParent.gameObject.SetActive(true);
      imageFiller.gameObject.SetActive(true);
      StartCoroutine(delayedUpdateHandler());
    }

    else if (col.transform.GetComponent<RCC_CarControllerV3>()) {
      Debug.Log("Inner Collider");
      GetComponent<BoxCollider>().enabled = false;
      inParkingSpot = true;
      imageParent.gameObject.SetActive(true);
      imageFiller.gameObject.SetActive(true);
      StartCoroutine(delayedUpdateHandler());
    } else if (col.transform.GetComponent<
                   Invector.CharacterController.vThirdPersonController>()) {
      // A walking character needs no fill: the task is reported at once.
      GetComponent<BoxCollider>().enabled = false;
      Gameplay_Script_Handler.gsh.taskHandler(
          Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
      if (!finalSpot) {
        StartCoroutine(setNextTask());
      }
    }
  }

  IEnumerator setNextTask() {
    // Waits the sum of gsh's cutscene times plus 0.5 seconds; for example, times 2 and 3 give 5.5
    // seconds before this trigger turns off and the next one appears.
    foreach (var waiter in gsh.Cutscenes_time) {
      yield return new WaitForSeconds(waiter);
    }

    yield return new WaitForSeconds(.5f);

    gameObject.SetActive(false);
    if (spawnNextTrigger) {
      spawnNextTrigger.SetActive(true);
      if (IncreasedTaskCheck) {
        IncreasedTask.SetActive(true);
      }
    }
  }

  void OnTriggerExit(Collider col) {
    // Leaving resets progress to zero and enables the box collider again, so entering again
    // restarts the fill from empty.
    if (col.transform.root.GetComponent<RCC_CarControllerV3>()) {
      GetComponent<BoxCollider>().enabled = true;
      inParkingSpot = false;
      imageFiller.fillAmount = 0;
      imageParent.gameObject.SetActive(false);
      imageFiller.gameObject.SetActive(false);

      StopCoroutine(delayedUpdateHandler());
    } else if (col.transform.root.GetComponent<
                   Invector.CharacterController.vThirdPersonController>()) {
    }
  }
}
