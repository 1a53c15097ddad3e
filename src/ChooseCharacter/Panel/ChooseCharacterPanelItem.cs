/*
 * Draws one character slot in the cycle panel. The slot has an icon, a background for done,
 * current, failed or inactive, and a paid or ads badge taken from the character's status. Clicking
 * it tweens the main scroll area toward the matching character on scene. A successful purchase
 * redraws the slot from the arguments stored by Init.
 */
using UnityEngine;
using Zenject;
using SmartLocalization;
using ChooseCharacter.Products;
using ChooseCharacter.Shelf;
using Shopping.Categories;
using Store;
using Shopping.Products;
using DG.Tweening;

namespace ChooseCharacter.Panel
{
	public class ChooseCharacterPanelItem : AbstractButton
	{
		// Injects
		[Inject]
		private InAppController _inappController;
		[Inject]
		private CharacterConfigHolder _charactersConfig;
		[Inject(Id = "MainScroll")]
		private tk2dUIScrollableArea _scrollableArea;

		// Components
		[SerializeField]
		private tk2dSprite _charIconSprite;
		[SerializeField]
		private IdleItem _idleItem;
		[SerializeField]
		private Transform _bgInactive;
		[SerializeField]
		private Transform _bgCurrent;
		[SerializeField]
		private Transform _bgDone;
		[SerializeField]
		private Transform _bgFail;
		[SerializeField]
		private Transform _iconPaid;
		[SerializeField]
		private Transform _iconAds;

		// References
		private CycleCharacterConfig _characterCycleConfig;
		private Shopping.Character.GameplayCharacterController _character;
		private bool _current;
		private string ScrollSound = "s_showWallet1";

		// Functionality
		public void Init(CycleCharacterConfig characterCycleConfig, bool current, Shopping.Character.GameplayCharacterController character = null)
		{
			_current = current;
			_character = character;
			_characterCycleConfig = characterCycleConfig;
			var charConfig = _charactersConfig.CharactersConfigs.Find(obj => obj.Character == characterCycleConfig.Character);
			var charStatus = _charactersConfig.Status(characterCycleConfig.Character);
			// The idle animation runs only on the current slot.
			_idleItem.Available = _current;
			_charIconSprite.SetSprite(charConfig.PanelIconName);
			var isCompleted = characterCycleConfig.State == CycleCharacterConfigState.Completed || characterCycleConfig.State == CycleCharacterConfigState.JustCompleted;
			var isNotPurchased = characterCycleConfig.State == CycleCharacterConfigState.PaidMoveOutFromStore;
			// Badges are hidden once the slot is completed or its paid character has moved out of
			// the store. Otherwise the status decides: InApp shows the paid badge, Ads shows the
			// ads badge, and any other status shows neither.
			if (isCompleted || isNotPurchased) {
				SetActive(_iconPaid.gameObject, false);
				SetActive(_iconAds.gameObject, false);
			}
			else {
				SetActive(_iconPaid.gameObject, charStatus == CharacterStatus.InApp);
				SetActive(_iconAds.gameObject, charStatus == CharacterStatus.Ads);
			}
			SetActive(_bgDone.gameObject, isCompleted);
			SetActive(_bgCurrent.gameObject, _current);
			SetActive(_bgFail.gameObject, isNotPurchased);
			// Inactive is the fallback when no other background applies.
			SetActive(_bgInactive.gameObject, !_current && !isCompleted && !isNotPurchased);
			// Enlarges the current slot to 1.2 times unit scale.
			if (_current)
				transform.localScale = Vector3.one * 1.2F;
			gameObject.SetActive(true);
			// Completed, just-completed and moved-out slots take no clicks.
			Collider.enabled = !(characterCycleConfig.State == CycleCharacterConfigState.Completed || characterCycleConfig.State == CycleCharacterConfigState.JustCompleted || characterCycleConfig.State == CycleCharacterConfigState.PaidMoveOutFromStore);
		}

		/// <summary>
		/// Does nothing before the first Init, since there is no stored config to redraw from.
		/// </summary>
		public void Reinit()
		{
			if (_characterCycleConfig != null)
				Init(_characterCycleConfig, _current, _character);
		}
		
		protected override void ButtonAction()
		{
			// The tween below disables the scroll area while it runs, so clicks during a scroll
			// return here.
			if (!_scrollableArea.enabled)
				return;
			SoundManager.PlaySound(ScrollSound);
			// Takes the character's x minus half the visible length and the area's x, turns it
			// into a fraction of the scrollable span (content minus visible length), and adds that
			// to the current value. Example: value 0.2, character x 15, visible length 10, area x
			// 0, content length 30 gives (15-5-0)/(30-10)=0.5, so the target is 0.7.
			var newScrollVal = _scrollableArea.Value + (_character.transform.position.x - _scrollableArea.VisibleAreaLength / 2 - _scrollableArea.transform.position.x) / (_scrollableArea.ContentLength - _scrollableArea.VisibleAreaLength);
			Debug.Log(_character.transform.position.x - _scrollableArea.VisibleAreaLength / 2 - _scrollableArea.transform.position.x);
			DOTween.To(
				() => _scrollableArea.Value,
				newValue => _scrollableArea.Value = newValue, 
				newScrollVal,
				0.5F
			).OnStart(() => _scrollableArea.enabled = false).OnComplete(() => _scrollableArea.enabled = true);
		}

		private void SetActive(GameObject go, bool active)
		{
			if (go.activeSelf != active) {
				go.SetActive(active);
			}
		}

		private void OnPurchaseSuccess(InAppProduct inappProduct)
		{
			// A purchase may change the character status, so badges and collider are recomputed.
			if (gameObject.activeSelf)
				Init(_characterCycleConfig, _current, _character);
		}

		// MonoBehaviour Methods
		protected override void OnEnable()
		{
			base.OnEnable();
			_inappController.OnPurchaseSuccesses += OnPurchaseSuccess;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			_inappController.OnPurchaseSuccesses -= OnPurchaseSuccess;
		}
	}
}
