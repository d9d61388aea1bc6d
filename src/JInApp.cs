/*
 * Handles Google Play purchases through AndroidInAppPurchaseManager for four item SKUs plus two
 * coin products. init adds the item SKUs, subscribes the purchase, consume and setup handlers, and
 * connects. A successful setup chains into product retrieval, and only a successful retrieval runs
 * UpdateStoreData and sets _isInited. Purchase methods called before that point only call init,
 * and the purchase is not kept for later. Each item purchase is consumed right away, and the game
 * grants the item only when the consume succeeds, through JAllCalls.CallBackItemPurchased with
 * numbers 1 to 4. This lets each item be bought again.
 */
using UnityEngine;

public class JInApp : MonoBehaviour
{
    public static JInApp instance = null;

    /// <summary>
    /// Becomes true only after product details are retrieved, and nothing in this class sets it
    /// back to false.
    /// </summary>
    static bool _isInited = false;

    public const string COINS_ITEM = "small_coins_bag";

    public const string _ITEM1 = "appleshootermadness.killads";
    public const string _ITEM2 = "appleshootermadness.killbows";
    public const string _ITEM3 = "appleshootermadness.coinspack1";
    public const string _ITEM4 = "appleshootermadness.coinspack2";

    public const string COINS_BOOST = "coins_bonus";

    /// <summary>
    /// Set at the end of init so that repeated calls do not add the event handlers a second time.
    /// </summary>
    static bool ListnersAdded = false;

    void Awake()
    {
        instance = this;
    }

    public static void init()
    {
	    // Once the listeners are added, later calls return here, even if the connection has not
	    // finished yet.
	    if (ListnersAdded)
	        return;

		AndroidInAppPurchaseManager.Client.AddProduct (_ITEM1);
		AndroidInAppPurchaseManager.Client.AddProduct (_ITEM2);

        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM3);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM4);

        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
	    AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

	    AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
	    AndroidInAppPurchaseManager.Client.Connect ();

	    ListnersAdded = true;
    }

    /// <summary>
    /// Always buys item 1; when billing is not ready, this click only starts init.
    /// </summary>
    public void PurchaseProduct()
    {
        if (isInited)
            purchase(_ITEM1);
        else
            init();
    }

    /// <summary>
    /// Ids outside 1 to 4 match no case and buy nothing.
    /// </summary>
    public void PurchaseItem(int id)
    {
        if (isInited)
        {
            switch (id) 
            {
                case 1:
                    purchase(_ITEM1);
                    break;

                case 2:
                    purchase(_ITEM2);
                    break;

                case 3:
                    purchase(_ITEM3);
                    break;

                case 4:
                    purchase(_ITEM4);
                    break;
            }
        }
        else
            init();
    }

    /// <summary>
    /// The string is passed through as the SKU, so any product id the store knows can be bought
    /// here.
    /// </summary>
    public void PurchaseItem(string id)
    {
        if (isInited)
            purchase(id);
        else
            init();
    }

    public static void purchase(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }

    public static void consume(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Consume(SKU);
    }


    public static bool isInited
    {
        get { return _isInited; }
    }

    /// <summary>
    /// Runs after a successful purchase. Items 1 to 4 are consumed here and rewarded later in
    /// OnProcessingConsumeProduct, while COINS_BOOST is enabled at once and is never consumed.
    /// </summary>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU) 
        {
            case _ITEM1:
                consume(_ITEM1);
                break;

            case _ITEM2:
                consume(_ITEM2);
                break;

            case _ITEM3:
                consume(_ITEM3);
                break;

            case _ITEM4:
                consume(_ITEM4);
                break;

            case COINS_BOOST:
                GameDataExample.EnableCoinsBoost();
                break;
        }
    }

    /// <summary>
    /// Grants items by number, for example _ITEM3 calls CallBackItemPurchased(3). Item 1 also
    /// notifies JAdController. A consumed COINS_ITEM does nothing here.
    /// </summary>
    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU) 
        {
            case COINS_ITEM:
                break;

            case _ITEM1:
                JAllCalls.instance.CallBackItemPurchased(1);
                JAdController.instance.NoAdsPurchasedSucc();
                break;

            case _ITEM2:
                JAllCalls.instance.CallBackItemPurchased(2);
                break;

            case _ITEM3:
                JAllCalls.instance.CallBackItemPurchased(3);
                break;

            case _ITEM4:
                JAllCalls.instance.CallBackItemPurchased(4);
                break;
        }
    }

    private static void OnProductPurchased(BillingResult result)
    {

		if(result.IsSuccess) {		
			OnProcessingPurchasedProduct(result.Purchase);
		} else {
		}
	}
	private static void OnProductConsumed(BillingResult result)
    {
		if(result.IsSuccess) {
			OnProcessingConsumeProduct(result.Purchase);
		} else {
		}
	}
	
	private static void OnBillingConnected(BillingResult result) {
		// Unsubscribes first, so this handler runs once for each subscription made in init.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if(result.IsSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails ();
		} 
    }
	
	private static void OnRetrieveProductsFinised(BillingResult result) {
		// Also unsubscribes itself; a failed retrieval leaves _isInited false.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if(result.IsSuccess) {
			UpdateStoreData();
			_isInited = true;
		}
                else
                {
		}
    }

    /// <summary>
    /// Restores owned products when billing starts. An owned COINS_ITEM is consumed, and its
    /// consume result does nothing. An owned COINS_BOOST is enabled again. Items 1 to 4 are not
    /// checked here.
    /// </summary>
    private static void UpdateStoreData()
    {
        foreach (GoogleProductTemplate template in AndroidInAppPurchaseManager.Client.Inventory.Products) {
        }

        //Check if the product is purchased.
        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(COINS_ITEM))
        {
            consume(COINS_ITEM);
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(COINS_BOOST))
        {
            GameDataExample.EnableCoinsBoost();
        }
    }

}
