using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store's products, bought through the billing service by index: the 20, 50, 150 and 500 hint
/// packs and remove ads. A paid purchase grants its product; anything else grants nothing.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser instance;
    public static string[] productIds = { "hints20", "hints50", "hints150", "hints500", "removeads" };
    private static int[] hintCounts = { 20, 50, 150, 500 };
    private IStoreController storeController;

    void Awake()
    {
        instance = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance();
        for (int i = 0; i < productIds.Length; i++)
        {
            builder.AddProduct(productIds[i], i < hintCounts.Length ? ProductType.Consumable : ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProduct(int index)
    {
        if (storeController == null)
        {
            Debug.Log("BuyProduct FAIL. Not initialized.");
            return;
        }
        storeController.InitiatePurchase(productIds[index]);
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        int index = Array.IndexOf(productIds, args.purchasedProduct.definition.id);
        Debug.Log("ProcessPurchase: PASS. Product: " + productIds[index]);
        if (index < hintCounts.Length)
        {
            GameManager1.Instance.AddHint(hintCounts[index]);
            UIScreenController.Instance.Show("hintpopup", false, false, true, Tween.TweenStyle.EaseOut, null, hintCounts[index]);
        }
        else
        {
            PlayerPrefs.SetInt("AdFree", 1);
            UIScreenMain.instance.AdFreeChange();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: FAIL. Product: " + product.definition.id + ", PurchaseFailureReason: " + failureReason);
    }
}
