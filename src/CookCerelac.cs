/*
 * A clickable food item that flies into the pot and shrinks to nothing over 1 s, then reveals the
 * pot images that its bool flags select. A static counter shared by every instance counts the
 * clicks. For breakfast or cerelac items, the first two clicks make further buttons under
 * cooking_canvas child 0 interactable. The fourth click resets the counter, and 3 s later the
 * canvas is hidden and cookingTrigger is activated. The player entering this trigger shows the
 * canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CookCerelac : MonoBehaviour
{
    public GameObject cooking_canvas;
    public GameObject cookingTrigger;
    public bool cerelac;
    public bool breakfast;
    public GameObject pot;
    public bool milk;
    public bool water;
    public bool cerelacitem;
    public GameObject breaditem1;
    public GameObject breaditem2;
    public GameObject tomatoitem;
    public GameObject eggitem;
    public GameObject Letuceitem;
    public bool bread;
    public bool tomato;
    public bool egg;
    public bool Letuce;
    public GameObject waterImage;
    public GameObject cerelacImage;

    /// <summary>
    /// Shared by all instances and checked before the increment: at 0 it unlocks button 1, at 1
    /// buttons 2 and 3. It wraps from 4 back to 0.
    /// </summary>
    private static int noOffoodItems1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void itemClicked(){
        if(breakfast || cerelac){
            if(noOffoodItems1 == 0){
                cooking_canvas.transform.GetChild(0).GetChild(1).GetComponent<Button>().interactable = true;
            }
            if(noOffoodItems1 == 1){
                cooking_canvas.transform.GetChild(0).GetChild(2).GetComponent<Button>().interactable = true;
                cooking_canvas.transform.GetChild(0).GetChild(3).GetComponent<Button>().interactable = true;
            }
        }
        

        // Turning off this Button keeps one item from being counted twice.
        GetComponent<Button>().enabled=false;
       // turnOnImage runs when the 1 s move ends, so the images appear as the item arrives. The
       // scale tween runs alongside it.
       LeanTween.move(gameObject,pot.transform.position,1).setOnComplete(turnOnImage);
       LeanTween.scale(gameObject,new Vector3(0,0,0),1);
       noOffoodItems1 ++;
       if(noOffoodItems1 == 4){
        noOffoodItems1 =0;
        StartCoroutine(disableFoodCanvas());
       }

       Debug.Log("Item Count : "+ noOffoodItems1);
    }

    void turnOnImage(){
        // The water image needs both milk and water set on the same item.
        if(milk && water){
            waterImage.SetActive(true);
        }
        if(cerelacitem){
            cerelacImage.SetActive(true);
        }
        if(bread){
            breaditem1.SetActive(true);
            breaditem2.SetActive(true);
        }
        if(tomato){
            tomatoitem.SetActive(true);
        }
        if(egg){
            eggitem.SetActive(true);
        }
        if(Letuce){
            Letuceitem.SetActive(true);
        }
    }

    IEnumerator disableFoodCanvas(){
        yield return new WaitForSeconds(3);
        cooking_canvas.SetActive(false);
        cookingTrigger.SetActive(true);
    }

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player")){
            cooking_canvas.SetActive(true);
        }
    
    }
}
