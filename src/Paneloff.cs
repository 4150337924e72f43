/*
 * Hides Panel 13 seconds after this component starts, through a coroutine begun in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Paneloff : MonoBehaviour
{
		
	 public GameObject Panel;	
	 	 public GameObject PanelNextpanelon;	
	
    void Start()
    {
StartCoroutine( PANELTIMER());
    }

  

	
	
	
	IEnumerator PANELTIMER()
    {
		  yield return new WaitForSeconds(13);
						Panel.SetActive(false);
    }
}
