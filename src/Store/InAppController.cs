using System;
using UnityEngine;
using Zenject;

namespace Store
{
	/// <summary>
	/// On the connection-to-store screen: the screen shows while a purchase waits for the store.
	/// </summary>
	public class InAppController : MonoBehaviour
	{
		public event Action<InAppProduct> OnPurchaseSuccesses;

		// Injects
		[Inject]
		private IInAppManager _inappManager;
		[Inject]
		private InAppDictionary _inappDictionary;

		// Components
		[SerializeField]
		private GameObject _screen;

		public void Purchase(InAppProduct product)
		{
			var data = _inappDictionary.GetObject<NonConcumableProductData>(product);
			_screen.SetActive(true);
			_inappManager.Purchase(data.InAppId, success => {
				_screen.SetActive(false);
				if (!success)
					return;
				data.IsPurchased.Value = true;
				if (OnPurchaseSuccesses != null)
					OnPurchaseSuccesses(product);
			});
		}
	}
}
