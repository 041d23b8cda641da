// Stand-in for Unity IAP's ConfigurationBuilder, IDs, GooglePlay and StandardPurchasingModule (which
// holds the test-only switch that makes the store answer paid).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        // Unpaid unless a test's own call says otherwise
        internal static bool answerPaid;

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }

        /// <summary>For tests only: true makes every later purchase answer paid, false unpaid again.</summary>
        public static void AnswerPaidForTest(bool paid)
        {
            answerPaid = paid;
        }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    // Store-specific product codes: { { code, storeName } }
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> codes = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                codes[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return codes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }
}
