/*
 * On level 7 only, casts a ray forward from this object each LateUpdate. While the ray hits a
 * collider tagged "water", the fire slider on Gameplay_Script_Handler.gsh drops by 0.005. Once the
 * slider reads zero it hides and the level-complete sequence starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlantingScenario : MonoBehaviour {


	public float rayDistance;

	void LateUpdate() {
		Debug.Log("machutun1");
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==7){
					Debug.Log("machutun2");
			RaycastHit hit;
			Vector3 fwd = transform.TransformDirection(Vector3.forward);
			// The ray reaches rayDistance, as far as the drawn debug ray.
			if (Physics.Raycast(transform.position, fwd, out hit, rayDistance)) 
			{
				
				Debug.Log(hit.collider.name);
								Debug.Log("machutun3");
				if (hit.collider.CompareTag("water")) 
				{
					Debug.Log("machutun4");
					// At 0.005 per frame, a slider starting at 1 needs 200 frames of hitting water
					// to reach 0.
					Gameplay_Script_Handler.gsh.fireSlider.value-=0.005f;
					Debug.Log(Gameplay_Script_Handler.gsh.fireSlider.value);
					if(Gameplay_Script_Handler.gsh.fireSlider.value==0)
					{
						// The check stops once completion starts, so it starts once.
						Gameplay_Script_Handler.gsh.fireSlider.gameObject.SetActive(false);
						if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==7){
							Debug.Log("alcomplete");
							StartCoroutine(delayedLevelComplete());
							enabled = false;
						}
					}
				}
			}
			
			Debug.DrawRay(transform.position, fwd * rayDistance, Color.red);
			
		}
	}
	IEnumerator delayedLevelComplete()
	{
		// Controls, gameplay buttons and the water spray hide first, and the completion dialogue
		// follows one second later.
		Gameplay_Script_Handler.gsh.hideAllControls();
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		Gameplay_Script_Handler.gsh.sprayWater.SetActive(false);
		yield return new WaitForSeconds(1);
		Gameplay_Script_Handler.gsh.level_complete_dailoug(1);
	}
}
