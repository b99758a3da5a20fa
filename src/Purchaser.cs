/*
 * A persistent singleton registers car products with Unity IAP as non-consumables, starts
 * purchases and restores, and records completed car purchases. As the IStoreListener, it receives
 * Unity IAP's callbacks in OnInitialized, ProcessPurchase and OnPurchaseFailed. The controller and
 * extension provider saved in OnInitialized gate BuyProductID and RestorePurchases. A recognised
 * purchase marks the car as owned in PlayerPrefs under its object name, except in the Garage
 * scene, and then raises CarPurchased. Failures detected locally or reported by the store raise
 * PurchaseFailed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public const string Car1Nimi  = "car_1_nimi"  ;
    public const string Car2Icecream  = "car_2_icecream"  ;
    public const string Car3Cowboy  = "car_3_cowboy"  ;
    public const string Car4Pig  = "car_4_pig"  ;
    public const string Car5Offroad  = "car_5_offroad"  ;
    public const string Car6Milk  = "car_6_milkman"  ;
    public const string Car7Muscle  = "car_7_muscle"  ;
    public const string Car8Piver  = "car_8_piver"  ;
    public const string Car9Ropsche  = "car_9_ropsche"  ;
    public const string Car10Raffiri  = "car_10_raffiri"  ;
    public const string Car11UFO = "car_11_ufo";

    /// <summary>
    /// ProcessPurchase accepts only IDs in this list; Car1Nimi is listed but is not added to the
    /// builder in InitializePurchasing.
    /// </summary>
    private readonly string[] Cars =
    {
        Car1Nimi,
        Car2Icecream,
        Car3Cowboy,
        Car4Pig,
        Car5Offroad,
        Car6Milk,
        Car7Muscle,
        Car8Piver,
        Car9Ropsche,
        Car10Raffiri,
        Car11UFO
    };

    public CarInfoList CarsList;
    public static Purchaser Instance;
    
    /// <summary>
    /// Both events start with empty handlers so they can be raised without a null check.
    /// </summary>
    public event Action<string> CarPurchased = (a) => { };
    public event System.Action PurchaseFailed = () => { };

    private IStoreController m_StoreController;          
    private IExtensionProvider m_StoreExtensionProvider;

    private void Awake()
    {
        // A second instance, for example from reloading the scene, destroys itself, so the first
        // one persists across scene loads.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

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

        // Each product below uses the same ID on both the Apple and Google stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(Car2Icecream, ProductType.NonConsumable, new IDs
        {
            { Car2Icecream, AppleAppStore.Name },
            { Car2Icecream, GooglePlay.Name },
        });
		
		builder.AddProduct(Car3Cowboy, ProductType.NonConsumable, new IDs
        {
            { Car3Cowboy, AppleAppStore.Name },
            { Car3Cowboy, GooglePlay.Name },
        });
        
		builder.AddProduct(Car4Pig, ProductType.NonConsumable, new IDs
        {
            { Car4Pig, AppleAppStore.Name },
            { Car4Pig, GooglePlay.Name },
        });
        
		builder.AddProduct(Car5Offroad, ProductType.NonConsumable, new IDs
        {
            { Car5Offroad, AppleAppStore.Name },
            { Car5Offroad, GooglePlay.Name },
        });
        
		builder.AddProduct(Car6Milk, ProductType.NonConsumable, new IDs
        {
            { Car6Milk, AppleAppStore.Name },
            { Car6Milk, GooglePlay.Name },
        });
        
		builder.AddProduct(Car7Muscle, ProductType.NonConsumable, new IDs
        {
            { Car7Muscle, AppleAppStore.Name },
            { Car7Muscle, GooglePlay.Name },
        });
        
		builder.AddProduct(Car8Piver, ProductType.NonConsumable, new IDs
        {
            { Car8Piver, AppleAppStore.Name },
            { Car8Piver, GooglePlay.Name },
        });
        
		builder.AddProduct(Car9Ropsche, ProductType.NonConsumable, new IDs
        {
            { Car9Ropsche, AppleAppStore.Name },
            { Car9Ropsche, GooglePlay.Name },
        });
        
		builder.AddProduct(Car10Raffiri, ProductType.NonConsumable, new IDs
        {
            { Car10Raffiri, AppleAppStore.Name },
            { Car10Raffiri, GooglePlay.Name },
        });
       
		builder.AddProduct(Car11UFO, ProductType.NonConsumable, new IDs
        {
            { Car11UFO, AppleAppStore.Name },
            { Car11UFO, GooglePlay.Name },
        });
        
        // Initialization is asynchronous; the outcome arrives through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Both are set only in OnInitialized, so this stays false until the store reports success.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyCar(string CarId)
    {
        BuyProductID(CarId);
    }

    void BuyProductID(string productId)
    {
        try
        {
            // Only immediate problems raise PurchaseFailed here; the real result comes later
            // through ProcessPurchase or OnPurchaseFailed.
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
                    PurchaseFailed();
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
                PurchaseFailed();
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            PurchaseFailed();
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            PurchaseFailed();
            return;
        }

        // Restore runs only on iOS and macOS players; restored transactions are delivered through
        // ProcessPurchase. Other platforms report it as a failure.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs the success flag and raises no event.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            PurchaseFailed();
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The failure is only logged; later BuyCar calls then fail with the "Not initialized"
        // path.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string carInAppId = args.purchasedProduct.definition.id;
        
        if (Cars.Contains(carInAppId))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Car: '{0}'", carInAppId));

            // In the Garage scene the PlayerPrefs flag is not written here; only CarPurchased is
            // raised.
            if (SceneManager.GetActiveScene().name != "Garage")
            {
                // First throws InvalidOperationException if no CarsList entry has this InAppId.
                var carInfo = CarsList.Cars.First(car => car.InAppId == carInAppId);
                var carName = carInfo.Car.name;
                // The ownership key is the car object's name, with value 1.
                PlayerPrefs.SetInt(carName, 1);
                PlayerPrefs.Save();
            }
            
            CarPurchased(carInAppId);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", carInAppId));
        }

        // Complete is returned even for unrecognised IDs, so the store treats the transaction as
        // finished and will not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        PurchaseFailed();
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
