// Stand-in for the VoxelBusters native billing plugin: no store is reached. Answers arrive on a
// later frame: a products request returns the products asked about, a purchase answers unpaid and
// a restore returns no transactions. Only a test's own call (AnswerPaidOnce) makes the next answer paid.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

    public enum eBillingTransactionVerificationState { NOT_CHECKED, SUCCESS, FAILED }

    public class BillingProduct
    {
        public string Name;
        public string ProductIdentifier;

        public override string ToString()
        {
            return "[BillingProduct: Name=" + Name + ", ProductIdentifier=" + ProductIdentifier + "]";
        }
    }

    public class BillingTransaction
    {
        public eBillingTransactionState TransactionState;
        public eBillingTransactionVerificationState VerificationState;
    }

    public class BillingSettings
    {
        public BillingProduct[] Products = { new BillingProduct { Name = "Remove Ads", ProductIdentifier = "remove_ads" } };
    }

    /// <summary>Stands for the plugin's settings asset.</summary>
    public static class NPSettings
    {
        public static readonly BillingSettings Billing = new BillingSettings();
    }

    public static class NPBinding
    {
        public static readonly Billing Billing = new Billing();
    }

    public class Billing
    {
        static bool paid;

        public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
        public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
        public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

        /// <summary>For tests only: the next purchase or restore answers paid.</summary>
        public static void AnswerPaidOnce()
        {
            paid = true;
        }

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            Engine.Later(() =>
            {
                if (DidFinishRequestForBillingProductsEvent != null)
                {
                    // The error string is null on every answer here, because no request can fail
                    // in this stub.
                    DidFinishRequestForBillingProductsEvent(products, null);
                }
            });
        }

        /// <summary>
        /// The product argument is not read: the answer depends only on the paid flag, while the
        /// plugin buys the product it is given.
        /// </summary>
        public void BuyProduct(BillingProduct product)
        {
            bool answer = paid;
            paid = false;
            BillingTransaction transaction = new BillingTransaction { TransactionState = answer ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED, VerificationState = answer ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.NOT_CHECKED };
            Engine.Later(() =>
            {
                if (DidFinishProductPurchaseEvent != null)
                {
                    DidFinishProductPurchaseEvent(transaction);
                }
            });
        }

        public void RestorePurchases()
        {
            bool answer = paid;
            paid = false;
            BillingTransaction[] transactions = answer ? new[] { new BillingTransaction { TransactionState = eBillingTransactionState.RESTORED, VerificationState = eBillingTransactionVerificationState.SUCCESS } } : new BillingTransaction[0];
            Engine.Later(() =>
            {
                if (DidFinishRestoringPurchasesEvent != null)
                {
                    DidFinishRestoringPurchasesEvent(transactions, null);
                }
            });
        }
    }
}
