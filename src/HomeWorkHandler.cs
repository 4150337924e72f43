/*
 * Scores a three-picture quiz whose buttons pass an index to CompareAnswer: 0 to 2 are right
 * answers, 3 to 5 the wrong ones. A right pick swaps its sprite, locks that pair's buttons and
 * raises the shared options_count on Gameplay_Script_Handler.gsh. At 3 the OK button shows, and
 * Complete_Pressed, checking the same count, fades out, opens the level-complete dialog and hides
 * the study canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HomeWorkHandler : MonoBehaviour {
  public Button[] RightButtons;
  public Button[] WrongButtons;

  public Sprite[] RightTexture;
  public Sprite[] WrongTextures;
  public GameObject Ok_Button;

  private enum Options {
    Cat,
    Dog,
    Owl,
    Cat_Wrong,
    Dog_Wrong,
    Owl_Wrong
  };
  public GameObject mStudyCanvas;

  public void CompareAnswer(int value) {

    print("value =" + value);
    if (value == 0 || value == 1 || value == 2) {
      RightButtons[value].gameObject.GetComponent<Image>().overrideSprite = RightTexture[value];
      WrongButtons[value].interactable = false;
      // The right button is locked too, so each picture counts once.
      RightButtons[value].interactable = false;
      Gameplay_Script_Handler.gsh.options_count =
          Gameplay_Script_Handler.gsh.options_count + 1;

    }
    else if (value == 3 || value == 4 || value == 5) {
      // Wrong indices are offset by 3, so value 4 sets WrongTextures[1] on WrongButtons[1].
      WrongButtons[value - 3].gameObject.GetComponent<Image>().overrideSprite =
          WrongTextures[value - 3];
      print("wrong value =" + value);
    }

    // Exact equality: each of the three right pictures counts once, so the count stops at 3.
    if (Gameplay_Script_Handler.gsh.options_count == 3) {
      Ok_Button.SetActive(true);
    }
  }

  public void Complete_Pressed() {
    if (Gameplay_Script_Handler.gsh.options_count == 3) {
      Gameplay_Script_Handler.gsh.fadeToBlack.SetActive(true);
      Gameplay_Script_Handler.gsh.level_complete_dailoug(2f);
      mStudyCanvas.SetActive(false);
    }
  }
}
