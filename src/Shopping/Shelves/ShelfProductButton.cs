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
    }
}
