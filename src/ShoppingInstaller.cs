/*
 * Creates the character matching GameSettings.Character through the container and binds it as the
 * single GameplayCharacterController. It then places the character at the pivot's origin and binds
 * the links holder as a single instance.
 */
using Shopping;
using Shopping.Character;
using UnityEngine;
using Zenject;

public class ShoppingInstaller : MonoInstaller<ShoppingInstaller>
{
    [SerializeField] private Transform _characterPivot;
    [Inject] private CharacterConfigHolder _characterConfig;
    
    public override void InstallBindings()
    {
        var character = _characterConfig.CharactersConfigs.Find(config => config.Character == GameSettings.Character);
        var characterController = character.InstantiateCharacter(Container);
        Container.Bind<GameplayCharacterController>().FromInstance(characterController).AsSingle();
        characterController.transform.SetParent(_characterPivot);
        characterController.transform.localPosition = Vector3.zero;
        Container.Bind<ShoppingCycleZenjectLinksFixer>().AsSingle();
    }
}
