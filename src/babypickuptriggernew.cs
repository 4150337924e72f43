/*
 * Pickupsit runs a cut-scene swap. The cut scene shows at once; after two seconds the drop object
 * appears and the pickup object hides. Then 2.5 seconds later the cut scene hides and this object
 * is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class babypickuptriggernew : MonoBehaviour
{
    public GameObject baby_pickup;
    public GameObject baby_drop;
    public GameObject Cut_Scene;
    
    public void Pickupsit()
    {
        StartCoroutine(babypickup());
    }

    IEnumerator babypickup()
    {
        Cut_Scene.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        baby_drop.SetActive(true);
        baby_pickup.SetActive(false);
        
        yield return new WaitForSeconds(2.5f);
        Cut_Scene.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
}
