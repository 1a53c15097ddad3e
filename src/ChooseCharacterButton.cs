/*
 * A button that writes its Inspector-chosen character to GameSettings.Character when pressed.
 */
using UnityEngine;
using Zenject;

public class ChooseCharacterButton : AbstractButton {
    [SerializeField]
    private CharacterID _character;

    protected override void ButtonAction() {
        GameSettings.Character = _character;
    }
}
