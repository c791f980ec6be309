/*
 * Wraps Unity IAP for three consumable coin packs, keeping one instance alive across scene loads.
 * Start begins store setup, and OnInitialized stores the controller in static fields and saves
 * each pack's localized price string to PlayerPrefs. BuyProduct sets IsPurchasing, which shows the
 * shop overlay, and starts a purchase. The store answers later through ProcessPurchase or
 * OnPurchaseFailed, which clear the flag; a purchase matching the requested ID raises
 * OnPurchaseComplete.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class UnityInApp : MonoBehaviour, IStoreListener
{
     /// <summary>
     /// Static so an initialized store outlives a destroyed and recreated component; Start skips
     /// setup while it is set.
     /// </summary>
     static IStoreController m_StoreController;
     static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Not constant: BuyProduct overwrites it with the requested product ID, which ProcessPurchase
    /// then matches.
    /// </summary>
    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    /// <summary>
    /// Receives the ID of a purchase that matches the latest BuyProduct request.
    /// </summary>
    public event Action<string> OnPurchaseComplete;
    
    public static UnityInApp instance;

 

    bool isPurchasing;



    void Awake()
    {
        // Keeps the first instance; a later copy, such as one in a reloaded scene, destroys its
        // own GameObject.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {

        Debug.Log("Initialise");
        
        if (IsInitialized())
        {
           
            return;
        }

        // The ID given to each AddProduct must match a product configured in the store; the result
        // arrives asynchronously in OnInitialized or OnInitializeFailed.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(Utility.COIN_PACK_1, ProductType.Consumable);
        builder.AddProduct(Utility.COIN_PACK_2, ProductType.Consumable);
        builder.AddProduct(Utility.COIN_PACK_3, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Looks up the product and starts an asynchronous purchase whose outcome comes later through
    /// ProcessPurchase or OnPurchaseFailed. When the store is not initialized, it clears
    /// IsPurchasing at once so the overlay hides.
    /// </summary>
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            IsPurchasing = false;
        }
    }

    /// <summary>
    /// The setter shows or hides ShopController's overlay, so ShopController.instance must exist
    /// whenever a purchase starts or ends.
    /// </summary>
    public bool IsPurchasing
    {
        get
        {
            return isPurchasing;
        }
        set
        {
            isPurchasing = value;
            if (isPurchasing)
            {
                ShopController.instance.overlay.SetActive(true);
                
            }
            else
            {
                ShopController.instance.overlay.SetActive(false);

            }
        }

    }

    public void BuyProduct(string productId)
    {
        // Allows one purchase at a time; a call made while another is pending is only logged.
        if (!IsPurchasing)
        {
            IsPurchasing = true;
            kProductIDConsumable = productId;
            this.BuyProductID(productId);

        }
        else
        {
            Debug.Log("Already one item is in processing");
        }
    }
    // Restore purchases
    public void RestorePurchases()
    {
        
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring runs only on iOS and macOS players. The callback only logs the result, and any
        // restored purchases come back through ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    // IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
       
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        OnCompleteInitialisation(controller.products.all);
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Compares the purchased ID ordinally, so case matters, against the three fields. BuyProduct
    /// stores the requested ID in kProductIDConsumable, so buying COIN_PACK_2 makes that pack hit
    /// the first branch and raise OnPurchaseComplete. Every branch then clears IsPurchasing and
    /// returns Complete, telling the store the purchase needs no further processing.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            OnPurchaseComplete?.Invoke(args.purchasedProduct.definition.id);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        // Or ... a subscription product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
           
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
     
        IsPurchasing = false;
        

       return PurchaseProcessingResult.Complete;

    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
       // Logs the store-specific ID, not the product ID; clearing the flag hides the overlay and
       // allows the next BuyProduct.
       Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
       IsPurchasing = false;
    }

    /// <summary>
    /// Saves each coin pack's localized price string in PlayerPrefs under its own key, so it can be
    /// read without the store; any other ID is logged. The case labels require Utility's IDs to be
    /// constants.
    /// </summary>
    void OnCompleteInitialisation(Product[] allProducts)
    {
        foreach(Product product in allProducts)
        {
            Debug.Log("ID : "+product.definition.id+" price "+product.metadata.localizedPriceString);
            switch (product.definition.id)
            {
                case Utility.COIN_PACK_1:
                    PlayerPrefs.SetString(Utility.PACK_1_CURRENCY, product.metadata.localizedPriceString);
                    break;

                case Utility.COIN_PACK_2:
                    PlayerPrefs.SetString(Utility.PACK_2_CURRENCY, product.metadata.localizedPriceString);
                    break;
                case Utility.COIN_PACK_3:
                    PlayerPrefs.SetString(Utility.PACK_3_CURRENCY, product.metadata.localizedPriceString);
                    break;
                default:
                    Debug.Log("Product not found");
                    break;
            }
        }
    }

}
