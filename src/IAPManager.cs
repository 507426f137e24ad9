using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Singleton store listener for the single non-consumable "no ads" product. The first instance
/// whose Start runs keeps the role.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static string PRODUCET_NO_ADD = "no_ads";

    public static IAPManager Instance { get; set; }
    /// <summary>
    /// Static, so the store connection outlives this component and is not set up a second time.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Use this for initialization
    void Start ()
    {
        // A later instance removes its own component, so only one listener owns the static store
        // references.
        if( Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance = this;
		// If we haven't set up the Unity Purchasing reference
        if( m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

                // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCET_NO_ADD, ProductType.NonConsumable);
        // Completion arrives asynchronously through OnInitialized or OnInitializeFailed. Until
        // then, purchase attempts only log a failure.
        UnityPurchasing.Initialize(this, builder);
    }
    
    
    /// <summary>
    /// Both references are set together in OnInitialized, so either one being null means
    /// initialization has not finished.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    
    
    public void BuyNoAd()
    {
        BuyProductID(PRODUCET_NO_ADD);
    }

    /// <summary>
    /// Every branch clears the input manager's UI-click flag after the frame ends. Without that, a
    /// failed or pending purchase would leave taps ignored.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);
            
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
                InputManager.Instance.SetOffUiClicked();
            }
			// Otherwise ...
            else
            {
                InputManager.Instance.SetOffUiClicked();
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
		// Otherwise ...
        else
        {
            InputManager.Instance.SetOffUiClicked();
            // ... report the fact Purchasing has not succeeded initializing yet.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    
    
    //  
    // --- IStoreListener
    //
    
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
    }
    
    
    /// <summary>
    /// Nothing retries here. The references stay null and later purchase attempts log "Not
    /// initialized".
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    
    
    /// <summary>
    /// Ads are removed only when the id matches the registered one exactly, using a case-sensitive
    /// ordinal comparison.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCET_NO_ADD, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Saved state is written before GameManager is notified, so the flag is kept even if
            // the notification throws.
            GameUtils.Instance.gameStatesHolder.NoAds();
            GameManager.Instance.AdsRemoved();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. The purchase is delivered locally right away, 
        // so it is always reported as complete.
        return PurchaseProcessingResult.Complete;
    }

    
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", 
                                product.definition.storeSpecificId, failureReason));
    }
}
