/*
 * Ends a level when an object tagged Player enters this trigger: its Rigidbody is frozen, this
 * mesh is hidden, and two coroutines start in the same frame. One deactivates the player after 2.5
 * seconds if check is set. The other plays the ending sequence and finishes with
 * level_complete_dailoug(1f) on Gameplay_Script_Handler.gsh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompletehandler : MonoBehaviour {
  public GameObject Arrow;

  public bool check;
  public bool HasCutSceneOnComplete;
  public GameObject CutScene;
  public GameObject LevelFinishDialog;
  public string msg;

  void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag == "Player") {
      StartCoroutine(ShowParticles());
      other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
      transform.gameObject.GetComponent<MeshRenderer>().enabled = false;

      StartCoroutine(DisablePlayer(other));
    }
  }

  IEnumerator DisablePlayer(Collider other) {
    yield return new WaitForSeconds(2.5f);
    if (check == true) {
      other.gameObject.SetActive(false);
    }
  }

  IEnumerator ShowParticles() {
    if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1) {
    }

    if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1) {
    } else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 2) {
    }

    // This wait matches DisablePlayer's, so the first child appears and gp_2 hides in the frame
    // the player may be removed.
    yield return new WaitForSeconds(2.5f);
    transform.GetChild(0).gameObject.SetActive(true);
    Gameplay_Script_Handler.gsh.gp_2.SetActive(false);
    yield return new WaitForSeconds(1.5f);
    transform.GetChild(0).gameObject.SetActive(false);

    if (HasCutSceneOnComplete) {
      CutScene.SetActive(true);
      yield return new WaitForSeconds(2.0f);
      // The message is written into the Text under the dialog's second child's first child, so
      // that layout must hold.
      LevelFinishDialog.transform
          .GetChild(1)
          .GetChild(0)
          .GetComponent<Text>()
          .text = msg;
      LevelFinishDialog.SetActive(true);
      yield return new WaitForSeconds(1.5f);
      LevelFinishDialog.SetActive(false);
      Gameplay_Script_Handler.gsh.level_complete_dailoug(1f);
    } else {
      Gameplay_Script_Handler.gsh.level_complete_dailoug(1f);
    }
  }
}
