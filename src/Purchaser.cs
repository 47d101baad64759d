/*
 * Registers the ID and type of every productIAP entry with the store in Start and hands itself to
 * UnityPurchasing.Initialize as the listener, so the store's answers come back through the four
 * IStoreListener methods. OnInitialized keeps the controller in a static field that BuyProductID
 * reads, so a purchase needs initialization to have succeeded first; purchases and failures are
 * only logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class ProductIAP
{
    public string Name;
    public string ID;
    public ProductType type;
}

/// <summary>
/// Opens the store with every productIAP entry and buys products for the shop's ProductButtons.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Awake, so the Purchaser added last is the one Instance gives.
    /// </summary>
    public static Purchaser Instance;
    public static IStoreController m_StoreController;
    public List<ProductIAP> productIAP = new List<ProductIAP>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ProductIAP temp in this.productIAP)
        {
            builder.AddProduct(temp.ID, temp.type);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        Product product = m_StoreController.products.WithID(productId);
        // WithID gives null for an ID never registered, and a registered product the store does
        // not offer has availableToPurchase false; both end in the not-for-sale log.
        if (product != null && product.availableToPurchase)
        {
            Debug.Log("Purchasing product: " + product.definition.id);
            m_StoreController.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("BuyProductID: " + productId + " is not for sale");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("ProcessPurchase: " + args.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
    }
}
