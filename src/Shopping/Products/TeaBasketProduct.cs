/*
 * A basket product in the Tea category. Its Init stores the Inspector-chosen tea ID as an integer
 * before marking it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class TeaBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private TeaProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Tea;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
