/*
 * Runs one category shelf on the character choice screen. A lock overlay shows while the shelf
 * config reports the category locked; it is refreshed on enable and after each purchase while
 * enabled. Unlocking fades the overlay away. The shelf also pops products into view and passes its
 * own category to its choose-character button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using SmartLocalization;
using ChooseCharacter.Products;
using Shopping.Categories;
using Store;
using Shopping.Products;
using DG.Tweening;

namespace ChooseCharacter.Shelf
{
	public class ChooseCharacterShelf : MonoBehaviour
	{
		// Injects
		[Inject]
		private InAppController _inappController;
		[Inject]
		private ShelfConfigHolder _shelfConfigHolder;

		// Components
		[SerializeField]
		private Transform _lockedObj;
		[SerializeField]
		private BoxCollider _lockedButtonCollider;
		public Transform newProductPoint;
		[SerializeField]
		private List<tk2dBaseSprite> SpritesToHide;
		[SerializeField]
		private List<TMPro.TextMeshPro> TextsToHide;
		[SerializeField]
		private CategoryIDs _category;
		[SerializeField]
		private List<BaseProduct> _productsOnShelf;
		[SerializeField]
		private ChooseCharacterShelfChooseCharacterButton _chooseCharacterButton;
		[SerializeField]
		private Transform _charSetupPivot;

		// References
		private bool _occupied;

		// MonoBehaviour Methods
		private void OnEnable()
		{
			_inappController.OnPurchaseSuccesses += OnPurchaseSuccess;
			Init();
		}

		private void OnDisable()
		{
			_inappController.OnPurchaseSuccesses -= OnPurchaseSuccess;
		}

		// Functionality
		public CategoryIDs Category
		{
			get {
				return _category;
			}
		}

		public Transform CharSetupPoint
		{
			get {
				return _charSetupPivot;
			}
		}

		public bool Occupied
		{
			get { 
				return _occupied;
			}
			set { 
				_occupied = value;
			}
		}

		/// <summary>
		/// Toggles the collider on the lock button, letting callers block or allow unlock taps.
		/// </summary>
		public void EnableUnlockButton()
		{
			_lockedButtonCollider.enabled = true;
		}

		public void DisableUnlockButton()
		{
			_lockedButtonCollider.enabled = false;
		}

		public void ActivateChooseCharacterButton(CharacterID character, Shopping.Character.GameplayCharacterController characterOnScene)
		{
			_chooseCharacterButton.ActivateButton(_category, character, characterOnScene);
		}

		public void DeactivateChooseCharacterButton()
		{
			_chooseCharacterButton.DeactivateButton();
		}

		public bool Unlocked
		{
			get {
				return _shelfConfigHolder.IsUnlocked(_category);
			}
		}

		private void Init()
		{
			// The overlay is active exactly when the shelf is locked; SetActive runs only on a
			// change.
			if (_lockedObj.gameObject.activeSelf != !Unlocked)
				_lockedObj.gameObject.SetActive(!Unlocked);
		}

		public void ShowProduct(int productID)
		{
			var productPrefab = _productsOnShelf.Find(obj => obj.ProductID == productID);
			// Scale is zeroed before activation so the product grows from nothing instead of
			// appearing at full size first.
			productPrefab.transform.localScale = Vector3.zero;
			productPrefab.gameObject.SetActive(true);
			productPrefab.transform.DOScale(Vector3.one, 0.5F).SetEase(Ease.OutCubic);
		}

		public void UnlockShelf(System.Action callback)
		{
			StartCoroutine(UnlockAnimation(callback));
		}

		/// <summary>
		/// Fades every listed sprite and text to zero alpha over one second and waits that same
		/// second. It then hides the lock overlay and calls the callback if one was given.
		/// </summary>
		private IEnumerator UnlockAnimation(System.Action callback)
		{
			SpritesToHide.ForEach(a => {
				DOTween.ToAlpha(
					() => a.color,
					x => a.color = x,
					0F,
					1F
				);
			});

			TextsToHide.ForEach(a => {
				DOTween.ToAlpha(
					() => a.color,
					x => a.color = x,
					0F,
					1F
				);
			});

			// Matches the one-second fades; a shorter wait would hide the overlay before they
			// finish.
			yield return new WaitForSeconds(1F);
			_lockedObj.gameObject.SetActive(false);
			if (callback != null)
				callback();
		}

		/// <summary>
		/// A purchase may unlock the category, so the overlay is re-evaluated.
		/// </summary>
		private void OnPurchaseSuccess(InAppProduct inappProduct)
		{
			Init();
		}

		public Transform GetPositionProduct(int idProduct)
		{
			// First throws when no product on the shelf has this ID.
			return _productsOnShelf.Where(a => a.ProductID == idProduct).First().transform;
		}
	}
}
