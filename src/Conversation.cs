/*
 * When the player enters this trigger, it shows a text panel, hides parts of TPUI, plays a camera
 * animation and steps through Convers_Text one entry per Next_press. The chitchat coroutine waits
 * on the clicked flag, which Next_press sets and the loop clears. Each press also flips the camera
 * Animator's "positive" bool. After the last entry it restores TPUI, activates Nexttrigger and
 * hides the camera, text, button and this object. Start caches the Animator that the trigger and
 * the button use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Conversation : MonoBehaviour
{
    public GameObject TPUI;
    public GameObject Camera;
    public GameObject Nexttrigger;
    public GameObject Next_btn;
    public GameObject Show_Text;
    public string[] Convers_Text;
    Animator anim;
    /// <summary>
    /// Mirrors the last value written to "positive", so presses alternate it: false to true on the
    /// first press, back to false on the second.
    /// </summary>
    bool animHandle;
    void Start()
    {
        animHandle = false;
        anim = Camera.GetComponent<Animator>();
        Next_btn.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Show_Text.SetActive(true);
            Tpc_hide();

            StartCoroutine(chitchat());
            anim.Play("cam anim11");
        }
    }
    /// <summary>
    /// Set here and cleared by chitchat after its wait, so one press moves on by one entry.
    /// </summary>
    bool clicked = false;
    public void Next_press() {
        clicked = true;
        if (animHandle)
        {
            anim.SetBool("positive", false);
            animHandle = false;
        }
        else
        {
            anim.SetBool("positive", true);
            animHandle = true;
        }
    }

    IEnumerator chitchat()
    {
        // With an empty Convers_Text the loop never runs and the ending steps run at once.
        for (int i = 0; i < Convers_Text.Length; i++)
        {
            Camera.SetActive(true);
            Show_Text.GetComponent<Text>().text = Convers_Text[i];
            yield return new WaitUntil(() => clicked == true);
            clicked = false;

        }
        Tpc_Show();
        
        Nexttrigger.SetActive(true);
        Camera.SetActive(false);
        Show_Text.SetActive(false);
        Next_btn.SetActive(false);
        this.gameObject.SetActive(false);
    }

    IEnumerator Turnoff()
    {
        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
    }


    public void Tpc_hide() {
        // Only children 0, 2 and 3 change, and Tpc_Show reverses exactly these; child 1 is left as
        // it is.
        TPUI.transform.GetChild(0).gameObject.SetActive(false);
        TPUI.transform.GetChild(2).GetComponent<Image>().enabled=false;
        TPUI.transform.GetChild(3).GetComponent<Image>().enabled=false;
    }
    public void Tpc_Show()
    {
        TPUI.transform.GetChild(0).gameObject.SetActive(true);
        TPUI.transform.GetChild(2).GetComponent<Image>().enabled = true;
        TPUI.transform.GetChild(3).GetComponent<Image>().enabled = true;
    }

}
