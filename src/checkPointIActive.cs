/*
 * Counts a checkpoint when a Player-tagged object enters. It plays the sound, advances the
 * checkPointManger on this object or a parent, and hides itself so the same entry cannot count
 * twice.
 */
using UnityEngine;

public class checkPointIActive : MonoBehaviour
{
    checkPointManger man;
    public GameObject CP_sound;

    void Awake()
    {
        man = GetComponentInParent<checkPointManger>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("Trigger");
            CP_sound.GetComponent<AudioSource>().Play();
            man.NextCheckpoint();
            gameObject.SetActive(false);
        }
    }
}
