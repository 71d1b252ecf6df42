// Stand-in for the Cafe Bazaar in-app billing plugin: an installed app store that answers unpaid.
// Starting billing is printed and answered with billingSupportedEvent; a purchase is printed and
// fails ("not paid"), each answer later on the main thread; a consume is printed. Nothing raises
// purchaseSucceededEvent except BazaarTestHook, which only tests call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BazaarPlugin
{
    public class BazaarPurchase
    {
        public string ProductId;
        public string DeveloperPayload;
        public string PurchaseToken;
    }

    public class BazaarSkuInfo { }

    public class BazaarIAB
    {
        public static void init(string publicKey)
        {
            Console.WriteLine("bazaar: init " + publicKey);
            Engine.Post(() =>
            {
                Console.WriteLine("bazaar: billing supported");
                IABEventManager.RaiseBillingSupported();
            });
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            Console.WriteLine("bazaar: purchaseProduct " + sku + " " + developerPayload);
            Engine.Post(() =>
            {
                Console.WriteLine("bazaar: purchase failed: not paid");
                IABEventManager.RaisePurchaseFailed("not paid");
            });
        }

        public static void consumeProduct(string sku)
        {
            Console.WriteLine("bazaar: consumeProduct " + sku);
        }
    }

    public class IABEventManager
    {
        public static event Action billingSupportedEvent;
#pragma warning disable CS0067 // the unpaid store never raises these
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<BazaarPurchase>, List<BazaarSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<List<BazaarSkuInfo>> querySkuDetailsSucceededEvent;
        public static event Action<string> querySkuDetailsFailedEvent;
        public static event Action<List<BazaarPurchase>> queryPurchasesSucceededEvent;
        public static event Action<string> queryPurchasesFailedEvent;
#pragma warning restore CS0067
        public static event Action<BazaarPurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
#pragma warning disable CS0067
        public static event Action<BazaarPurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

        // Raise helpers: internal (not public) so that only this stand-in's BazaarIAB and
        // BazaarTestHook, which live outside this class, can raise the events.
        internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void RaisePurchaseSucceeded(BazaarPurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
        internal static void RaisePurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
    }

    /// <summary>
    /// For tests only: what a paying store would report. Raises the event directly (call it from
    /// the main thread).
    /// </summary>
    public static class BazaarTestHook
    {
        public static void ReportPaidPurchase(string sku, string developerPayload, string purchaseToken)
        {
            Console.WriteLine("bazaar: test hook ReportPaidPurchase " + sku + " " + developerPayload + " " + purchaseToken);
            IABEventManager.RaisePurchaseSucceeded(new BazaarPurchase { ProductId = sku, DeveloperPayload = developerPayload, PurchaseToken = purchaseToken });
        }
    }
}
