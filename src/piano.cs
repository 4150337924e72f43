using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class piano : MonoBehaviour
{
    /// <summary>
    /// The key arrays are not used here. Each key passes its own GameObject, which must have an
    /// AudioSource.
    /// </summary>
    public GameObject[] Blackkeys;
    public GameObject[] Whitekeys;
    public AudioSource audioSource;
    public AudioSource audioSource1;

    public void blackkeyspressed(GameObject bbutton)
    {
        bbutton.GetComponent<AudioSource>().Play();
        // Only the last pressed black key is tracked. A fast second press replaces it, so the
        // earlier stop hits the newer sound.
        audioSource = bbutton.GetComponent<AudioSource>();
        StartCoroutine(StopSoundBlack());
    }

    public void Whitekeyspressed(GameObject wbutton)
    {
        wbutton.GetComponent<AudioSource>().Play();
        audioSource1 = wbutton.GetComponent<AudioSource>();
        StartCoroutine(StopSoundWhite());
    }

    public IEnumerator StopSoundBlack()
    {
        // Each note is cut after 0.04s, so only a short blip plays.
        yield return new WaitForSeconds(0.04f);
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

    }
    public IEnumerator StopSoundWhite()
    {
        yield return new WaitForSeconds(0.04f);
        if (audioSource1.isPlaying)
        {
            audioSource1.Stop();
        }

    }
}
