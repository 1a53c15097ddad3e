/*
 * A basket product in the Bread category. Its Init stores the Inspector-chosen bread ID as an
 * integer before marking it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class BreadBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private BreadProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Bread;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
