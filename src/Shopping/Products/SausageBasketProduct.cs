/*
 * A basket product in the Sausage category. Its Init stores the Inspector-chosen sausage ID as an
 * integer, then marks it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class SausageBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private SausageProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Sausage;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
