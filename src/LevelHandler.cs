/*
 * Sets up one of three play modes from its flags and moves the chosen controllable to the Player
 * transform's pose. Awake checks shootingLevel, then personLevel, then vehicleLevel, so the first
 * set flag wins; SwitchEngine repeats the person or vehicle setup later. StartTransform runs a
 * timed swap that replaces SimpleMom with a spawned copy of FighterMom under the same parent, with
 * gameplay buttons hidden until the fight buttons show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHandler : MonoBehaviour {
  public Transform Player;

  public int TotalTargets;
  public int RemainingTargets;

  public GameObject FighterMom;
  public GameObject SimpleMom;

  public GameObject policeVehicle;
  public GameObject MomControls;
  public GameObject vehicleControls;

  public GameObject FPSPlayer;
  public GameObject FPSControls;

  public bool personLevel, vehicleLevel, shootingLevel;
  public bool hasTransformButton;
  public bool hasWeapon;
  public bool hasCutScene;

  /// <summary>
  /// Unity calls OnEnable after Awake, so in shooting mode the FPS player is activated after being
  /// placed.
  /// </summary>
  private void OnEnable() {
    if (shootingLevel) {
      FPSPlayer.SetActive(true);
    }
  }

  void Awake() {
    if (shootingLevel) {
      FPSControls.SetActive(true);
      RemainingTargets = TotalTargets;
      FPSPlayer.transform.position = Player.position;
      FPSPlayer.transform.rotation = Player.rotation;
    } else if (personLevel) {
      SimpleMom.transform.parent.gameObject.SetActive(true);
      MomControls.SetActive(true);
      vehicleControls.SetActive(false);

      RemainingTargets = TotalTargets;
      SimpleMom.transform.position = Player.position;
      SimpleMom.transform.rotation = Player.rotation;

      if (hasTransformButton) {
        ShowTransformationbutton();
      }
    } else if (vehicleLevel) {
      MomControls.SetActive(false);
      // The vehicle's first child, not the vehicle root, takes the spawn pose.
      policeVehicle.transform.GetChild(0).gameObject.transform.position =
          Player.position;
      policeVehicle.transform.GetChild(0).gameObject.transform.rotation =
          Player.rotation;

      policeVehicle.SetActive(true);
      vehicleControls.SetActive(true);
    }
  }

  void Start() {}

  /// <summary>
  /// Unlike Awake, the person branch also switches the police vehicle and its controls off; the
  /// vehicle branch leaves the person side as it is.
  /// </summary>
  public void SwitchEngine() {
    if (personLevel) {
      SimpleMom.transform.parent.gameObject.SetActive(true);
      MomControls.SetActive(true);

      policeVehicle.SetActive(false);
      vehicleControls.SetActive(false);

      RemainingTargets = TotalTargets;
      SimpleMom.transform.position = Player.position;
      SimpleMom.transform.rotation = Player.rotation;

      if (hasTransformButton) {
        ShowTransformationbutton();
      }
    } else if (vehicleLevel) {
      policeVehicle.transform.GetChild(0).gameObject.transform.position =
          Player.position;
      policeVehicle.transform.GetChild(0).gameObject.transform.rotation =
          Player.rotation;
      policeVehicle.SetActive(true);
      vehicleControls.SetActive(true);
    }
  }

  public void ShowTransformationbutton() {}

  public void StartTransform() {
    StartCoroutine(Transformation());
  }

  IEnumerator Transformation() {
    Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
    // The parent is cached because SimpleMom is destroyed below and cannot be reached after the
    // next wait.
    GameObject momParent = SimpleMom.transform.parent.gameObject;
    FighterMom.transform.position = new Vector3(
        SimpleMom.transform.position.x, SimpleMom.transform.position.y + 0.3f,
        SimpleMom.transform.position.z);
    FighterMom.transform.rotation = SimpleMom.transform.rotation;

    momParent.transform.GetChild(2).position = SimpleMom.transform.position;
    momParent.transform.GetChild(2).rotation = SimpleMom.transform.rotation;
    momParent.transform.GetChild(2).gameObject.SetActive(true);

    Destroy(SimpleMom);

    yield return new WaitForSeconds(1f);
    if (SoundManager_Script._instance != null) {
    }
    momParent.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);

    yield return new WaitForSeconds(1f);
    momParent.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);

    yield return new WaitForSeconds(1.5f);

    yield return new WaitForSeconds(.1f);

    if (SoundManager_Script._instance != null) {
    }

    // The second child, whose two children were switched on one second apart, is removed before
    // the clone is added; setting parent keeps the clone's world pose.
    Destroy(momParent.transform.GetChild(1).gameObject);
    Instantiate(FighterMom).transform.parent = momParent.transform;

    yield return new WaitForSeconds(.2f);
    if (hasWeapon) {
    }
    Gameplay_Script_Handler.gsh.show_all_game_play_buttons();
    DisplayFightButton();
  }

  // Update is called once per frame
  void Update() {}

  /// <summary>
  /// TotalTargets 5 with two kills leaves 3; the shooting and person setups reset RemainingTargets
  /// to TotalTargets.
  /// </summary>
  public void EnemyKilled() { RemainingTargets -= 1; }

  public void InnocentDied() {}

  /// <summary>
  /// Shows the third and fourth children of MomControls' first child.
  /// </summary>
  public void DisplayFightButton() {
    MomControls.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);

    MomControls.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
  }

  public void DisableFightButton() {
  }
}
