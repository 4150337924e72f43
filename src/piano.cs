/*
 * Key buttons pass in their key object. The key's AudioSource plays, and a coroutine stops it 0.04
 * seconds later if it is still playing, so each press sounds as a short note.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class piano : MonoBehaviour
{
    public GameObject[] Blackkeys;
    public GameObject[] Whitekeys;
    public AudioSource audioSource;
    public AudioSource audioSource1;

    public void blackkeyspressed(GameObject bbutton)
    {
        bbutton.GetComponent<AudioSource>().Play();
        // Only the last pressed black key is tracked; each stop keeps the key it was started for.
        audioSource = bbutton.GetComponent<AudioSource>();
        StartCoroutine(StopSoundBlack());
    }

    public void Whitekeyspressed(GameObject wbutton)
    {
        wbutton.GetComponent<AudioSource>().Play();
        // White keys use their own field and coroutine, so a white press never changes which black
        // key gets stopped.
        audioSource1 = wbutton.GetComponent<AudioSource>();
        StartCoroutine(StopSoundWhite());
    }

    public IEnumerator StopSoundBlack()
    {
        AudioSource source = audioSource;
        // The 0.04-second wait sets the note's length. A longer wait gives a longer note for every
        // key.
        yield return new WaitForSeconds(0.04f);
        if (source.isPlaying)
        {
            source.Stop();
        }

    }
    public IEnumerator StopSoundWhite()
    {
        AudioSource source = audioSource1;
        yield return new WaitForSeconds(0.04f);
        if (source.isPlaying)
        {
            source.Stop();
        }

    }
}
