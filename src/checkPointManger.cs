/*
 * Holds a checkpoint counter that starts at 0 and rises by one on each NextCheckpoint call.
 */
using UnityEngine;

public class checkPointManger : MonoBehaviour
{
    public int currentCheckpoint = 0;
    public GameObject[] checkpoints;

    public void NextCheckpoint()
    {
        currentCheckpoint += 1;
        Debug.Log("Function called from the script Check Point Manager");
    }
}
