// Stand-in for Unity IAP's UnityPurchasing, IStoreController and the extension interfaces: the store
// initialises at once and answers every purchase unpaid, unless StandardPurchasingModule.AnswerPaidForTest(true).
using System;

namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder.products);
            // The listener hears back before Initialize returns; Unity IAP answers later, once the
            // store replies.
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                if (StandardPurchasingModule.answerPaid)
                {
                    Debug.Log("Billing: purchase " + product.definition.id + " paid");
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Debug.Log("Billing: purchase " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("Billing: restore, nothing to restore");
                // Reports success with nothing restored, where Unity IAP replays earlier purchases
                // through ProcessPurchase.
                callback(true);
            }
        }
    }
}
