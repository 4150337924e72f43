/*
 * Opens the clothes panel when a Player-tagged object enters this trigger and turns on the clothes
 * trigger object when it leaves. A panel button passes a choice number. After a two-second fade,
 * the main texture of boy_mat is set to blue for 1, brown for 2 and red for any other value, and
 * the panel closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


public class changeclothes : MonoBehaviour
{
    public GameObject ClothChanging2d; //Dad's Cloth changing panel
    public GameObject ClothChangingtrigger;

    public GameObject shirt;
    public GameObject FadeToBlack;
    public GameObject levelcompletetrigger;
    public Material boy_mat;
    public GameObject Dad;
    public Texture DadDressBlue;
    public Texture DadDress2Brown;
    public Texture DadDress3Red;

    public int choice;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ClothChanging2d.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ClothChangingtrigger.SetActive(true);
        }
    }

    public void ClothChangePressed(int num)
    {
        // choice is kept in a field because the coroutine reads it only after the fade.
        choice = num;

        StartCoroutine(ShirtchangeDelay());
    }
    public IEnumerator ShirtchangeDelay()
    {
        FadeToBlack.SetActive(true);
        yield return new WaitForSeconds(2f);
        FadeToBlack.SetActive(false);
        if (choice == 1)
        {
            // The material itself is changed, so every renderer that shares boy_mat shows the new
            // texture.
            boy_mat.SetTexture("_MainTex", DadDressBlue);

        }
        else if (choice == 2)
        {
            boy_mat.SetTexture("_MainTex", DadDress2Brown);

        }
        else
        {
            boy_mat.SetTexture("_MainTex", DadDress3Red);


        }
        ClothChanging2d.SetActive(false);
    }
}
