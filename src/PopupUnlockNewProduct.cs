using System;
using ChooseCharacter.Shelf;
using Shopping.ShoppingList;
using UnityEngine;
using Zenject;

/// <summary>
/// Shows the product just unlocked. On close the view scrolls to its shelf, the product grows in
/// there, then the feedback, rate or win popup may follow.
/// </summary>
public class PopupUnlockNewProduct : PopupScreenWindow
{
    [SerializeField]
    private tk2dBaseSprite _productIcon;
    [SerializeField]
    private string showSound = "s_popupShow1";
    [SerializeField]
    private string voiceLine = "v_d_wellDone1";

    private ShoppingListProduct _product;
    private ChooseCharacterShelf _shelf;
    private tk2dUIScrollableArea _mainScroll;
    private bool _cycleCompleted;

    [Inject]
    private void Init(ShoppingListProduct product, ChooseCharacterShelf shelf, tk2dUIScrollableArea mainScroll, bool cycleCompleted)
    {
        _product = product;
        _shelf = shelf;
        _mainScroll = mainScroll;
        _cycleCompleted = cycleCompleted;
        _productIcon.SetSprite(product.IconName);
    }

    protected override void OnShow(Action callback)
    {
        SoundManager.PlaySound(showSound);
        SoundManager.PlaySound(voiceLine);
        base.OnShow(callback);
    }

    protected override void OnHide(Action callback)
    {
        base.OnHide(() =>
        {
            callback?.Invoke();

            var controller = FindObjectOfType<ChooseCharacterController>();
            Action showProduct = () =>
            {
                _shelf.ShowProduct(_product.ProductID);
                controller.CheckFeedbackOrRate(_cycleCompleted);
            };
            // A disabled scroll is already moving and would drop the request with its callback.
            if (_mainScroll.enabled)
            {
                controller.MoveScrollToTarget(_shelf.GetPositionProduct(_product.ProductID), false, showProduct);
            }
            else
            {
                showProduct();
            }
        });
    }
}
