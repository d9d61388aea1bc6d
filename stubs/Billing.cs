// Stand-in for the Android in-app billing plug-in (the app store): answers a frame later; a purchase is unpaid unless Pays is set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingResult
{
    public bool IsSuccess;
    public GooglePurchaseTemplate Purchase;
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class GoogleProductTemplate
{
}

public class BillingInventory
{
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    internal HashSet<string> owned = new HashSet<string>();

    public bool IsProductPurchased(string sku)
    {
        return owned.Contains(sku);
    }
}

public class AndroidInAppPurchaseManager
{
    public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;

    public bool Pays;
    public BillingInventory Inventory = new BillingInventory();

    static AndroidInAppPurchaseManager()
    {
        Engine.OnReset += () =>
        {
            Client.Pays = false;
            Client.Inventory.owned.Clear();
        };
    }

    static BillingResult Result(bool success, string sku)
    {
        return new BillingResult { IsSuccess = success, Purchase = success ? new GooglePurchaseTemplate { SKU = sku } : null };
    }

    /// <summary>
    /// Does nothing in this stub, whereas the plug-in adds the product to those it retrieves.
    /// </summary>
    public void AddProduct(string sku)
    {
    }

    public void Connect()
    {
        Engine.Later(() =>
        {
            if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(Result(true, null));
        });
    }

    public void RetrieveProducDetails()
    {
        Engine.Later(() =>
        {
            if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(Result(true, null));
        });
    }

    public void Purchase(string sku)
    {
        Debug.Log("[Billing] store sheet shown: " + sku);
        Engine.Later(() =>
        {
            Debug.Log("[Billing] " + (Pays ? "paid: " : "not paid: ") + sku);
            if (Pays) Inventory.owned.Add(sku);
            if (ActionProductPurchased != null) ActionProductPurchased(Result(Pays, sku));
        });
    }

    public void Consume(string sku)
    {
        Engine.Later(() =>
        {
            bool owned = Inventory.owned.Remove(sku);
            if (ActionProductConsumed != null) ActionProductConsumed(Result(owned, sku));
        });
    }
}

public static class GameDataExample
{
    public static void EnableCoinsBoost()
    {
        Debug.Log("[Billing] coins boost on");
    }
}
