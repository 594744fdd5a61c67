/*
 * Sets up Unity In-App Purchasing with a fixed product catalog and grants bought items to the game
 * when the store reports a purchase. Start begins initialization only while the static controller
 * is unset, so the store connection outlives this component and later scenes. The store answers
 * asynchronously through the IStoreListener callbacks. OnInitialized stores the controller and
 * extension provider, which every buy or restore call checks first. A buy call only starts the
 * store flow; the reward comes later in ProcessPurchase. That method matches the product ID and
 * adds rubies, yellow hearts or coins to both ManagerScript and the static Save fields, or raises
 * gatinho.maisGatinhos, then refreshes any on-screen counter.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour , IStoreListener
{
    /// <summary>
    /// Assigned in the Inspector; the gatinhos3 purchase activates it and raises maisGatinhos, so
    /// it must be set before that purchase arrives.
    /// </summary>
    public Gatinho gatinho;

    /// <summary>
    /// Static, so every Purchaser instance in every later scene shares one initialized store, and a
    /// new instance skips initialization once this is set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Looked up in Start; every currency grant in ProcessPurchase goes through it.
    /// </summary>
    ManagerScript manager;

    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)
    public static string kProductIDConsumable =    "consumable"; 
    public static string kProductIDNonConsumable =  "nonconsumable";
    public static string kProductIDSubscription =  "subscription"; 

    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";

    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Skipped when an earlier instance already received the controller; IsInitialized also
            // guards the method itself.
            InitializePurchasing();
        }

        manager = FindObjectOfType<ManagerScript>();
    }

    /// <summary>
    /// Registers every product the store can sell and starts initialization. The outcome arrives
    /// later through OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing() 
    {
        // If IAP is initilized return
        if (IsInitialized())
        {
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
        // Continue adding the non-consumable product.
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

        //PRODUTOS CONSUMIVEIS
        builder.AddProduct("rubis5" , ProductType.Consumable );
        // ProcessPurchase compares against these same literal IDs, so renaming a product means
        // changing both places.
        builder.AddProduct("rubis10" , ProductType.Consumable );
        builder.AddProduct("rubis20" , ProductType.Consumable );
        builder.AddProduct("gatinhos3" , ProductType.Consumable );
        builder.AddProduct("amarelos3" , ProductType.Consumable );
        builder.AddProduct("moedas5000" , ProductType.Consumable );
        
      

        //ASSINATURA :
        // The subscription product uses store-specific IDs, in case the Product ID was configured
        // differently between Apple and Google stores.
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
                    { kProductNameAppleSubscription, AppleAppStore.Name },
                    { kProductNameGooglePlaySubscription, GooglePlay.Name },
                });

        
        // Registers this component as the listener that receives the initialization and purchase
        // callbacks below.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// OnInitialized writes both references together, so either one being null means initialization
    /// has not finished or has failed.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }

    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        // Notice how we use the general product identifier in spite of this ID being mapped to
        // custom store-specific identifiers above.
        BuyProductID(kProductIDSubscription);
    }

    /// <summary>
    /// The buy helpers call this, and it also accepts any ID registered in InitializePurchasing,
    /// such as "rubis10". An unregistered ID makes WithID find nothing, and the call only logs.
    /// </summary>
    public void BuyProductID(string productId)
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
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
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
    /// Leaves the static references null, so later buy and restore calls only log that the store is
    /// not initialized; nothing here retries.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    
    

    /// <summary>
    /// The store calls this for each completed or restored transaction. Each branch matches the ID
    /// with an exact ordinal comparison and grants its reward; the first three IDs only log. Every
    /// branch, including an unknown ID, ends in Complete, which tells the store the purchase is
    /// finished and will not be delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a subscription product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        //RUBI 5
        else if (String.Equals(args.purchasedProduct.definition.id, "rubis5", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The live ManagerScript counter and the static Save copy are raised by the same
            // amount.
            manager.rubi += 5;
            Save.rubi += 5;
            try{
            // FindObjectOfType returns null when no RubiBox is in the scene, and the empty catch
            // swallows the resulting exception. The grant still counts when the counter is not on
            // screen.
            FindObjectOfType<RubiBox>().Refresh(manager.rubi);
            }catch{}
        }
        //RUBI 10
        else if (String.Equals(args.purchasedProduct.definition.id, "rubis10", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            manager.rubi += 10;
            Save.rubi += 10;
            try{
            FindObjectOfType<RubiBox>().Refresh(manager.rubi);
            }catch{}
        }
        //RUBI 20
        else if (String.Equals(args.purchasedProduct.definition.id, "rubis20", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            manager.rubi += 20;
            Save.rubi += 20;
            try{
            FindObjectOfType<RubiBox>().Refresh(manager.rubi);
            }catch{}
        }
        //FALANTE GATO 2 (Completo)
        else if (String.Equals(args.purchasedProduct.definition.id, "gatinhos3", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Activates the Gatinho object before raising its count, so the purchase takes effect
            // even when the object was hidden; the count rises by 2.
            gatinho.gameObject.SetActive(true);
            gatinho.maisGatinhos += 2;
        }
        //AMARELO 3
        else if (String.Equals(args.purchasedProduct.definition.id, "amarelos3", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            manager.yellowHeart += 3;
            Save.yellowHeart += 3;
             try{
            FindObjectOfType<YellowBox>().Refresh(manager.yellowHeart);
            }catch{}
        }

        //MOEDAS 5000
        else if (String.Equals(args.purchasedProduct.definition.id, "moedas5000", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Coins go through AddMoedas, while Save.moedas is raised directly by the same 5000.
            manager.AddMoedas(5000);
            Save.moedas += 5000;
            try{
            FindObjectOfType<MoedasBox>().Refresh(manager.moedas);
            }catch{}
        }
        
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unknown ID is only logged and still reaches the Complete result below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific ID rather than the general one; the two differ only for the
    /// subscription product, which was registered with per-store IDs.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
