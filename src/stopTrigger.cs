/*
 * Pauses the splineMove on this same object while a Player-tagged object is inside its trigger and
 * resumes it when the player leaves. It logs both events and the names involved.
 */
using UnityEngine;
using SWS;



public class stopTrigger : MonoBehaviour
{
    
    

    
       void OnTriggerEnter(Collider other)
       {
           if (other.CompareTag("Player"))
           {
            Debug.Log("in trigger");
               
            this.gameObject.GetComponent<splineMove>().Pause(0f);
            Debug.Log(this.gameObject.name);
            Debug.Log(other.gameObject.name);
        }
       }

    void OnTriggerExit(Collider other)
       {
           if (other.CompareTag("Player"))
           {
            Debug.Log("out trigger");
            this.gameObject.GetComponent<splineMove>().Resume();
            
           }
       }

}
