/*
 * Runs a three-step spray, brush and sponge sequence on UI buttons, each carrying this component.
 * A click tweens the button over one second to the spot and back. At arrival it applies its step's
 * effect, or a bandage when treatment is set, and makes the next button interactable. The static
 * click counter is shared by every instance. When a return tween ends with the count at 3, the
 * screen is hidden two seconds later and the count restarts. Start can restore the buttons and
 * reroute their CleaningTrigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CleaningSofa : MonoBehaviour
{
    public GameObject spot;
    public bool Spray;
    public bool Brush;
    public bool Sponge;
    public GameObject WaterDrops;
    public GameObject CleaningSofaScreen;
    public GameObject CleaningTrigger;

    /// <summary>
    /// Static, so clicks on all three buttons add to one total.
    /// </summary>
    private static int NumOfClicks;
    public bool treatment;
    public GameObject bandage1;
    public GameObject bandage2;
    public GameObject bandage3;
    public GameObject BrushBtn;
    public GameObject SpongsBtn;

    private Vector3 PositionObject;

    [Header("Reset Settings")]
    public bool resetValues;
    public GameObject resetItem1;
    public GameObject resetItem2;
    public GameObject resetItem3;
    public GameObject trigger2Screen;
    public bool trigger2;
    public bool trigger3;
    public GameObject trigger3Screen;



    private void Start()
    {
        Debug.Log("Good");

        if (resetValues)
        {
            bandage1.SetActive(false);
            bandage2.SetActive(false);
            bandage3.SetActive(false);

            // Re-enables the Button components that ClickOnSpray switched off, so a restored
            // sequence can be clicked again.
            resetItem1.GetComponent<Button>().enabled = true;
            resetItem2.GetComponent<Button>().enabled = true;
            resetItem3.GetComponent<Button>().enabled = true;

            // Only the first button starts interactable; each completed step unlocks the next,
            // keeping the order spray, brush, sponge.
            resetItem2.GetComponent<Button>().interactable = false;
            resetItem3.GetComponent<Button>().interactable = false;

            resetItem1.GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            resetItem2.GetComponent<Image>().color = new Color32(255, 255, 225, 255);
            resetItem3.GetComponent<Image>().color = new Color32(255, 255, 225, 255);

            if (trigger2)
            {
                resetItem1.GetComponent<CleaningSofa>().CleaningTrigger = trigger2Screen;
                resetItem2.GetComponent<CleaningSofa>().CleaningTrigger = trigger2Screen;
                resetItem3.GetComponent<CleaningSofa>().CleaningTrigger = trigger2Screen;
            }

            // This runs after the trigger2 block, so if both flags are set, trigger3Screen is the
            // one kept.
            if (trigger3)
            {
                resetItem1.GetComponent<CleaningSofa>().CleaningTrigger = trigger3Screen;
                resetItem2.GetComponent<CleaningSofa>().CleaningTrigger = trigger3Screen;
                resetItem3.GetComponent<CleaningSofa>().CleaningTrigger = trigger3Screen;
            }
        }
    }

    public void ClickOnSpray()
    {
        // The start point is saved per instance so the return tween in backtoOriginalPosition goes
        // back to where the click began.
        PositionObject = transform.position;

        LeanTween.move(gameObject, spot.transform.position, 1).setOnComplete(backtoOriginalPosition);
        // Turning off the Button blocks a second click on the same item, which would otherwise
        // count twice.
        gameObject.GetComponent<Button>().enabled = false;
        NumOfClicks = NumOfClicks + 1;
    }

    private void backtoOriginalPosition()
    {
        // Any instance with WaterDrops assigned runs this block, whatever its Spray flag, and the
        // Brush or Sponge block can also run on the same arrival.
        if (WaterDrops)
        {
            if (treatment)
            {
                bandage1.SetActive(true);
                BrushBtn.GetComponent<Button>().interactable = true;
            }
            else
            {
                WaterDrops.SetActive(true);
                BrushBtn.GetComponent<Button>().interactable = true;
            }
        }

        if (Brush)
        {
            if (treatment)
            {
                bandage2.SetActive(true);
                SpongsBtn.GetComponent<Button>().interactable = true;
            }
            else
            {
                // The alpha drops to 90 of 255, so the spot fades rather than disappears; the
                // sponge step later hides it.
                spot.GetComponent<Image>().color = new Color32(255, 255, 225, 90);
                SpongsBtn.GetComponent<Button>().interactable = true;
            }
         }

        if (Sponge)
        {
            if (treatment)
            {
                bandage3.SetActive(true);
            }
            else
            {
                WaterDrops.SetActive(false);
                spot.SetActive(false);
            }
        }

        LeanTween.move(gameObject, PositionObject, 1).setOnComplete(disable);
    }

    void disable()
    {
        // An alpha of 80 dims the button to show that its step is used.
        GetComponent<Image>().color = new Color32(255, 255, 225, 80);
        // The count is checked only when a return tween finishes, so the third click hides the
        // screen once that button has returned.
        if (NumOfClicks == 3)
        {
            StartCoroutine(disableSofaCanvas());
            NumOfClicks = 0;
        }
    }

    IEnumerator disableSofaCanvas()
    {
        yield return new WaitForSeconds(2f);
        CleaningSofaScreen.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CleaningSofaScreen.SetActive(true);
        }
    }
}
