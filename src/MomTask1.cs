/*
 * Swaps one object for another when the Player enters this trigger: Itemtohide goes after 1.0 s
 * (0.7 + 0.3) and Itemtoshow appears 0.4 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MomTask1 : MonoBehaviour
{
		public GameObject Itemtohide;
		public GameObject Itemtoshow;
		void OnTriggerEnter(Collider other)
    {
		if (other.CompareTag("Player")) 
				
					{
					StartCoroutine( delayedBoxOff());
					
					}
				
		
    }
    IEnumerator delayedBoxOff()
    {
		  yield return new WaitForSeconds(.7f);
		  
					    yield return new WaitForSeconds(.3f);
						
						Itemtohide.SetActive(false);
						yield return new WaitForSeconds(.4f);
						
						Itemtoshow.SetActive(true);
    }
}
