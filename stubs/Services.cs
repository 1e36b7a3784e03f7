// Stand-ins for the game's ad manager, cross-promotion and the native billing plugin.
using UnityEngine;

public class AdsInappManager : MonoBehaviour
{
    public void showInterstitialAd() { }
    public void showBannerAd() { }
    public void hideBannerAd() { }
    public void showMoreApps() { }
    public void showRateUs() { }
    public void ShowPrivacyPolicy() { }
}

public class CrossPromotion : MonoBehaviour
{
    public void showCPIcon() { }
    public void hideCPIcon() { }
}

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState { PURCHASED, FAILED }
    public enum eBillingTransactionVerificationState { NOT_CHECKED, SUCCESS, FAILED }

    public class BillingProduct { }

    public class BillingTransaction
    {
        public eBillingTransactionState TransactionState;
        public eBillingTransactionVerificationState VerificationState;
    }

    public class Billing
    {
        public static event System.Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
        public static event System.Action<BillingTransaction> DidFinishProductPurchaseEvent;
        public static event System.Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;
        public void RequestForBillingProducts(BillingProduct[] products) { }
        public void BuyProduct(BillingProduct product) { }
        public void RestorePurchases() { }
    }

    public class BillingSettings
    {
        public BillingProduct[] Products = { new BillingProduct() };
    }

    public static class NPBinding { public static readonly Billing Billing = new Billing(); }
    public static class NPSettings { public static readonly BillingSettings Billing = new BillingSettings(); }
}
