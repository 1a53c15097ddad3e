/*
 * A basket product in the Pictures category. Its Init stores the Inspector-chosen pictures ID as
 * an integer, then marks it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class PicturesBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private PicturesProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Pictures;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
