/*
 * Removes bought items from a shopping list. Each OnClickItemN button handler hides entry N in
 * both Bucket and PurchasingItems and counts the click. CheckTotalAmount deactivates this object
 * once the count reaches eight.
 */
using UnityEngine;

public class Shopping_Mall_Item_Selection : MonoBehaviour
{
    /// <summary>
    /// The handlers index both arrays from 1 to 8, so each needs at least nine entries; index 0 is
    /// never touched here.
    /// </summary>
    public GameObject[] PurchasingItems;// item name
    public GameObject[] Bucket;
    /// <summary>
    /// i holds the index of the last clicked item, and count holds how many item clicks have
    /// happened.
    /// </summary>
    public int i, count;
    
   public void OnClickItem1()
    {
        i = 1;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void OnClickItem2()
    {
        i = 2;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void OnClickItem3()
    {
        i = 3;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void OnClickItem4()
    {
        i = 4;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void OnClickItem5()
    {
        i = 5;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void OnClickItem6()
    {
        i = 6;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void OnClickItem7()
    {
        i = 7;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void OnClickItem8()
    {
        i = 8;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count++;
        CheckTotalAmount();
    }
    public void CheckTotalAmount()
    {
        // Only a count of exactly 8, for example after eight distinct item clicks, turns the
        // object off.
        if(count == 8 )
        {
            gameObject.SetActive(false);
        }
    }

}
