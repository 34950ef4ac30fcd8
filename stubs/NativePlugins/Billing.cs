// Stand-in for VoxelBusters NativePlugins billing: lists the products of Resources/Settings/BillingProducts.json and answers unpaid;
// only a product that a test marked paid is bought, and it is owned and restored from then on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace VoxelBusters.NativePlugins
{
    public delegate void RequestForBillingProductsCompletion(BillingProduct[] products, string error);
    public delegate void ProductPurchaseCompletion(BillingTransaction transaction);
    public delegate void RestorePurchasesCompletion(BillingTransaction[] transactions, string error);

    public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

    public enum eBillingTransactionVerificationState { SUCCESS = 1, FAILED = 2 }

    public class BillingProduct
    {
        public string ProductIdentifier { get; set; }
        public float Price { get; set; }
        public string CurrencyCode { get; set; }
    }

    public class BillingTransaction
    {
        public string ProductIdentifier { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
        public eBillingTransactionVerificationState VerificationState { get; set; }
    }

    public class Billing
    {
        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
        public static event ProductPurchaseCompletion DidFinishProductPurchaseEvent;
        public static event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;

        static readonly List<string> paidForTest = new List<string>();
        static readonly List<string> bought = new List<string>();
        BillingProduct[] products = new BillingProduct[0];

        static Billing()
        {
            UnityEngine.Host.Resetting += () =>
            {
                paidForTest.Clear();
                bought.Clear();
                DidFinishRequestForBillingProductsEvent = null;
                DidFinishProductPurchaseEvent = null;
                DidFinishRestoringPurchasesEvent = null;
            };
        }

        // Tests only: the store then takes the payment when this product is bought.
        public static void MarkPaidForTest(string productId)
        {
            if (!paidForTest.Contains(productId))
                paidForTest.Add(productId);
        }

        /// <summary>
        /// Reads the products from the JSON file and raises the completion event before returning,
        /// where the native plugin asks the store and answers later. Without the file, the list is
        /// empty and the error names the path.
        /// </summary>
        public void RequestForBillingProducts()
        {
            string error = null;
            var list = new List<BillingProduct>();
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "Settings", "BillingProducts.json");
            if (File.Exists(path))
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (var p in doc.RootElement.GetProperty("products").EnumerateArray())
                    {
                        float price = p.GetProperty("price").GetSingle();
                        string currency = p.GetProperty("currency").GetString();
                        list.Add(new BillingProduct
                        {
                            ProductIdentifier = p.GetProperty("id").GetString(),
                            Price = price,
                            CurrencyCode = currency
                        });
                    }
                }
            }
            else
                error = "No billing products file at " + path;

            products = list.ToArray();
            if (DidFinishRequestForBillingProductsEvent != null)
                DidFinishRequestForBillingProductsEvent(products, error);
        }

        public BillingProduct GetStoreProduct(string productId)
        {
            return Array.Find(products, p => p.ProductIdentifier == productId);
        }

        public bool IsProductPurchased(BillingProduct product)
        {
            return product != null && bought.Contains(product.ProductIdentifier);
        }

        /// <summary>
        /// A null product, or one not marked paid, gives a FAILED transaction at once, whereas a
        /// real store shows its own payment flow.
        /// </summary>
        public void BuyProduct(BillingProduct product)
        {
            bool paid = product != null && paidForTest.Contains(product.ProductIdentifier);
            if (paid && !bought.Contains(product.ProductIdentifier))
                bought.Add(product.ProductIdentifier);
            var transaction = new BillingTransaction
            {
                ProductIdentifier = product != null ? product.ProductIdentifier : null,
                TransactionState = paid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
                VerificationState = paid ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED
            };
            if (DidFinishProductPurchaseEvent != null)
                DidFinishProductPurchaseEvent(transaction);
        }

        /// <summary>
        /// Restores only what BuyProduct bought since the last Host.Resetting, not purchases held
        /// by a store account.
        /// </summary>
        public void RestorePurchases()
        {
            var restored = bought.ConvertAll(id => new BillingTransaction
            {
                ProductIdentifier = id,
                TransactionState = eBillingTransactionState.RESTORED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS
            });
            if (DidFinishRestoringPurchasesEvent != null)
                DidFinishRestoringPurchasesEvent(restored.ToArray(), null);
        }
    }
}
