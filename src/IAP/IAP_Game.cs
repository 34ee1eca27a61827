/*
 * Sets up Unity IAP with four consumable products and turns a completed purchase into an in-game
 * credit. Start builds the catalogue and starts initialisation, and OnInitialized keeps the store
 * controller that Buy needs. Buy blocks overlapping purchases with a flag that ProcessPurchase or
 * OnPurchaseFailed clears. ProcessPurchase passes the numeric product id to GameGlobal.CostRMB.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

namespace IAP
{
    public class IAP_Game : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Null until OnInitialized runs, so Buy depends on initialisation having succeeded.
        /// </summary>
        private IStoreController m_Controller;
        private IAppleExtensions m_AppleExtensions;
        /// <summary>
        /// Set by Buy and cleared on success or failure.
        /// </summary>
        private bool m_PurchaseInProgress;
        private CrossPlatformValidator validator;

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_Controller = controller;
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

            // On Apple platforms we need to handle deferred purchases caused by Apple's Ask to Buy feature.
            // On non-Apple platforms this will have no effect; OnDeferred will never be called.
            m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

            Debug.Log("Available items:");
            foreach (var item in controller.products.all)
            {
                if (item.availableToPurchase)
                {
                    Debug.Log(string.Join(" - ",
                        new[]
                        {
                            item.metadata.localizedTitle,
                            item.metadata.localizedDescription,
                            item.metadata.isoCurrencyCode,
                            item.metadata.localizedPrice.ToString(),
                            item.metadata.localizedPriceString,
                            item.transactionID,
                            item.receipt
                        }));
                }
            }
        }


        /// <summary>
        /// The product id is parsed as an integer, so ids must stay numeric, as the four in Start
        /// are. Returning Complete tells the store the purchase was delivered, so it is not sent
        /// again.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
            Debug.Log("Receipt: " + e.purchasedProduct.receipt);


            m_PurchaseInProgress = false;
            //Unlock the appropriate content here.
            GameGlobal.CostRMB(int.Parse(e.purchasedProduct.definition.id));
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
        {
            Debug.Log(string.Format("Purchase failed: " + item.definition.id));
            Debug.Log(r);
            m_PurchaseInProgress = false;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Billing failed to initialize!");

            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    // Ask the user if billing is disabled in device settings.
                    Debug.Log("Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    // Developer configuration error; check product metadata.
                    Debug.Log("No products available for purchase!");
                    break;
            }
        }


        public void Start()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Each product id is mapped to the same id on the Apple App Store.
            builder.AddProduct("1", ProductType.Consumable, new IDs{{"1", AppleAppStore.Name}});
            builder.AddProduct("2", ProductType.Consumable, new IDs{{"2", AppleAppStore.Name}});
            builder.AddProduct("3", ProductType.Consumable, new IDs{{"3", AppleAppStore.Name}});
            builder.AddProduct("4", ProductType.Consumable, new IDs{{"4", AppleAppStore.Name}});

            UnityPurchasing.Initialize(this, builder);
        }

        void OnDeferred(Product item)
        {
            Debug.Log("Purchase deferred: " + item.definition.id);
        }

        public void Buy(int productId)
        {
            Debug.Log("Buy:" + productId);
            // While a purchase is open, further Buy calls are ignored; the flag is set after
            // InitiatePurchase returns.
            if (m_PurchaseInProgress)
            {
                return;
            }


            m_Controller.InitiatePurchase(productId.ToString());

            m_PurchaseInProgress = true;
        }

    }
}
