using ChooseCharacter.Products;
using Zenject;

namespace Shopping.Shelves
{
    /// <summary>
    /// A tap on a shelf product offers it to the basket.
    /// </summary>
    public class ShelfProductButton : AbstractButton
    {
        [Inject]
        private ShoppingGameplayController _gameplayController;

        protected override void ButtonAction()
        {
            _gameplayController.TryToAddProductToBasket(GetComponent<BaseProduct>());
        }

        // The controller plays the good or bad sound, so no click sound.
        protected override void Action()
        {
            ButtonAction();
        }
    }
}
