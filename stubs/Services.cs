// Stand-ins for services that are not rebuilt here: the game's ad manager and cross-promotion (each
// prints a line saying what a player would see) and the native billing plugin's store, which
// answers later and unpaid.
using System;
using UnityEngine;

/// <summary>Stand-in for the ad manager on the object "AdsInAppManager".</summary>
public class AdsInappManager : MonoBehaviour
{
    static bool AdsRemoved => PlayerPrefs.GetInt("inAppPurchased") == 1;

    public void showInterstitialAd() { if (!AdsRemoved) Console.WriteLine("[ads] an interstitial ad fills the screen"); }
    public void showBannerAd() { if (!AdsRemoved) Console.WriteLine("[ads] the banner ad shows"); }
    public void hideBannerAd() => Console.WriteLine("[ads] the banner ad is hidden");
    public void showMoreApps() => Console.WriteLine("[ads] the store's more-games page opens");
    public void showRateUs() => Console.WriteLine("[ads] the store's rating page for this game opens");
    public void ShowPrivacyPolicy() => Console.WriteLine("[ads] the privacy policy opens");
}

/// <summary>Stand-in for the cross-promotion icon on the object "CrossPromotion".</summary>
public class CrossPromotion : MonoBehaviour
{
    public void showCPIcon() => Console.WriteLine("[cross-promotion] the icon shows");
    public void hideCPIcon() => Console.WriteLine("[cross-promotion] the icon is hidden");
}

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState { PURCHASED, FAILED }
    public enum eBillingTransactionVerificationState { NOT_CHECKED, SUCCESS, FAILED }

    public class BillingProduct
    {
        public string Name, ProductIdentifier;
        public override string ToString() => $"{Name} ({ProductIdentifier})";
    }

    public class BillingTransaction
    {
        public string ProductIdentifier;
        public eBillingTransactionState TransactionState;
        public eBillingTransactionVerificationState VerificationState;
    }

    /// <summary>Stand-in for the store: it answers on a later frame, never inside the call, and unpaid.</summary>
    public class Billing
    {
        /// <summary>Only a test's own call sets this, to have the store answer purchased and verified.</summary>
        public static bool AnswerPaidForTests;

        public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
        public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
        public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

        public void RequestForBillingProducts(BillingProduct[] products) =>
            Engine.Later(0, () => DidFinishRequestForBillingProductsEvent?.Invoke(products, null));

        public void BuyProduct(BillingProduct product) =>
            Engine.Later(1, () => DidFinishProductPurchaseEvent?.Invoke(Answer(product)));

        public void RestorePurchases() => Engine.Later(1, () => DidFinishRestoringPurchasesEvent?.Invoke(
            AnswerPaidForTests ? new[] { Answer(NPSettings.Billing.Products[0]) } : new BillingTransaction[0],
            AnswerPaidForTests ? null : "No purchases to restore"));

        static BillingTransaction Answer(BillingProduct product) => new BillingTransaction
        {
            ProductIdentifier = product.ProductIdentifier,
            TransactionState = AnswerPaidForTests ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
            VerificationState = AnswerPaidForTests ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.NOT_CHECKED,
        };
    }

    public class BillingSettings
    {
        /// <summary>The game's one product.</summary>
        public BillingProduct[] Products = { new BillingProduct { Name = "Remove Ads", ProductIdentifier = "remove_ads" } };
    }

    public static class NPBinding { public static readonly Billing Billing = new Billing(); }
    public static class NPSettings { public static readonly BillingSettings Billing = new BillingSettings(); }
}
