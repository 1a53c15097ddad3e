/*
 * Pairs each character ID with its prefab, icon name and base status, and decides what status a
 * character currently has. Owning either the full-version purchase or the characters purchase
 * makes every character Free. Otherwise the status configured in the list is used.
 */
using Shopping.Character;
using Store;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

[Serializable]
public class CharacterConfig
{
    [HideInInspector, SerializeField]
    private string _name;

    [HideInInspector, SerializeField]
    private CharacterID _character;
    [SerializeField]
    private CharacterStatus _status;
    [SerializeField]
    private GameplayCharacterController _prefab;

    [SerializeField]
    private string _panelIconName;

    /// <summary>
    /// A newly constructed config starts as Free, and its inspector name is the enum name, so a
    /// list entry shows as the character's ID.
    /// </summary>
    public CharacterConfig(CharacterID character)
    {
        _character = character;
        _name = character.ToString();
        _status = CharacterStatus.Free;
    }

    public CharacterID Character { get { return _character; } }
    public CharacterStatus BaseStatus { get { return _status; } }

    public GameplayCharacterController InstantiateCharacter(DiContainer container)
    {
        // The character ID is passed as an extra injection argument, so the spawned controller
        // receives the ID it was created for.
        return container.InstantiatePrefabForComponent<GameplayCharacterController>(_prefab,new object[] { _character});
    }
    public string PanelIconName { get { return _panelIconName; } }
}
public class CharacterConfigHolder : ScriptableObject
{
    [Inject]
    private InAppDictionary _inappDictionary;
    [SerializeField]
    private List<CharacterConfig> _charactersConfigs;
    public List<CharacterConfig> CharactersConfigs { get { return _charactersConfigs; } }

    /// <summary>
    /// A precondition is that the list holds a config for the character asked about. If it does
    /// not, Find returns null and reading BaseStatus throws.
    /// </summary>
    public CharacterStatus Status(CharacterID character)
    {
        // The purchase flags are read fresh on each call, so a purchase made mid-session takes
        // effect on the next query.
        var full = _inappDictionary.GetObject<NonConcumableProductData>(InAppProduct.FullVersion).IsPurchased.Value;
        var characters = _inappDictionary.GetObject<NonConcumableProductData>(InAppProduct.Characters).IsPurchased.Value;
        if (full || characters)
            return CharacterStatus.Free;
        return _charactersConfigs.Find(obj => obj.Character == character).BaseStatus;
    }
}
