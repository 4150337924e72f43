/*
 * Runs the clothes stop of the shopping trip. When the player enters the trigger it opens the 2D
 * clothes panel, the shopping scroll and the bucket set. While the player stays inside, it waits
 * for both item objects to be turned off elsewhere.
 */
using UnityEngine;

public class Shopping3dClothes : MonoBehaviour
{
    public GameObject Clothes2D;
    public GameObject item1;
    public GameObject item2;
    public GameObject ShoppingScroll;
    public GameObject BucketSet;
    public GameObject FP;
    public GameObject NextTrigger;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Clothes2D.SetActive(true);
            ShoppingScroll.SetActive(true);
            BucketSet.SetActive(true);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            // Once both items are inactive, the stop closes its panels, hides its own mesh and FP,
            // and enables the next trigger.
            if (item1.activeSelf == false && item2.activeSelf == false)
            {
                Clothes2D.SetActive(false);
                ShoppingScroll.SetActive(false);
                BucketSet.SetActive(false);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                FP.SetActive(false);
                NextTrigger.SetActive(true);

            }
        }
    }
}
