/*
 * Makes Plants visible as soon as this component starts.
 */
using UnityEngine;

public class PlantsinHand : MonoBehaviour
{
 
	
		public GameObject Plants;

    void Start()
    {
Plants.SetActive(true);
    }

    
}
