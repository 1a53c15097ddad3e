/*
 * A basket product in the Toy category. Its Init stores the Inspector-chosen toy ID as an integer
 * before marking it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class ToyBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private ToyProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Toy;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
