/*
 * Activates checkPonts when any collider enters this trigger, since the parameterless handler
 * checks no tag.
 */
using UnityEngine;

public class OnCheckPoints : MonoBehaviour
{
		public GameObject checkPonts;
		
		
    void Start()
    {
        
    }

    void Update()
    {
        
    }
		void OnTriggerEnter()
    {
		checkPonts.SetActive(true);
    }
}
