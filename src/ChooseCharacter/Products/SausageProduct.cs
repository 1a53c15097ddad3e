/*
 * Points the inherited unlock check at the Sausage category and the chosen sausage ID, cast to
 * int, before it decides visibility.
 */
using UnityEngine;
using Zenject;
using SmartLocalization;
using Shopping.Categories;
using Shopping.Products;

namespace ChooseCharacter.Products
{
	public class SausageProduct : BaseProduct
	{
		// Variables
		[Space(10), Header("Product parameters"), SerializeField]
		private SausageProductsIDs _productID;

		//Functionality
		public override void Init()
		{
			_category = CategoryIDs.Sausage;
			_productIDValue = (int)_productID;
			base.Init();
		}
	}
}
