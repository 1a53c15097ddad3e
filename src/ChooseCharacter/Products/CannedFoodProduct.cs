/*
 * Supplies the CannedFood category and the selected canned food ID as an int, set before the base
 * Init checks whether it is unlocked.
 */
using UnityEngine;
using Zenject;
using SmartLocalization;
using Shopping.Categories;
using Shopping.Products;

namespace ChooseCharacter.Products
{
	public class CannedFoodProduct : BaseProduct
	{
		// Variables
		[Space(10), Header("Product parameters"), SerializeField]
		private CannedFoodProductsIDs _productID;

		//Functionality
		public override void Init()
		{
			_category = CategoryIDs.CannedFood;
			_productIDValue = (int)_productID;
			base.Init();
		}
	}
}
