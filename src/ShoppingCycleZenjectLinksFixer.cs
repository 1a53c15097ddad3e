/*
 * Receives the gameplay controller and character controller by injection and exposes them through
 * read-only properties; the installer binds it as a single instance.
 */
using Shopping;
using Shopping.Character;
using UnityEngine;
using Zenject;

public class ShoppingCycleZenjectLinksFixer
{
    [Inject] private ShoppingGameplayController _gamePlayController;
    [Inject] private GameplayCharacterController _characterController;
    public ShoppingGameplayController GameplayController { get { return _gamePlayController; } }
    public GameplayCharacterController CharacterController { get { return _characterController; } }
}
