/*
 * Starts a shop run for a shelf's character, or shows the ads or purchase popup, depending on the
 * character's status. It takes clicks only after a shelf activates it.
 */
using UnityEngine;
using Zenject;
using DG.Tweening;
using Shopping.Categories;
using Shopping.Character;

public class ChooseCharacterShelfChooseCharacterButton : AbstractButton
{
	// Injects
	[Inject]
	private LevelChanger _levelChanger;
	[Inject]
	private PopupManager _popupManager;
	[Inject]
	private CharacterConfigHolder _characterHolder;

	// References
	private GameplayCharacterController _characterOnScene;
	private CategoryIDs _shelfCategory;
	private CharacterID _character;

	// Functionality
	protected override void ButtonAction()
	{
		// A status other than Free, Ads or InApp leaves the click without effect.
		var status = _characterHolder.Status(_character);
		if (status == CharacterStatus.Free) {
			SoundManager.PlaySound("s_rightInteract1");
			// Free: the character and starting shelf category go into GameSettings before the shop
			// level load starts.
			GameSettings.Character = _character;
			GameSettings.StartShelfCategory = _shelfCategory;
			_levelChanger.StartLoadLevel(LevelId.Shop);
		}
		else if (status == CharacterStatus.Ads) {
			_popupManager.ShowPopup(
				PopupId.WatchAdsForCharacter,
				null,
				_shelfCategory,
				_character,
				_characterOnScene
			);
		}
		else if (status == CharacterStatus.InApp) {
			_popupManager.ShowPopup(
				PopupId.BuyCharacters,
				null,
				_shelfCategory,
				_character,
				_characterOnScene
			);
		}
	}

	protected override void Action()
	{
		ButtonAction();
	}

	public void ActivateButton(CategoryIDs shelfCategory, CharacterID character, GameplayCharacterController characterOnScene)
	{
		_characterOnScene = characterOnScene;
		_shelfCategory = shelfCategory;
		_character = character;
		Collider.enabled = true;
	}

	public void DeactivateButton()
	{
		Collider.enabled = false;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// The collider starts off on each enable, so clicks are ignored until ActivateButton
		// supplies a character and category.
		DeactivateButton();
	}
}
