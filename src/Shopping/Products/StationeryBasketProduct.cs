/*
 * A basket product in the Stationery category. Its Init stores the Inspector-chosen stationery ID
 * as an integer, then marks it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class StationeryBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private StationeryProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Stationery;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
