/*
 * A basket product in the Milk category. Its Init stores the Inspector-chosen milk ID as an
 * integer before marking it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class MilkBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private MilkProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Milk;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
