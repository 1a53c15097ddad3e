/// <summary>
/// A button that asks its assigned shopping gameplay controller to try adding a product to the
/// basket, passing null.
/// </summary>
public class GameplayCharacterBubbleButton : AbstractButton
{
    private Shopping.ShoppingGameplayController _gameplayController;

    public Shopping.ShoppingGameplayController GameplayController
    {
        set {
            _gameplayController = value;
        }
    }

    protected override void ButtonAction()
    {
        if (_gameplayController != null)
        {
            _gameplayController.TryToAddProductToBasket(null);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Set GameplayController before enabling the object, or the button deactivates itself at
        // once.
        if (_gameplayController == null)
        {
            gameObject.SetActive(false);
        }
    }
}
