/*
 * Plays a timed controls tutorial each time the object is enabled: an opening text, four camera
 * prompts, two button prompts and a closing text. Each text is shown on ControllerText while the
 * matching guide object blinks. At the end the object deactivates itself, which stops the
 * coroutine, so a later enable replays the tutorial from the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TutorialScript: MonoBehaviour
{
    public GameObject[] CameraController;
    public GameObject[] ButtonController;
    public GameObject ControllerText;
    public string[] CameraScrenTexts;
    public string[] ButtonTexts;
    public string[] MainTexts;
    public string[] MiscelleneousText;

    public void OnEnable()
    {
        StartCoroutine(TutorialHandler());
    }
    IEnumerator TutorialHandler()
    {
        ControllerText.GetComponent<Text>().text = MainTexts[0];
        ControllerText.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ControllerText.SetActive(false);
        // CameraController and CameraScrenTexts need at least four entries, MainTexts and
        // ButtonTexts two each, and MiscelleneousText one.
        for (int i = 0; i < 4; i++)
        {

            ControllerText.GetComponent<Text>().text = CameraScrenTexts[i];

            // Each inner pass blinks the guide twice over 0.9 seconds, so a camera prompt lasts
            // 3.6 seconds and all four take about 14.4.
            for (int j = 0; j < 4; j++)
            {
                ControllerText.SetActive(true);
                CameraController[i].SetActive(true);
                yield return new WaitForSeconds(0.3f);
                CameraController[i].SetActive(false);
                yield return new WaitForSeconds(0.3f);
                CameraController[i].SetActive(true);
                yield return new WaitForSeconds(0.3f);
                CameraController[i].SetActive(false);
                ControllerText.SetActive(false);
                
            }
            
        }
        yield return new WaitForSeconds(0.2f);
        ControllerText.GetComponent<Text>().text = MainTexts[1];
        ControllerText.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ControllerText.SetActive(false);
        for (int i = 0; i < 2; i++)
        {

            // Both button prompts blink the same ButtonController[0], three seconds each.
            ControllerText.GetComponent<Text>().text = ButtonTexts[i];
            ControllerText.SetActive(true);
            ButtonController[0].SetActive(true);
            yield return new WaitForSeconds(1f);
            ButtonController[0].SetActive(false);
            yield return new WaitForSeconds(1f);
            ButtonController[0].SetActive(true);
            yield return new WaitForSeconds(1f);
            ButtonController[0].SetActive(false);
            ControllerText.SetActive(false);
        }
        ControllerText.GetComponent<Text>().text = MiscelleneousText[0];
        ControllerText.SetActive(true);
        yield return new WaitForSeconds(3f);
        ControllerText.SetActive(false);
        // The whole run takes about 24.6 seconds before this shuts the object off.
        gameObject.SetActive(false);


    }
}
