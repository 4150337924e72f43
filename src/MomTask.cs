/*
 * Runs a timed hand-over scene when the Player enters this trigger. A dialogue shows and the
 * footprints hide, then the item to pick vanishes behind a brief fade. A second dialogue announces
 * the hand-over, and the next footprints or cooking objects appear depending on the level read
 * from Gameplay_Script_Handler.gsh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MomTask : MonoBehaviour
{
		public GameObject Footpair;
		public GameObject Footpair1;
		public GameObject Dialoguebox;
		public GameObject Dialoguebox1;
		public GameObject fadein;
		public GameObject controls;
		public GameObject cookingItem1;
		public GameObject footPrintCook;
		public GameObject ItemTopick;
		public GameObject Handover_item;
		void OnTriggerEnter(Collider other)
    {
		if (other.CompareTag("Player")) 
				
					{
                Dialoguebox.SetActive(true);
					StartCoroutine( delayedBoxOff());
					Footpair.SetActive(false);
					}
				
		
    }
    IEnumerator delayedBoxOff()
    {
		  yield return new WaitForSeconds(.7f);
		      // Turning the collider off after 0.7 s stops later Player entries from restarting
		      // the sequence; the whole run lasts 0.7 + 1.5 + 1 + 2 = 5.2 s.
		      GetComponent<BoxCollider>().enabled = false;
				    yield return new WaitForSeconds(1.5f);
                    
					     ItemTopick.SetActive(false);
						 
						  Dialoguebox.SetActive(true);
                   
		  fadein.SetActive(true);
					 
		    yield return new WaitForSeconds(1f);
			fadein.SetActive(false);
			// Levels 5, 6, 8 and 10 reveal the next footprint pair; other levels skip it.
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==6){
				Footpair1.SetActive(true);
			}
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==8){
				Footpair1.SetActive(true);
			}
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==5){
				Footpair1.SetActive(true);
			}
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==10){
				Footpair1.SetActive(true);
			}
			Dialoguebox.SetActive(false);
            Handover_item.SetActive(true);
			Dialoguebox1.SetActive(true);
			yield return new WaitForSeconds(2f);
                    Dialoguebox1.SetActive(false);
			
			// Only level 4 goes on to the cooking step, after the second dialogue closes.
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==4){
				
			footPrintCook.SetActive(true);
			cookingItem1.SetActive(true);}
	}
    
}
