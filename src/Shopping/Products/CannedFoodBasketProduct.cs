/*
 * A basket product in the CannedFood category. Its Init stores the Inspector-chosen canned-food ID
 * as an integer, then marks it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class CannedFoodBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private CannedFoodProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.CannedFood;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
