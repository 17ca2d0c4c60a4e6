/*
 * Sets up in-app purchasing through Unity Purchasing and changes the player's ad and coin state
 * when products are bought or already owned. Start calls InitializePurchasing only while the
 * static store controller is null. InitializePurchasing registers a fixed product catalogue and
 * passes this component to UnityPurchasing as its listener. OnInitialized then stores the
 * controller and extension provider in static fields, which IsInitialized, BuyProductID and
 * RestorePurchases read, and turns ads off for any owned ad-removing product. ProcessPurchase
 * clears the ad flag for each completed purchase that matches one of these products, while the
 * public On* handlers add coins, clear the ad flag, refresh the "Mark" UI and log an analytics
 * event.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using SolitaireGame;

namespace CompleteProject
{
    /// <summary>
    /// Implements IStoreListener, so Unity Purchasing reports initialization, purchases and
    /// failures back to this instance through the four callback methods below.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        private CrossPlatformValidator validator;

        public static string kProductIDConsumable = "consumable";
        public static string kProductIDNonConsumable = "nonconsumable";
        public static string kProductIDSubscription = "subscription";

        /// <summary>
        /// The product IDs must match the IDs set up in the store exactly. ProcessPurchase and
        /// OnInitialized compare them ordinally, so a change in case or punctuation stops the
        /// match.
        /// </summary>
        public static string NoADS = "wordcracker_noads1.99"; //移除广告
         public static string Coins240 = "wordcrack_240coins.";


        public static string Coins720 = "wordcrack_720coins.";
        public static string Coins1340 = "wordcrack_1340coins.";
        public static string Coins2940 = "wordcrack_2940coins.";
        public static string Coins6240 = "wordcracker_6240coins.";
        public static string Coins10000 = "wordcracker_10000coins.";
        public static string Coins720Consumable = "wordcrack_2.99consumable";
        public static string Coins1340Consumable = "wordcrack_4.99consumable";
        public static string Coins2940Consumable = "wordcrack_9.99consumable";
        public static string Coins6240Consumable = "wordcrack_19.99consumable";
        public static string Coins10000Consumable = "wordcrack_29.99consumable";             //消费品

        public static string DailySaleConsumable = "wordcracker_holidaypack1.99"; //每日特惠

        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

        /// <summary>
        /// Static, so every Purchaser instance shares one controller. Start reads it to skip
        /// initialization once a store controller exists.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
        private static Action<bool> iw;

        /// <summary>
        /// Start is the entry point: initialization runs only while no controller has been stored.
        /// </summary>
        private void Start()
        {
            Debug.Log("IapStart");
            if (m_StoreController == null)
            {
                Debug.Log("Iapstorecontrollernull");
                InitializePurchasing();
            }
                
        }

        /// <summary>
        /// Registers the catalogue and starts initialization. The early return keeps the store from
        /// being initialized a second time once OnInitialized has set both static fields.
        /// </summary>
        public void InitializePurchasing()
        {
            Debug.Log("IapInitialize");
            if (IsInitialized())
            {
                return;
            }

            // Adds thirteen products: NoADS and the five larger coin packs as non-consumables, and
            // Coins240, the five consumable packs and the daily sale as consumables.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(NoADS, ProductType.NonConsumable);
            builder.AddProduct(Coins240, ProductType.Consumable);
            builder.AddProduct(Coins720, ProductType.NonConsumable);
            builder.AddProduct(Coins1340, ProductType.NonConsumable);
            builder.AddProduct(Coins2940, ProductType.NonConsumable);
            builder.AddProduct(Coins6240, ProductType.NonConsumable);
            builder.AddProduct(Coins10000, ProductType.NonConsumable);
            builder.AddProduct(Coins720Consumable, ProductType.Consumable);
            builder.AddProduct(Coins1340Consumable, ProductType.Consumable);
            builder.AddProduct(Coins2940Consumable, ProductType.Consumable);
            builder.AddProduct(Coins6240Consumable, ProductType.Consumable);
            builder.AddProduct(Coins10000Consumable, ProductType.Consumable);
            builder.AddProduct(DailySaleConsumable, ProductType.Consumable);
            Debug.Log("Iapaddproductend");
            // The store answers later through OnInitialized or OnInitializeFailed, not during this
            // call.
            UnityPurchasing.Initialize(this, builder);
            Debug.Log(" UnityPurchasing.Initialize(this, builder);isInitialized"+ IsInitialized());
            // RestorePurchases returns at once unless both static fields are already set. Until
            // OnInitialized has run, this call does nothing.
            RestorePurchases();
        }

        /// <summary>
        /// Both references come from OnInitialized, so this stays false until the store has
        /// reported success.
        /// </summary>
        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Each of these three buy methods passes one of the kProductID constants to BuyProductID.
        /// A purchase starts only if the store controller knows a product with exactly that ID.
        /// </summary>
        public void BuyConsumable()
        {
            BuyProductID(kProductIDConsumable);
        }


        public void BuyNonConsumable()
        {
            BuyProductID(kProductIDNonConsumable);
        }


        public void BuySubscription()
        {
            BuyProductID(kProductIDSubscription);
        }


        /// <summary>
        /// Starts a purchase only when the store is initialized and the product exists and can be
        /// bought. In every other case the method returns without doing anything or reporting
        /// anything.
        /// </summary>
        void BuyProductID(string productId)
        {
            if (IsInitialized())
            {
                // WithID returns null when no registered product has this ID, so the null check
                // below is needed.
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    // The result arrives later through ProcessPurchase or OnPurchaseFailed.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                }
            }
            else
            {
            }
        }


        /// <summary>
        /// Restores purchases only on iOS and macOS players, through the Apple extension. On other
        /// platforms nothing happens here.
        /// </summary>
        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                // The success flag passed to the callback is ignored. Restored transactions are
                // delivered through ProcessPurchase instead.
                apple.RestoreTransactions((result) =>
                {
                });
            }
            else
            {
            }
        }


        /// <summary>
        /// Stores the controller and extension provider, which makes IsInitialized true. It then
        /// turns ads off for owned products, which also covers purchases made in earlier sessions.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            // Only products with a receipt count. For example, if Coins1340 has a receipt,
            // isShowAd becomes false. Coins240, the consumable packs and the daily sale never
            // change the flag here.
            foreach (var item in m_StoreController.products.all)
            {
                if (item.hasReceipt == true)
                {
                    string productId = item.definition.id;
                    if (productId == Coins720 || productId == Coins1340 || productId == Coins2940 || productId == Coins6240 || productId == Coins10000
                        || productId == NoADS)
                    {
                        AppMain.Instance.UserData.isShowAd = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only logs the reason. Reasons not listed in the switch produce just the first log line,
        /// and nothing retries initialization.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Billing failed to initialize!");

            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.Log("Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.Log("No products available for purchase!");
                    break;
            }
        }
        /// <summary>
        /// Compares the purchased ID with the known products. NoADS and the five larger coin packs
        /// clear isShowAd, while Coins240 and every other ID change nothing. Coins are not added
        /// here.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Debug.Log("ProcessPurchase" + args);
            if (String.Equals(args.purchasedProduct.definition.id, NoADS, StringComparison.Ordinal))
            {
                AppMain.Instance.UserData.isShowAd = false;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, Coins240, StringComparison.Ordinal))
            {
                
            }
            else if (String.Equals(args.purchasedProduct.definition.id, Coins720, StringComparison.Ordinal))
            {
                AppMain.Instance.UserData.isShowAd = false;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, Coins1340, StringComparison.Ordinal))
            {
                AppMain.Instance.UserData.isShowAd = false;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, Coins2940, StringComparison.Ordinal))
            {
                AppMain.Instance.UserData.isShowAd = false;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, Coins6240, StringComparison.Ordinal))
            {
                AppMain.Instance.UserData.isShowAd = false;
            }
            else if (String.Equals(args.purchasedProduct.definition.id, Coins10000, StringComparison.Ordinal))
            {
                AppMain.Instance.UserData.isShowAd = false;
            }
            else
            {
            }

            // Complete is returned for every product, matched or not. This tells the store the
            // transaction is finished, so it is not delivered again.
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// Failed purchases are ignored, and the player's state is unchanged.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
        }
        /// <summary>
        /// Applies ad removal directly. It clears the flag, refreshes the "Mark" UI if it is open,
        /// and logs the product name to Firebase Analytics.
        /// </summary>
        public void OnRemoveAds()
        {
            AppMain.Instance.UserData.isShowAd = false;
            // GetUI may return null when that UI is not present, and the refresh is then skipped.
            GameObject markGo = UIManager.Instance.GetUI("Mark");
            if (markGo != null)
            {
                markGo.GetComponent<UICtrlMark>().UpdateNoAd();
            }
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                 "ProductName",
                                 "RemoveAd");
        }

        /// <summary>
        /// Adds 240 coins and plays the coin animation, but leaves the ad flag as it is. This
        /// differs from the larger packs below.
        /// </summary>
        public void OnCoins240()
        {
            AppMain.Instance.UserData.Money += 240;
            MoneyMove._instance.FlyCoins();
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                "ProductName",
                                "240Coins");
        }
        /// <summary>
        /// Adds the coins, plays the animation and also removes ads. For example, a balance of 100
        /// becomes 820 and isShowAd becomes false. None of the On* handlers is called from within
        /// this class.
        /// </summary>
        public void OnCoins720()
        {
            AppMain.Instance.UserData.Money += 720;
            MoneyMove._instance.FlyCoins();
            AppMain.Instance.UserData.isShowAd = false;
            GameObject markGo = UIManager.Instance.GetUI("Mark");
            if (markGo != null)
            {
                markGo.GetComponent<UICtrlMark>().UpdateNoAd();
            }
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                 "ProductName",
                                 "720Coins");
        }
        /// <summary>
        /// Same steps as OnCoins720, adding 1340 coins.
        /// </summary>
        public void OnCoins1340()
        {
            AppMain.Instance.UserData.Money += 1340;
            MoneyMove._instance.FlyCoins();
            AppMain.Instance.UserData.isShowAd = false;
            GameObject markGo = UIManager.Instance.GetUI("Mark");
            if (markGo != null)
            {
                markGo.GetComponent<UICtrlMark>().UpdateNoAd();
            }
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                 "ProductName",
                                 "1340Coins");
        }
        /// <summary>
        /// Same steps as OnCoins720, adding 2940 coins.
        /// </summary>
        public void OnCoins2940()
        {
            AppMain.Instance.UserData.Money += 2940;
            MoneyMove._instance.FlyCoins();
            AppMain.Instance.UserData.isShowAd = false;
            GameObject markGo = UIManager.Instance.GetUI("Mark");
            if (markGo != null)
            {
                markGo.GetComponent<UICtrlMark>().UpdateNoAd();
            }
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                 "ProductName",
                                 "2940Coins");
        }

        /// <summary>
        /// Same steps as OnCoins720, adding 6240 coins.
        /// </summary>
        public void OnCoins6240()
        {
            AppMain.Instance.UserData.Money += 6240;
            MoneyMove._instance.FlyCoins();
            AppMain.Instance.UserData.isShowAd = false;
            GameObject markGo = UIManager.Instance.GetUI("Mark");
            if (markGo != null)
            {
                markGo.GetComponent<UICtrlMark>().UpdateNoAd();
            }
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                 "ProductName",
                                 "6240Coins");
        }

        /// <summary>
        /// Same steps as OnCoins720, adding 10000 coins.
        /// </summary>
        public void OnCoins10000()
        {
            AppMain.Instance.UserData.Money += 10000;
            MoneyMove._instance.FlyCoins();
            AppMain.Instance.UserData.isShowAd = false;
            GameObject markGo = UIManager.Instance.GetUI("Mark");
            if (markGo != null)
            {
                markGo.GetComponent<UICtrlMark>().UpdateNoAd();
            }
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                 "ProductName",
                                 "100000Coins");
        }
        /// <summary>
        /// Same steps as OnCoins720, adding 1060 coins and writing a debug log first. No product ID
        /// in this class matches this amount.
        /// </summary>
        public void OnCoins1060()
        {
            Debug.Log("1060");
            AppMain.Instance.UserData.Money += 1060;
            MoneyMove._instance.FlyCoins();
            AppMain.Instance.UserData.isShowAd = false;
            GameObject markGo = UIManager.Instance.GetUI("Mark");
            if (markGo != null)
            {
                markGo.GetComponent<UICtrlMark>().UpdateNoAd();
            }
            Firebase.Analytics.FirebaseAnalytics.LogEvent("Purchaser",
                                 "ProductName",
                                 "1060Coins");
        }
    }
}
