/*
 * Sets Stationery as the category and the inspector's stationery ID as the int product ID; both
 * are needed before the base unlock check.
 */
using UnityEngine;
using Zenject;
using SmartLocalization;
using Shopping.Categories;
using Shopping.Products;

namespace ChooseCharacter.Products
{
	public class StationeryProduct : BaseProduct
	{
		// Variables
		[Space(10), Header("Product parameters"), SerializeField]
		private StationeryProductsIDs _productID;

		//Functionality
		public override void Init()
		{
			_category = CategoryIDs.Stationery;
			_productIDValue = (int)_productID;
			base.Init();
		}
	}
}
