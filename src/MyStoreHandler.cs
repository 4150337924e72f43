/*
 * Keeps a single persistent store object that tracks the player's coin balance in PlayerPrefs and
 * checks whether products are affordable at their set prices. It also credits coins after rewarded
 * video ads and applies in-app purchase results. Coin changes here go through getTotalCoins and
 * setTotalCoins, which read and write the "totalCoins_Earned" key, so the balance survives
 * restarts. Purchases start in buyInApp, which maps a SKU index to its id and hands it to
 * PELDERIXInAppPurchases. PurchaseSuccessful grants what a purchased id unlocks, and
 * PurchaseFailed closes the purchase sheet.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class MyStoreHandler : MonoBehaviour,IGSSInAppPurchases
{
    /// <summary>
    /// Only written by setTotalCoins; reads of the balance come from PlayerPrefs, not from this
    /// field.
    /// </summary>
    private int totalCoins;
    [Header("######### Rewards per Level #########")]
    public int[] totalRewardsPerLevel;
    [Header("######### Cost of Product #########")]
    public int[] costOfProduct;
    
    [Header("######### Video Ads Rewards and Coins Packs #########")]
    [SerializeField]
    private bool inMyStoreRewardedAds;
    public int videoReward;
    
    public int firstPack;
    public int secondPack;
    public int thirdPack;

   
    [Header("######### Store Related Buttons #########")]
    public GameObject RemoveAdsButton;
    public GameObject unlockAllButton;
    public GameObject inAppSheet;

    [Header("######### PELDERIX-INAPPS Script Reference #########")]
    public PELDERIXInAppPurchases pelderixInApp;

  
    /// <summary>
    /// Shared instance that the coin-crediting code below goes through.
    /// </summary>
    public static MyStoreHandler myStoreInstance;
    private void Awake()
    {

        // The first store to wake becomes the instance; a later copy destroys its own GameObject
        // so one store remains.
        if (myStoreInstance == null)
        {
            myStoreInstance = this;
        }
        else if (myStoreInstance != this)
        {
            Destroy(gameObject);
        }
        // Keeps the store alive across scene loads so the instance and its ad subscription
        // persist.
        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the ad event from calling a
        // disabled store.
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }
    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }
    void Start()
    {
        // A saved "RemoveAds" of 1 hides the button; a missing key reads as 0, so the button
        // shows.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
    }
    public int getTotalCoins()
    {
       // A missing key returns 0, so a new player starts with no coins.
       return PlayerPrefs.GetInt("totalCoins_Earned");
    }
    public void setTotalCoins(int temp)
    {
        totalCoins = temp;
        PlayerPrefs.SetInt("totalCoins_Earned", totalCoins);
    }
    public int assignCoinsPerLevel(int levelNumber)
    {
        return totalRewardsPerLevel[levelNumber];
    }
    /// <summary>
    /// The test is &gt;=, so with a cost of 200 a balance of 250 passes and a balance of exactly
    /// 200 also passes, while 199 fails.
    /// </summary>
    private bool returnCheckTotalCoinsForProduct(int productNumber){
        //Checks total coins of player compared to cost of the product
        if(getTotalCoins()>=costOfProduct[productNumber]){
            return true;
        
        }
        return false;
    }
    /// <summary>
    /// Only reports whether the player can afford the product; no coins are subtracted here.
    /// </summary>
    public bool buyProduct(int productNumber){
        if(returnCheckTotalCoinsForProduct(productNumber)){
                return true;
        }
        return false;
    }
    public int returnCostOfProduct(int productNumber){
        return costOfProduct[productNumber];
    }
    public void showRewardedAd()
    {
        ConsoliPELDERIXUtills.showRewardedVideo();
    }
		void rewardedAdCompleted()
    {
        if (inMyStoreRewardedAds)
        {
            CustomAnalytics.logDesignEvent("Rewarded video ad completed now giving reward of: +" + videoReward + " Coins");

            // Adds videoReward to the saved balance, for example 500 coins plus a reward of 100
            // saves 600.
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+videoReward);
        }
    }
    /// InApp Part
    public void buyInApp(int temp){
         // temp is an index into SKUS; the same indices 0 to 6 pick the reward in
         // PurchaseSuccessful.
         handlerIAPItem(pelderixInApp.SKUS[temp].ID);
    }

    public void handlerIAPItem(string id){

        // Passes this store handler along with the SKU id.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseSuccessful(string Id)
    {
            // Each SKU is tested in its own if, so the id is compared against all seven entries
            // rather than stopping at the first match.
            if (Id.Equals(pelderixInApp.SKUS[0].ID)) //remove ads
            {
                
                CustomAnalytics.logDesignEvent("In Apps Purchased Successfully: Remove Ads");
                ConsoliPELDERIXUtills.removeAds();
                RemoveAdsButton.SetActive(false);
								
            }

            if (Id.Equals(pelderixInApp.SKUS[1].ID)) //unlock levels
            {
                CustomAnalytics.logDesignEvent("In Apps Purchased Successfully: Unlock All Levels");
                // The new unlock value is saved before levelCheck is called.
                PlayerPrefs.SetInt("unlockLevel",10);

                Menus_Script_Handler.msh.levelCheck();
            }
            
            if (Id.Equals(pelderixInApp.SKUS[2].ID)) //first coins pack
            {
                
                CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of "+firstPack+" Coins");
                // Coin packs add their set amount to the saved balance, for example a firstPack of
                // 1000 on 250 coins saves 1250.
                myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+firstPack);
            }
            
            if (Id.Equals(pelderixInApp.SKUS[3].ID)) //second coins pack
            {
                CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of "+secondPack+" Coins");
                myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+secondPack);
            }
            
            if (Id.Equals(pelderixInApp.SKUS[4].ID)) //third coins pack
            {
                CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of "+thirdPack+" Coins");
                myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins()+thirdPack);
            }
            
            if (Id.Equals(pelderixInApp.SKUS[5].ID)) //unlock cars
            {
                CustomAnalytics.logDesignEvent("In Apps Purchased Successfully: Unlock All Cars");

                // Marks Car0 through Car4 as unlocked by saving 1 under each key.
                for (int i = 0; i < 5; i++)
                {
                    PlayerPrefs.SetInt("Car" + i, 1);
                }
                
            }
            
            // Combines the level unlock and ad removal above and also hides the unlock-all button.
            if (Id.Equals(pelderixInApp.SKUS[6].ID)) //unlock everything
            {
                CustomAnalytics.logDesignEvent("In Apps Purchased Successfully: Unlock Everything");
                PlayerPrefs.SetInt("unlockLevel",10);

                Menus_Script_Handler.msh.levelCheck();
                ConsoliPELDERIXUtills.removeAds();
                RemoveAdsButton.SetActive(false);
                unlockAllButton.SetActive(false);
            }
    }
    public void RestoreButtonClick(){
        PELDERIXInAppPurchases.restorePurchases(this);
    }
    public void PurchaseFailed(string Id)
    {
        if (pelderixInApp.SKUS[0].ID.Equals(Id))
            {     
                Debug.Log("######################## Remove Ads InApp Canceled ###########################");
                
            }
            
            if (pelderixInApp.SKUS[1].ID.Equals(Id))
            {
            
                Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
            }
            
            if (pelderixInApp.SKUS[2].ID.Equals(Id))
            {
                Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
            }
            
            if (pelderixInApp.SKUS[3].ID.Equals(Id))
            {
                Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
            }
            
            if (pelderixInApp.SKUS[4].ID.Equals(Id))
            {

                Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
            }
            
            if (pelderixInApp.SKUS[5].ID.Equals(Id))
            {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
           
            }

            if (pelderixInApp.SKUS[6].ID.Equals(Id))
            {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
            
            }

            // The purchase sheet closes on every failure callback, whether or not the id matches a
            // known SKU.
            inAppSheet.SetActive(false);

    }

}
