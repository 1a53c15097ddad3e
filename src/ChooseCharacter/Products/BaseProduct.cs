/*
 * Keeps a shelf product visible only while the products config reports its category and ID as
 * unlocked. The check is repeated each time the object is enabled.
 */
using UnityEngine;
using Zenject;
using SmartLocalization;
using Shopping.Categories;
using ChooseCharacter;

namespace ChooseCharacter.Products
{
	public class BaseProduct : MonoBehaviour
	{
		// Injects
		[Inject]
		protected readonly ProductsConfigHolder _productsConfig;

		// Variables
		protected CategoryIDs _category;
		protected int _productIDValue;

		// Functionality
		public CategoryIDs Category
		{
			get {
				return _category;
			}
		}
		public int ProductID
		{
			get {
				return _productIDValue;
			}
		}
		private bool IsUnlocked
		{
			get {
				return _productsConfig.IsUnlocked(_category, _productIDValue);
			}
		}

		/// <summary>
		/// Subclasses set _category and _productIDValue before calling this. When the product is
		/// locked, the object deactivates itself, even from inside OnEnable.
		/// </summary>
		public virtual void Init()
		{
			if (gameObject.activeSelf != IsUnlocked) {
				gameObject.SetActive(IsUnlocked);
			}
		}

		void OnEnable()
		{
			Init();
		}
	}
}
