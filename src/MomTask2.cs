/*
 * When the Player enters, shows the pickup button at once, then after 1.8 s hides gift2 and
 * Itemtohide and reveals Itemtoshow and Footpair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MomTask2 : MonoBehaviour
{
		public GameObject Footpair;
		public GameObject Itemtohide;
		public GameObject pickup_btn;
		public GameObject gift2;
		public GameObject Itemtoshow;
		void OnTriggerEnter(Collider other)
    {
		if (other.CompareTag("Player")) 
				
					{
					StartCoroutine( delayedBoxOff());
					pickup_btn.SetActive(true);
					}
				
		
    }
    IEnumerator delayedBoxOff()
    {
		  yield return new WaitForSeconds(.7f);
		      // The collider turns off at 0.7 s, so later entries no longer restart the sequence.
		      GetComponent<BoxCollider>().enabled = false;
				    yield return new WaitForSeconds(.3f);
					  
					    yield return new WaitForSeconds(.8f);
						
						gift2.SetActive(false);
						
						Itemtoshow.SetActive(true);
						
						Footpair.SetActive(true);
				
					
						Itemtohide.SetActive(false);
    }
}
