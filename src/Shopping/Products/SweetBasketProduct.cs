/*
 * A basket product in the Sweet category. Its Init stores the Inspector-chosen sweet ID as an
 * integer before marking it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class SweetBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private SweetProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Sweet;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
