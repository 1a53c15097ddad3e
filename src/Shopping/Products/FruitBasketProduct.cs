/*
 * A basket product in the Fruit category. Its Init stores the Inspector-chosen fruit ID as an
 * integer before marking it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class FruitBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private FruitProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Fruit;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
