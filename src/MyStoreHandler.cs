/*
 * Keeps a store object alive across scene loads and holds a coin balance in the
 * "totalCoins_Earned" pref. Awake keeps the first instance as myStoreInstance and destroys later
 * copies. Coins come from rewarded videos, but only after initStore turns reward mode on, and from
 * coin-pack purchases. buyProduct only checks the balance against costOfProduct and deducts
 * nothing. Purchase callbacks map SKUS indices to rewards and call Menus_Script_Handler.msh to
 * refresh level locks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyStoreHandler : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{
    public static MyStoreHandler myStoreInstance;
    int totalCoins;

    [Header("######### Rewards per Level #########")]
    public int[] totalRewardsPerLevel;

    [Header("######### Cost of Product #########")]
    public int[] costOfProduct;

    [Header("######### Video Ads Rewards and Coins Packs #########")]
    [SerializeField]
    private bool inMyStoreRewardedAds;
    public int videoReward, firstPack, secondPack, thirdPack;


    [Header("######### Store Related Buttons #########")]
    public GameObject RemoveAdsButton;
    public GameObject unlockAllButton, inAppSheet;

    [Header("######### GSS-INAPPS Script Reference #########")]
    public GSSInAppPurchases gssInApp;

    void Awake()
    {
        if (myStoreInstance == null)
        {
            myStoreInstance = this;
        }
        else if (myStoreInstance != this)
        {
            Destroy(gameObject);
        }
        // Also runs on duplicates, but Destroy still removes them at the end of the frame.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
    }

    public void initStore()
    {
        inMyStoreRewardedAds = true;
    }

    public int getTotalCoins()
    {
        return PlayerPrefs.GetInt("totalCoins_Earned");
    }

    public void disableStore()
    {
        inMyStoreRewardedAds = false ;
    }
    
    public void setTotalCoins(int coins)
    {
        totalCoins = coins;
        // getTotalCoins reads the pref, so the saved value is what later calls see.
        PlayerPrefs.SetInt("totalCoins_Earned", totalCoins);
    }

    public int assignCoinsPerLevel(int levelNumber)
    {
       // levelNumber is a direct array index, from 0 to totalRewardsPerLevel.Length - 1.
       return totalRewardsPerLevel[levelNumber];
    }

    bool returnCheckTotalCoinsForProduct(int productNumber)
    {
        // True when balance >= cost, so 500 coins covers a cost of 500 but not 501.
        if (getTotalCoins() >= costOfProduct[productNumber])
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Buying a product having product number
    public bool buyProduct(int productNumber)
    {
        // Only reports affordability; no coins are removed here.
        if(returnCheckTotalCoinsForProduct(productNumber))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int returnCostOfProduct(int productNumber)
    {
        return costOfProduct[productNumber];
    }

    public void showRewardedAd()
    {
        AdsUtility.showRewardedVideo(this);
    }
        
    public void RewardedVideoComplete()
    {
        // Grants videoReward coins only while reward mode is on; disableStore turns it off, and
        // the flag persists with this object.
        if (inMyStoreRewardedAds)
        {
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + videoReward);
        }
    }

    public void buyInApp(int skuIndex)
    {
        
        handlerIAPItem(gssInApp.SKUS[skuIndex].ID);
    }

    public void handlerIAPItem( string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(gssInApp.SKUS[0].ID))
        {
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
        }

        if (Id.Equals(gssInApp.SKUS[1].ID))
        {
            // Sets the unlock count to a fixed 11 and refreshes overlays through msh, which must
            // exist in the current scene.
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 11);
            Menus_Script_Handler.msh.levelCheck();
        }

        


        if (Id.Equals(gssInApp.SKUS[2].ID))
        {
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + firstPack);
        }

        if (Id.Equals(gssInApp.SKUS[3].ID))
        {
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + secondPack);
        }

        if (Id.Equals(gssInApp.SKUS[4].ID))
        {
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + thirdPack);
        }
        if (Id.Equals(gssInApp.SKUS[5].ID))
        {
            // Marks Car0 to Car4 as unlocked.
            for(int i =0; i < 5; i++)
            {
                PlayerPrefs.SetInt("Car" + i, 1);
            }
        }
        if (Id.Equals(gssInApp.SKUS[6].ID))
        {
            // Bundle that combines the level unlock with ad removal.
            PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 11);
            Menus_Script_Handler.msh.levelCheck();
            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
            unlockAllButton.SetActive(false);
        }

    }

    public void RestoreButtonClick()
    {
        GSSInAppPurchases.restorePurchases(this);
    }

    public void PurchaseFailed(string Id)
    {
        if (gssInApp.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }


        if (gssInApp.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[4].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[5].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
        if (gssInApp.SKUS[6].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        // Hides the purchase sheet after any failure, whatever the SKU.
        inAppSheet.SetActive(false);

    }

}
