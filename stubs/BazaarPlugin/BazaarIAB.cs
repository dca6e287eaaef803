// Billing stand-in for the store's in-app billing plug-in (the store is not rebuilt): billing is supported,
// and every purchase answers unpaid unless a test's own call lets purchases through.
using System;
using System.Collections.Generic;

namespace BazaarPlugin
{
    public class BazaarPurchase
    {
        public string ProductId;
    }

    public class BazaarSkuInfo { }

    public static class IABEventManager
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<List<BazaarPurchase>, List<BazaarSkuInfo>> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<List<BazaarSkuInfo>> querySkuDetailsSucceededEvent;
        public static Action<string> querySkuDetailsFailedEvent;
        public static Action<List<BazaarPurchase>> queryPurchasesSucceededEvent;
        public static Action<string> queryPurchasesFailedEvent;
        public static Action<BazaarPurchase> purchaseSucceededEvent;
        public static Action<string> purchaseFailedEvent;
        public static Action<BazaarPurchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
    }

    public static class BazaarIAB
    {
        static bool paid;

        // only a test calls this
        public static void letPurchasesThrough(bool through) => paid = through;

        public static void init(string publicKey) => IABEventManager.billingSupportedEvent?.Invoke();

        /// <summary>
        /// Answers within the call; the store's plug-in answers only after its purchase screen
        /// closes.
        /// </summary>
        public static void purchaseProduct(string productId)
        {
            if (paid) IABEventManager.purchaseSucceededEvent?.Invoke(new BazaarPurchase { ProductId = productId });
            else IABEventManager.purchaseFailedEvent?.Invoke("unpaid");
        }

        // the store answers the consumption later, on the coming frame
        public static void consumeProduct(string productId) => UnityEngine.EngineLoop.NextFrame(() =>
            IABEventManager.consumePurchaseSucceededEvent?.Invoke(new BazaarPurchase { ProductId = productId }));
    }
}
