/*
 * One character's entry in a gameplay cycle: which character, its progress state and the products
 * bought, written to JSON through the private fields.
 */
using System;
using System.Collections.Generic;
using Shopping.ShoppingList;
using UnityEngine;

[Serializable]
public class CycleCharacterConfig
{
    [SerializeField]
    [HideInInspector]
    [Newtonsoft.Json.JsonIgnore]
    string _name;


    [SerializeField]
    [Newtonsoft.Json.JsonProperty]
    CharacterID _character;

    /// <summary>
    /// Unity does not serialize this private field; only the JSON save carries it.
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    List<ShoppingListProduct> _boughtProducts;

    [SerializeField]
    [HideInInspector]
    [Newtonsoft.Json.JsonProperty]
    CycleCharacterConfigState _state = CycleCharacterConfigState.NotCompleted;

    public CycleCharacterConfig(CharacterID character)
    {
        _character = character;
        _state = CycleCharacterConfigState.NotCompleted;
    }

    public CycleCharacterConfig() { }


    public CharacterID Character => _character;

    /// <summary>
    /// The public properties are left out of JSON, so each value is written once, under its private
    /// field.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public CycleCharacterConfigState State { get => _state; set => _state = value; }
    [Newtonsoft.Json.JsonIgnore]
    public List<ShoppingListProduct> BoughtProducts { get => _boughtProducts; set => _boughtProducts = value; }
}
