/*
 * A basket product in the Grocery category. Its Init stores the Inspector-chosen grocery ID as an
 * integer, then marks it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class GroceryBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private GroceryProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Grocery;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
