/*
 * Shows Itemtoshow whenever the Player enters this trigger; repeated entries just reactivate it.
 */
using UnityEngine;

public class MomTask3 : MonoBehaviour
{
		public GameObject Itemtoshow;
		
		void OnTriggerEnter(Collider other)
    {
		if (other.CompareTag("Player")) 
				
					{
					Itemtoshow.SetActive(true);
				
					}
				
		
    }
}
