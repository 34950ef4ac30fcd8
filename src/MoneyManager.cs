/*
 * Wraps the native billing plugin: requests the product list once, starts purchases and restores,
 * and turns verified store transactions into a reward event. Purchases and restores both end in
 * AddSum, which plays a sound, marks the player as having paid for real purchases, reports an
 * analytics event and raises OnBoughtEvent with the product id, to which buy buttons listen. The
 * object persists across scene loads so its plugin subscriptions stay live.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

using System.Collections;
using ObreDor;

public class MoneyManager : MonoBehaviour
{

    /// <summary>
    /// Raised with the store product id whenever a purchase or restore is credited.
    /// </summary>
    public static event System.Action<string> OnBoughtEvent;


    protected void Awake()
    {
        DontDestroyOnLoad(gameObject);

        Billing.DidFinishRequestForBillingProductsEvent += FinishedRequest;
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestore;

        NPBinding.Billing.RequestForBillingProducts();

    }

    public static bool IsPurchased( string productId )
    {
        BillingProduct product = GetProduct(productId);
        return product != null && NPBinding.Billing.IsProductPurchased( product );
    }

	public static void Purchase( string productId )
    {
        BillingProduct product = GetProduct(productId);
        // An already owned product is credited as a restore instead of being bought again.
        if(NPBinding.Billing.IsProductPurchased( product ))
        {
            AddSum(productId, false);
            LoadingWindow.Hide();
        }
        else
            NPBinding.Billing.BuyProduct( product );
    }

    public static BillingProduct GetProduct( string productId )
    {
        return NPBinding.Billing.GetStoreProduct( productId );
    }

    public static bool ProductExists( string productId )
    {
        return GetProduct( productId ) != null;
    }

    public static void RestorePurchases()
    {
        LoadingWindow.Show();
        NPBinding.Billing.RestorePurchases();
    }

    private void OnDidFinishRestore( BillingTransaction[] transactions, string error )
    {
        LoadingWindow.Hide();

        // A null or empty result shows the no-purchase message instead.
        if(transactions == null || transactions.Length == 0)
        {
            OneButtonWindow.Show( string.Empty, Localization.Get( "NoPurchaseKey" ) );
            return;
        }

        foreach(var transaction in transactions)
        {
            OnDidFinishTransaction( transaction );
        }
        OneButtonWindow.Show( string.Empty, Localization.Get( "PurchasesSuccessKey" ) );
    }

	private void OnDidFinishTransaction( BillingTransaction transaction )
	{
        LoadingWindow.Hide();

        // Only transactions that passed verification are credited; other states are ignored.
        if (transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
        {
            if (transaction.TransactionState == eBillingTransactionState.PURCHASED)
            {
                AddSum(transaction.ProductIdentifier, true);
            }
            else if (transaction.TransactionState == eBillingTransactionState.RESTORED)
            {
                AddSum(transaction.ProductIdentifier, false);
            }
        }
    }

    static void AddSum(string productId, bool purchased)
    {
        MasterAudio.PlaySoundAndForget("gain_money");

        if (purchased)
        {
            // Set only for real purchases and never cleared here.
            DataModel.PlayerInfo.PaidOnce = purchased;
        }

        string evName = purchased ? ("payment succeeded") : ("payment restored");
        Hashtable parameters = new Hashtable();
        parameters.Add( "id", productId );
        WellalorAnalytics.Report( evName, parameters );
        OnBoughtEvent.CallCallback(productId);
    }

    private void FinishedRequest(BillingProduct[] products, string error)
    {

    }
}
