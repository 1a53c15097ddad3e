/*
 * Catalog of the store's products, built once in the constructor as three non-consumable entries:
 * full version, characters and shelves. Lookups by enum or by store ID return the first match, or
 * null when nothing matches. The active subset feeds the list and the store ID array.
 */
using Plugins.InappModule;
using System.Collections.Generic;
using System.Linq;

namespace Store
{
    public sealed class InAppDictionary : AbstractFactory<AbstractProductData, InAppProduct>
    {
        private List<AbstractProductData> _data = new List<AbstractProductData>();

        public InAppDictionary()
        {
            // The list starts empty from its field initializer, and Filling then replaces it with
            // the catalog.
            Filling();
        }

        protected override void Filling()
        {
            _data = new List<AbstractProductData>()
            {
                new NonConcumableProductData(InAppProduct.FullVersion, "com.torravo.kidecatssupermarket.full", true, "169", "₽"),
                new NonConcumableProductData(InAppProduct.Characters, "com.torravo.kidecatssupermarket.characters", true, "169", "₽"),
                new NonConcumableProductData(InAppProduct.Shelves, "com.torravo.kidecatssupermarket.games", true, "169", "₽"),
            };
        }

        public override AbstractProductData GetObject(InAppProduct inApp)
        {
            return _data.FirstOrDefault(a => a.InApp == inApp);
        }

        public AbstractProductData GetDataByInAppId(string inAppId)
        {
            return _data.FirstOrDefault(a => a.InAppId == inAppId);
        }

        /// <summary>
        /// A new list is built on each call, so callers may modify it without touching _data.
        /// </summary>
        public List<AbstractProductData> GetInAppsList() => _data.Where(a => a.IsActive).ToList();

        /// <summary>
        /// Collects the store IDs of active products, in catalog order, for use as a plain string
        /// array.
        /// </summary>
        public string[] GetProductIdArray()
        {
            List<string> inAppIds = new List<string>();
            GetInAppsList().ForEach(a => inAppIds.Add(a.InAppId));
            return inAppIds.ToArray();
        }
    }

}
