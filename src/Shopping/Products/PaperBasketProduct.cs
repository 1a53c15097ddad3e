/*
 * A basket product in the Paper category. Its Init stores the Inspector-chosen paper ID as an
 * integer before marking it initialized.
 */
using UnityEngine;
using Shopping.Categories;

namespace Shopping.Products
{
    public class PaperBasketProduct : BaseBasketProduct
    {
        [Header("Product parameters")]
        [SerializeField]
        private PaperProductsIDs _productID;

        public override void Init()
        {
            _category = CategoryIDs.Paper;
            _productIDValue = (int)_productID;
            base.Init();
        }
    }
}
