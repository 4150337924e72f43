/*
 * On any trigger entry, advances the checkPointManger found on this object or a parent, then hides
 * this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CheckPointIsActive : MonoBehaviour
{
    checkPointManger man;
    
    void Awake()
    {
        man = GetComponentInParent<checkPointManger>();
    }

    void OnTriggerEnter()
    {
        
            Debug.Log("Trigger");
            man.NextCheckpoint();
            gameObject.SetActive(false);
        
    }
}
