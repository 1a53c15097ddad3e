/*
 * A basket product in the Fish category. Its Init stores the Inspector-chosen fish ID as an
 * integer before marking it initialized.
 */
using Shopping.Categories;
using UnityEngine;

namespace Shopping.Products
{
    public class FishBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private FishProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Fish;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
