using Store;
using UnityEngine;
using Zenject;

/// <summary>
/// Starts the purchase of the product chosen in the inspector.
/// </summary>
public class InAppBuyButton : AbstractButton
{
	// Injects
	[Inject]
	private InAppController _inappController;

	[SerializeField]
	private InAppProduct _product;

	protected override void ButtonAction()
	{
		_inappController.Purchase(_product);
	}
}
