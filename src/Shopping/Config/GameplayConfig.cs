using System;
using System.Collections.Generic;
using System.Linq;
using Shopping.Categories;
using Shopping.Products;
using Shopping.Shelves;
using Shopping.ShoppingList;
using UnityEngine;
using Zenject;

namespace Shopping.Config
{
    /// <summary>
    /// The shop's shelf prefabs and, per product, its icon and basket prefab.
    /// </summary>
    public class GameplayConfig : ScriptableObject
    {
        [Inject]
        private ProductsConfigHolder _productsHolder;

        [SerializeField]
        private List<BaseShelf> _shelfes;
        [SerializeField]
        private List<GameplayProduct> _products;

        public List<BaseShelf> Shelfes { get { return _shelfes; } }

        /// <summary>
        /// One random unlocked product of each category, categories in random order, at most count.
        /// </summary>
        public List<ShoppingListProduct> GetNewShoppingList(int count)
        {
            return _products.FindAll(obj => _productsHolder.IsUnlocked(obj.Category, obj.ProductID))
                .GroupBy(obj => obj.Category)
                .Select(group => group.ToList().GetRandomItem())
                .OrderBy(obj => UnityEngine.Random.value)
                .Take(count)
                .Select(obj => GetProduct(obj.Category, obj.ProductID))
                .ToList();
        }

        public ShoppingListProduct GetProduct(CategoryIDs category, int productID)
        {
            var product = new ShoppingListProduct { Category = category, ProductID = productID };
            RestorePanelAndBubbleProducts(new List<ShoppingListProduct> { product });
            RestoreBasketProducts(new List<ShoppingListProduct> { product });
            return product;
        }

        /// <summary>
        /// Puts back the basket prefabs, which are not saved with the cycle.
        /// </summary>
        public void RestoreBasketProducts(List<ShoppingListProduct> products)
        {
            products.ForEach(obj => obj.BasketProduct = Find(obj).BasketProduct);
        }

        /// <summary>
        /// Puts back the icons shown in the list panel and in the bubble.
        /// </summary>
        public void RestorePanelAndBubbleProducts(List<ShoppingListProduct> products)
        {
            products.ForEach(obj => obj.IconName = Find(obj).IconName);
        }

        private GameplayProduct Find(ShoppingListProduct product)
        {
            return _products.Find(obj => obj.Category == product.Category && obj.ProductID == product.ProductID);
        }
    }

    [Serializable]
    public class GameplayProduct
    {
        [SerializeField]
        private CategoryIDs _category;
        [SerializeField]
        private int _productID;
        [SerializeField]
        private string _iconName;
        [SerializeField]
        private BaseBasketProduct _basketProduct;

        public CategoryIDs Category { get { return _category; } }
        public int ProductID { get { return _productID; } }
        public string IconName { get { return _iconName; } }
        public BaseBasketProduct BasketProduct { get { return _basketProduct; } }
    }
}
