/*
 * Stops a traffic object while the player is inside its trigger. On entry it pauses the splineMove
 * path follower and turns off AutoMoveAndRotate on children 4 to 7. On exit it resumes the path
 * and turns those components back on.
 */
using UnityEngine;

public class TrafficScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            gameObject.GetComponent<SWS.splineMove>().Pause(0);

            // The object needs at least eight children, because children 4 to 7 are addressed by
            // index.
            transform.GetChild(4).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = false;
            transform.GetChild(5).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = false;
            transform.GetChild(6).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = false;
            transform.GetChild(7).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = false;

        }

    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            gameObject.GetComponent<SWS.splineMove>().Resume();

            transform.GetChild(4).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = true;
            transform.GetChild(5).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = true;
            transform.GetChild(6).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = true;
            transform.GetChild(7).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = true;
        }
    }
}
