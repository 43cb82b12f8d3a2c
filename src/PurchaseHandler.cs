/*
 * Connects the game to Unity Purchasing. It registers the purchasable products, each mapped to one
 * store ID used for both Apple and Google Play, and starts an asynchronous initialization whose
 * result comes back through the IStoreListener callbacks. The controller and extension provider
 * are kept in static fields once OnInitialized fires, and every buy or restore checks them first.
 * The static Buy methods map a game-side choice to a product ID and start the purchase only when
 * the store is ready and the product is available. Failures are only logged. ProcessPurchase
 * routes each completed purchase by ID to CallBackHandler.ShopCallback.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseHandler : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so they are shared by every instance; both stay null until OnInitialized, and
    /// IsInitialized needs both to be set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private CallBackHandler _callBackHandler;

    private static string kProductIDConsumable =    "consumable";
    private static string kProductIDNonConsumable = "nonconsumable";
    private static string kProductIDSubscription = "subscription";

    /// <summary>
    /// Game-side product IDs; the same strings are registered with the builder, matched in
    /// ProcessPurchase and passed to ShopCallback, so all three places must agree.
    /// </summary>
    private static string PRODUCT_ID_REMOVE_ADS = "NO_ADS";
    private static string PRODUCT_ID_COINS_1 = "COINS_1";
    private static string PRODUCT_ID_COINS_2 = "COINS_2";
    private static string PRODUCT_ID_COINS_3 = "COINS_3";
    private static string PRODUCT_ID_COINS_4 = "COINS_4";
    private static string PRODUCT_ID_COINS_5 = "COINS_5";
    private static string PRODUCT_ID_COINS_6 = "COINS_6";

    private static string kProductNameAppleConsumable =    "com.unity3d.test.services.purchasing.consumable";
    private static string kProductNameAppleNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    private static string kProductNameAppleSubscription =  "com.unity3d.test.services.purchasing.subscription";

	/// <summary>
	/// Store-specific IDs; each one is registered under both the Apple and Google Play store names.
	/// </summary>
	private static string kProductNameRemoveAds = "com.landetra.actionbowling2.noads";
    private static string kProductNameCoins1 = "com.landetra.actionbowling2.boosterpack";
    private static string kProductNameCoins2 = "com.landetra.actionbowling2.actionpack";
    private static string kProductNameCoins3 = "com.landetra.actionbowling2.partypack";
    private static string kProductNameCoins4 = "com.landetra.actionbowling2.deluxepack";
    private static string kProductNameCoins5 = "com.landetra.actionbowling2.megapack";
    private static string kProductNameCoins6 = "com.landetra.actionbowling2.ultrapack";
    
    private static string kProductNameGooglePlayConsumable =    "com.unity3d.test.services.purchasing.consumable";
    private static string kProductNameGooglePlayNonConsumable = "com.unity3d.test.services.purchasing.nonconsumable";
    private static string kProductNameGooglePlaySubscription =  "com.unity3d.test.services.purchasing.subscription";

    void Start()
    {       
        // Skips initialization when a controller already exists in the shared static field.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing() 
    {
        if (IsInitialized())
        {
            return;
        }
        // Products are added to this builder before Initialize receives it.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // noads
        builder.AddProduct(PRODUCT_ID_REMOVE_ADS, ProductType.Consumable, new IDs() {
            { kProductNameRemoveAds, AppleAppStore.Name },
			{ kProductNameRemoveAds, GooglePlay.Name }
        });
        // coins_1
        builder.AddProduct(PRODUCT_ID_COINS_1, ProductType.Consumable, new IDs() {
			{ kProductNameCoins1, AppleAppStore.Name },
			{ kProductNameCoins1, GooglePlay.Name }
        });
        // coins_2
        builder.AddProduct(PRODUCT_ID_COINS_2, ProductType.Consumable, new IDs() {
            { kProductNameCoins2, AppleAppStore.Name },
			{ kProductNameCoins2, GooglePlay.Name }
        });
        // coins_3
        builder.AddProduct(PRODUCT_ID_COINS_3, ProductType.Consumable, new IDs() {
            { kProductNameCoins3, AppleAppStore.Name },
			{ kProductNameCoins3, GooglePlay.Name }
        });
        // coins_4
        builder.AddProduct(PRODUCT_ID_COINS_4, ProductType.Consumable, new IDs() {
            { kProductNameCoins4, AppleAppStore.Name },
			{ kProductNameCoins4, GooglePlay.Name }
        });
        // coins_5
        builder.AddProduct(PRODUCT_ID_COINS_5, ProductType.Consumable, new IDs() {
            { kProductNameCoins5, AppleAppStore.Name },
			{ kProductNameCoins5, GooglePlay.Name }
        });
        // coins_6
        builder.AddProduct(PRODUCT_ID_COINS_6, ProductType.Consumable, new IDs() {
            { kProductNameCoins6, AppleAppStore.Name },
			{ kProductNameCoins6, GooglePlay.Name }
        });

        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed on this object. Until then, purchases log "Not initialized" and do
        // nothing.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Logs the state of both fields on every call and returns true only when both are non-null.
    /// </summary>
    private static bool IsInitialized()
    {
        if (m_StoreController == null)
        {
            Debug.Log("m_StoreController = null");
        }
        if (m_StoreExtensionProvider == null)
        {
            Debug.Log("m_StoreExtensionProvider = null");
        }
        Debug.Log("m_StoreController - Status: " + m_StoreController + "/m_StoreExtensionProvider - Status: " + m_StoreExtensionProvider);
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Values 1 to 6 map to COINS_1 to COINS_6; for example, 3 buys COINS_3. Any other value
    /// matches no case and does nothing beyond the log line.
    /// </summary>
    public static void BuyConsumable(int _consumableType)
    {
        Debug.Log("PurchaseType = Coin" + _consumableType);
        switch (_consumableType)
        {
            case 1:
            {	
				BuyProductID(PRODUCT_ID_COINS_1);
            }
            break;

            case 2:
            {
				BuyProductID(PRODUCT_ID_COINS_2);
            }
            break;

            case 3:
            {
				BuyProductID(PRODUCT_ID_COINS_3);
            }
            break;

            case 4:
            {
				BuyProductID(PRODUCT_ID_COINS_4);
            }
            break;

            case 5:
            {
				BuyProductID(PRODUCT_ID_COINS_5);

            }
            break;

            case 6:
            {
				BuyProductID(PRODUCT_ID_COINS_6);

            }
            break;
        }
    }


    public static void BuyNonConsumable()
    {
        // Buys the remove-ads product through the same path as the coin packs.
        BuyProductID(PRODUCT_ID_REMOVE_ADS);
    }

    public static void BuySubscription()
    {
    }

    /// <summary>
    /// Any exception is caught and logged, so callers never see a failure. The outcome of a started
    /// purchase arrives later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    private static void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                // WithID returns null for an ID that was not registered, so this also covers
                // unknown IDs.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProduct2D: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    /// <summary>
    /// Restores only through the Apple extension on iPhone or macOS players; other platforms just
    /// log.
    /// </summary>
    public void RestorePurchases()
    {

        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs the result; any restored transactions are delivered through
            // ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
    {
        Debug.Log("OnInitialized: PASS");
        // Storing both objects here is what makes IsInitialized return true.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Only logs, so the static fields stay null and later buy or restore calls log "Not
    /// initialized".
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The callback handler is fetched on every purchase, so the FutileMain instance must exist
        // by then.
        _callBackHandler = FutileMain.instance.CallBackHandler;
        // Ordinal comparison, so IDs must match exactly, including case.
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_REMOVE_ADS, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _callBackHandler.ShopCallback(PRODUCT_ID_REMOVE_ADS);
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_COINS_1, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _callBackHandler.ShopCallback(PRODUCT_ID_COINS_1);
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_COINS_2, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _callBackHandler.ShopCallback(PRODUCT_ID_COINS_2);
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_COINS_3, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _callBackHandler.ShopCallback(PRODUCT_ID_COINS_3);
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_COINS_4, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _callBackHandler.ShopCallback(PRODUCT_ID_COINS_4);
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_COINS_5, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _callBackHandler.ShopCallback(PRODUCT_ID_COINS_5);
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_COINS_6, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _callBackHandler.ShopCallback(PRODUCT_ID_COINS_6);
        }
		
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned for every product, including unrecognized ones, so the store treats
        // each transaction as finished.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID of the product rather than the game-side ID.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

}
