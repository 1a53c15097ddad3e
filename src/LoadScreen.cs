/*
 * On each enable, shows a random character sprite from the list, skipping the one currently shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class LoadScreen : MonoBehaviour
{
    [SerializeField]
    tk2dSprite _charSprite;

    [SerializeField]
    List<string> _charSpritesNames;

    private void OnEnable()
    {
        _charSprite.SetSprite(_charSpritesNames.FindAll(obj => obj != _charSprite.CurrentSprite.name).GetRandomItem());
    }
}
