/*
 * Runs the store scene where characters wait at shelves. On Start it sizes the scroll area, brings
 * the saved gameplay cycle up to date, and places each unfinished character on a shelf. Any
 * character that has just finished shopping walks out through the doors, and every 10 seconds a
 * random idle character moves to another free shelf. Cycle state lives in _cycleHolder and is
 * saved after each state change; _productForUnlock, picked once, steers both shelf placement and
 * the later unlock popup. While a character walks out, the tree button, panel, scroll, characters
 * and shelf unlock buttons are locked, and they are unlocked again before the unlock check runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ChooseCharacter.Panel;
using ChooseCharacter.Shelf;
using DG.Tweening;
using Shopping.Categories;
using Shopping.Character;
using Shopping.Config;
using Shopping.ShoppingList;
using UnityEngine;
using Zenject;

// ReSharper disable all
public class ChooseCharacterController : MonoBehaviour
{
	[Inject] private DiContainer _diContainer;

	[Inject] private LevelChanger _levelChanger;

	[Inject] private CharacterConfigHolder _charactersHolder;

	[Inject] private CycleCharacterConfigHolder _cycleHolder;

	[Inject] private ProductsConfigHolder _productsHolder;

	[Inject] private ShelfConfigHolder _shelvesHolder;

	[Inject] private Shopping.Config.GameplayConfig _gamePlayConfig;

	[Inject] private PopupManager _popupManager;

	[Inject] private PushRequestPopupRequestChecker _pushRequestPopupRequestChecker;

	[Inject] private VotePopupRequestChecker _votePopupRequestChecker;

	/// <summary>
	/// Its VisibleAreaLength is set in Start from the anchor distance, and MoveScrollToTarget
	/// relies on that value.
	/// </summary>
	[Inject(Id = "MainScroll")] private tk2dUIScrollableArea _mainScroll;

	[Inject] private ChooseCharacterPanel _panel;

	[Inject(Id = "TreeButtonCollider")] private BoxCollider _treeButtonCollider;

	[Inject] private List<ChooseCharacterShelf> _shelves;

	[SerializeField] private Transform _leftAnchor;

	[SerializeField] private Transform _rightAnchor;

	[SerializeField] private Transform _doorPivot;

	/// <summary>
	/// CheckCycleBeforeInit can replace this after RefreshCycle, so code that must hit the live
	/// cycle reads _cycleHolder.CurrentGameplayCycle instead.
	/// </summary>
	private GameplayCycle _currentCycle;

	/// <summary>
	/// Only characters placed on shelves in Init are added here; a just-completed character spawned
	/// for the exit walk is not, so the shuffle and the lock/unlock helpers never touch it.
	/// </summary>
	private List<GameplayCharacterController> _charactersOnScene = new List<GameplayCharacterController>();

	/// <summary>
	/// Holds the exit waypoints; its x scale is set to 1 or -1 to mirror the whole path.
	/// </summary>
	[Space(10), Header("Move character out path")]
	[SerializeField]
	private Transform wpsParent;

	[SerializeField] private Transform startPoint;
	/// <summary>
	/// These waypoints are read as local positions, so they follow wpsParent's mirroring.
	/// </summary>
	[SerializeField] private List<Transform> way1;

	[SerializeField] private List<Transform> way2;

	/// <summary>
	/// Only indices 0 and 1 are animated.
	/// </summary>
	[SerializeField] private List<Transform> doors;

	[SerializeField] private string doorSound = "s_doorOpen1";
	[SerializeField] private string breakeShoppingSound = "s_breakShopping1";

	/// <summary>
	/// Null means no product is due to be unlocked; this changes shelf placement and makes
	/// UnlockNewProduct return false.
	/// </summary>
	private ProductConfig _productForUnlock;

	private void Start()
	{
		_mainScroll.VisibleAreaLength = _rightAnchor.position.x - _leftAnchor.position.x;
		Init();
	}

	private void Init()
	{
		_currentCycle = _cycleHolder.CurrentGameplayCycle;

		// Runs first because it may refresh the cycle and pick _productForUnlock; Init picks a
		// product itself only if that did not happen.
		CheckCycleBeforeInit();

		if (_productForUnlock == null)
		{
			_productForUnlock = ShouldUnlockNewProduct();
		}

		// Only the first placed character is scrolled to. A just-completed character also clears
		// this, so the view stays on the door.
		var shouldMoveToCharacter = true;
		for (var index = 0; index < _currentCycle.CycleCharactersConfig.Count; index++)
		{
			var characterConfig = _currentCycle.CycleCharactersConfig[index];

			if (!characterConfig.BoughtProducts.IsNullOrEmpty())
			{
				// The IsNullOrEmpty guard matters because TrueForAll is true for an empty list,
				// which would otherwise mark a character with no purchases as finished.
				if (characterConfig.BoughtProducts.TrueForAll(obj2 =>
					obj2.Status == Shopping.Products.ProductStatus.Bought))
				{
					if (characterConfig.State != CycleCharacterConfigState.Completed &&
					    characterConfig.State != CycleCharacterConfigState.JustCompleted)
					{
						characterConfig.State = CycleCharacterConfigState.JustCompleted;
						_cycleHolder.CurrentGameplayCycle.ShouldUnlockSomething = true;
						_cycleHolder.SaveCycle();
					}
				}
			}

			if (characterConfig.State == CycleCharacterConfigState.NotCompleted ||
			    characterConfig.State == CycleCharacterConfigState.ExitWithoutFinish)
			{
				// A character that left early returns as NotCompleted with a sound and is then
				// placed like any other.
				if (characterConfig.State == CycleCharacterConfigState.ExitWithoutFinish)
				{
					SoundManager.PlaySound(breakeShoppingSound);
					characterConfig.State = CycleCharacterConfigState.NotCompleted;
					_cycleHolder.SaveCycle();
				}

				var characterController = _charactersHolder.CharactersConfigs
					.Find(characterConfig2 => characterConfig2.Character == characterConfig.Character)
					.InstantiateCharacter(_diContainer);

				// With no product to unlock this just takes the first shelf, but targetShelf is
				// only used when _productForUnlock is set.
				var targetShelf = _shelves.Find(shelf =>
					_productForUnlock == null || shelf.Category == _productForUnlock.Category);


				var freeShelf = _shelves.FindAll(shelf => !shelf.Occupied && shelf.Unlocked).GetRandomItem();
				// When a product is pending and its category shelf is free, the character is put
				// there and MovementRestriction keeps the periodic shuffle from moving it away.
				if (_productForUnlock != null && !targetShelf.Occupied)
				{
					characterController.SetupToShelf(targetShelf, index);
					characterController.MovementRestriction = true;
				}
				else
				{
					characterController.SetupToShelf(freeShelf, index);
				}

				_charactersOnScene.Add(characterController);

				// The basket is restored only when at least one listed product is actually Bought.
				if (!characterConfig.BoughtProducts.IsNullOrEmpty())
				{
					if (characterConfig.BoughtProducts.Any(product =>
						product.Status == Shopping.Products.ProductStatus.Bought))
					{
						_gamePlayConfig.RestoreBasketProducts(characterConfig.BoughtProducts);
						characterController.RestoreBasket(characterConfig.BoughtProducts);
					}
				}

				if (shouldMoveToCharacter)
				{
					MoveScrollToTarget(characterController.transform, true);
					shouldMoveToCharacter = false;
				}
			}

			// This also catches a state set to JustCompleted earlier in this same iteration, so a
			// character who finished shopping walks out on this load. The state is saved as
			// Completed before the walk starts, so reloading mid-walk won't replay it.
			if (characterConfig.State == CycleCharacterConfigState.JustCompleted)
			{
				var characterController = _charactersHolder.CharactersConfigs
					.Find(characterConfig2 => characterConfig2.Character == characterConfig.Character)
					.InstantiateCharacter(_diContainer);

				_gamePlayConfig.RestoreBasketProducts(characterConfig.BoughtProducts);
				characterController.RestoreBasket(characterConfig.BoughtProducts);

				characterConfig.State = CycleCharacterConfigState.Completed;
				_cycleHolder.SaveCycle();

				MoveScrollToTarget(_doorPivot, true);
				characterController.DeactivateBubble();

				// Resets the mirroring that MoveOutCatFromStore may have left at -1.
				wpsParent.localScale = new Vector3(1, 1, 1);
				StartCoroutine(MoveCharOut(characterController.CharacterAnimationController,
					characterController.transform, CheckUnlockNewProductOrShelf));

				shouldMoveToCharacter = false;
			}
		}

		_charactersOnScene.ForEach(obj => { obj.CalculateSigns(); });
		_panel.Init(_currentCycle.CycleCharactersConfig, _charactersOnScene);

		// First call after 10 seconds, then every 10 seconds.
		InvokeRepeating(nameof(MoveRandomCatToAnotherShelf), 10f, 10f);
	}

	private void CheckCycleBeforeInit()
	{
		// First branch: nothing just completed but an unlock is still pending. If the cycle is
		// complete with more than one character and no shelf is left for this cycle number, the
		// flag is dropped and a new cycle starts; otherwise the unlock runs now.
		if (!_currentCycle.CycleCharactersConfig.Any(obj => obj.State == CycleCharacterConfigState.JustCompleted)
		    && _cycleHolder.CurrentGameplayCycle.ShouldUnlockSomething)
		{
			_productForUnlock = ShouldUnlockNewProduct();
			if (_cycleHolder.CurrentGameplayCycleComplete)
			{
				if (_currentCycle.CycleCharactersConfig.Count > 1 &&
				    _shelvesHolder.FindShelfForUnlock(_currentCycle.CycleNumber) ==
				    Shopping.Categories.CategoryIDs.None)
				{
					// The counter is only bumped when it equals this cycle's number.
					if (_currentCycle.CycleNumber == GameSettings.CompleteGameplayCycles)
					{
						GameSettings.CompleteGameplayCycles++;
					}

					_currentCycle.ShouldUnlockSomething = false;
					_cycleHolder.RefreshCycle();
					_currentCycle = _cycleHolder.CurrentGameplayCycle;
					_cycleHolder.SaveCycle();
				}
				else
				{
					CheckUnlockNewProductOrShelf();
				}
			}
			else
			{
				CheckUnlockNewProductOrShelf();
			}
		}
		else if (_cycleHolder.CurrentGameplayCycleComplete)
		{
			if (_currentCycle.CycleNumber == GameSettings.CompleteGameplayCycles)
			{
				GameSettings.CompleteGameplayCycles++;
			}

			_cycleHolder.RefreshCycle();
			_currentCycle = _cycleHolder.CurrentGameplayCycle;
			_cycleHolder.SaveCycle();
		}
	}

	private void MoveRandomCatToAnotherShelf()
	{
		// Skips while a popup is open or when fewer than two characters are standing still.
		if (_popupManager.IsAnyPopupsOpened ||
		    _charactersOnScene.FindAll(obj => !obj.InMoveBetweenShelves).Count < 2)
		{
			return;
		}

		var freeShelf = _shelves.FindAll(shelf => !shelf.Occupied && shelf.Unlocked).GetRandomItem();
		var randomCharacter = _charactersOnScene
			.FindAll(obj => !obj.InMoveBetweenShelves && !obj.MovementRestriction).GetRandomItem();

		// The null-conditional skips the move when no movable character was picked.
		randomCharacter?.MoveToNewShelf(freeShelf);
	}

	public void MoveSadCatToAnotherShelf(GameplayCharacterController character)
	{
		var freeShelf = _shelves.FindAll(shelf => !shelf.Occupied && shelf.Unlocked).GetRandomItem();
		// The character takes a sad stance before moving to a random free shelf.
		character.CharacterAnimationController.StandSad(true);
		character.MoveToNewShelf(freeShelf);
	}

	public void MoveOutCatFromStore(GameplayCharacterController character)
	{
		// All input is locked for the whole walk; MoveCharOut locks again and unlocks at its end.
		LockTree();
		LockPanel();
		LockScroll();
		LockCharacters();
		LockButtonsUnlockShelves();

		var characterConfig = _cycleHolder.CurrentGameplayCycle.CycleCharactersConfig.Find(cfg =>
			cfg.Character == character.Character);
		// Marked as paid exit and saved right away, so ShouldUnlockNewProduct counts this
		// character as done.
		characterConfig.State = CycleCharacterConfigState.PaidMoveOutFromStore;
		if (_cycleHolder.CurrentGameplayCycleComplete)
		{
			_currentCycle.ShouldUnlockSomething = true;
		}

		_cycleHolder.SaveCycle();

		_panel.ReinitAllPanel();

		character.MovementRestriction = true;
		character.HideBubble(true);
		character.CharacterAnimationController.StandSad(false);

		// If the character is right of wpsParent, path and character are mirrored so the walk
		// heads toward the door from that side.
		if (character.transform.position.x > wpsParent.position.x)
		{
			wpsParent.localScale = new Vector3(-1, 1, 1);
			character.transform.localScale = new Vector3(-1, 1, 1);
		}
		else
		{
			wpsParent.localScale = new Vector3(1, 1, 1);
			character.transform.localScale = new Vector3(1, 1, 1);
		}


		character.transform.SetParent(wpsParent);
		// Speed-based, so 6 is a speed, not a duration; z = -Layer * 3 keeps depth ordering by
		// layer.
		character.transform.DOLocalMove(
				new Vector3(startPoint.localPosition.x, startPoint.localPosition.y,
					-character.Layer * 3), 6f)
			.SetSpeedBased(true).SetEase(Ease.Linear).OnStart(() =>
			{
				character.CharacterAnimationController.StartWalk(6f);
				// The scroll follows with the same speed value of 6, so the view tracks the walk
				// to the door.
				MoveScrollToTarget(_doorPivot, false, null, 6f, true, Ease.Linear);
			})
			.OnComplete(() =>
			{
				// A zero delay starts the exit path as soon as the character reaches startPoint.
				StartCoroutine(MoveCharOut(character.CharacterAnimationController, character.transform,
					() =>
					{
						UnlockTree();
						UnlockPanel();
						UnlockScroll();
						UnlockCharacters();
						UnlockButtonUnlockShelves();
						// Unlocking is only checked when the whole cycle is complete after this
						// paid exit.
						if (_cycleHolder.CurrentGameplayCycleComplete)
						{
							CheckUnlockNewProductOrShelf();
						}
					}, 0f));
			});
	}


	private void LockScroll()
	{
		// Turning off the background collider stops the player from dragging the scroll.
		_mainScroll.backgroundUIItem.GetComponent<BoxCollider>().enabled = false;
	}

	private void UnlockScroll()
	{
		_mainScroll.backgroundUIItem.GetComponent<BoxCollider>().enabled = true;
	}

	private void LockPanel()
	{
		_panel.Lock();
	}

	private void UnlockPanel()
	{
		_panel.Unlock();
	}

	private void LockCharacters()
	{
		_charactersOnScene.ForEach(obj => { obj.LockChoose(); });
	}

	private void UnlockCharacters()
	{
		_charactersOnScene.ForEach(obj => { obj.UnlockChoose(); });
	}

	private void LockTree()
	{
		_treeButtonCollider.enabled = false;
	}

	private void UnlockTree()
	{
		_treeButtonCollider.enabled = true;
	}

	private void LockButtonsUnlockShelves()
	{
		_shelves.ForEach(obj => { obj.DisableUnlockButton(); });
	}

	private void UnlockButtonUnlockShelves()
	{
		_shelves.ForEach(obj => { obj.EnableUnlockButton(); });
	}


	/// <summary>
	/// All characters Completed or paid out: a locked product is returned only for a one-character
	/// cycle. Cycle still running: any random locked product. Example: three characters, one
	/// NotCompleted, gives a random locked product; three all Completed gives null, so the shelf
	/// path in CheckUnlockNewProductOrShelf applies. Null is also returned when no products are
	/// locked.
	/// </summary>
	private ProductConfig ShouldUnlockNewProduct()
	{
		if (_currentCycle.CycleCharactersConfig.TrueForAll(
			obj =>
				obj.State == CycleCharacterConfigState.Completed ||
				obj.State == CycleCharacterConfigState.PaidMoveOutFromStore))
		{
			if (_currentCycle.CycleCharactersConfig.Count == 1)
			{
				var lockedProducts = _productsHolder.LockedProducts;
				if (!lockedProducts.IsNullOrEmpty())
				{
					return lockedProducts.GetRandomItem();
				}
			}
		}
		else
		{
			var lockedProducts = _productsHolder.LockedProducts;
			if (!lockedProducts.IsNullOrEmpty())
			{
				return lockedProducts.GetRandomItem();
			}
		}

		return null;
	}

	/// <summary>
	/// A completed cycle unlocks a product in a one-character cycle, otherwise a shelf, and shows
	/// Win when no shelf is left. An incomplete cycle only tries a product. The counter here is
	/// bumped without the cycle-number check used in CheckCycleBeforeInit.
	/// </summary>
	private void CheckUnlockNewProductOrShelf()
	{
		if (_cycleHolder.CurrentGameplayCycleComplete)
		{
			GameSettings.CompleteGameplayCycles++;
			if (_currentCycle.CycleCharactersConfig.Count == 1)
			{
				UnlockNewProduct(true);
			}
			else if (!UnlockNewShelf())
			{
				_currentCycle.ShouldUnlockSomething = false;
				_popupManager.ShowPopup(PopupId.Win);
			}
		}
		else
		{
			UnlockNewProduct(false);
		}
	}

	/// <summary>
	/// Push takes priority over Vote. The shown popup's callback opens Win, so Win appears after
	/// that popup closes instead of over it.
	/// </summary>
	public void CheckFeedbackOrRate(bool completeGameplayCycle)
	{
		if (_pushRequestPopupRequestChecker.RequestAvailable)
		{
			// Records the current shopping-cycle count as when the push request was last shown.
			GameSettings.LastPushShowShoppingCycle = GameSettings.CompleteShoppingCycles;

			_popupManager.ShowPopup(PopupId.Push, null, new object[]
			{
				new Action(() =>
				{
					if (completeGameplayCycle)
					{
						_popupManager.ShowPopup(PopupId.Win);
					}
				})
			});
		}
		else if (_votePopupRequestChecker.RequestAvailable)
		{
			GameSettings.LastVoteShowShoppingCycle = GameSettings.CompleteShoppingCycles;

			_popupManager.ShowPopup(PopupId.Vote, null, new object[]
			{
				new Action(() =>
				{
					if (completeGameplayCycle)
					{
						_popupManager.ShowPopup(PopupId.Win);
					}
				})
			});
		}
		else if (completeGameplayCycle)
		{
			_popupManager.ShowPopup(PopupId.Win);
		}
	}

	/// <summary>
	/// Returns false and leaves ShouldUnlockSomething set when no product was chosen.
	/// </summary>
	private bool UnlockNewProduct(bool cycleCompleted)
	{
		if (_productForUnlock != null)
		{
			var product = _gamePlayConfig.GetProduct(_productForUnlock.Category, _productForUnlock.ProductID);
			var shelf = _shelves.Find(obj =>
				obj.Category == _productForUnlock.Category);
			// The product is marked unlocked on its config before the popup opens; the popup gets
			// the product, its category shelf, the scroll and the cycle flag.
			_productForUnlock.IsUnlocked = true;
			_popupManager.ShowPopup(PopupId.UnlockNewProduct, refData: new object[]
				{product, shelf, _mainScroll, cycleCompleted});
			_cycleHolder.CurrentGameplayCycle.ShouldUnlockSomething = false;
			_cycleHolder.SaveCycle();
			Debug.Log($"Unlocked product: {_productForUnlock.Category} {_productForUnlock.ProductID}");
			return true;
		}

		return false;
	}

	private bool UnlockNewShelf()
	{
		// CategoryIDs.None means this cycle number has no shelf left to unlock, and the method
		// returns false.
		var shelfToUnlock = _shelvesHolder.FindShelfForUnlock(_currentCycle.CycleNumber);
		if (shelfToUnlock != CategoryIDs.None)
		{
			_shelvesHolder.UnlockShelf(_currentCycle.CycleNumber);

			var shelf = _shelves.Find(obj => obj.Category == shelfToUnlock);
			_popupManager.ShowPopup(PopupId.UnlockNewShelf, refData: new object[] {shelf});
			_cycleHolder.CurrentGameplayCycle.ShouldUnlockSomething = false;
			_cycleHolder.SaveCycle();
			Debug.Log($"UnlockedShelf: {shelfToUnlock}");
			return true;
		}

		return false;
	}


	public void MoveScrollToTarget(Transform target, bool immediate = false, Action onComplete = null,
		float timeScroll = 0.5f, bool speedBased = false, Ease easeType = Ease.Unset)
	{
		// A running tween disables the scroll, so a new move requested during a tween is ignored.
		if (!_mainScroll.enabled)
		{
			return;
		}

		// Converts the target's world x into a scroll value that centres it. Example: scroll x 0,
		// Value 0, VisibleAreaLength 10, ContentLength 30 and a target at x 15 give 0 + (15 - 5 -
		// 0) / 20 = 0.5.
		var value = _mainScroll.Value + (target.position.x - _mainScroll.VisibleAreaLength / 2 -
		                                 _mainScroll.transform.position.x) /
		            (_mainScroll.ContentLength - _mainScroll.VisibleAreaLength);
		if (immediate)
		{
			_mainScroll.Value = value;
		}
		else if (speedBased)
		{
			// With SetSpeedBased the duration argument becomes a speed in scroll-value units, so
			// timeScroll is divided by ContentLength.
			DOTween.To(() => _mainScroll.Value, newValue => _mainScroll.Value = newValue, value,
					timeScroll / _mainScroll.ContentLength).SetSpeedBased(true).SetEase(easeType)
				.OnStart(() => { _mainScroll.enabled = false; })
				.OnComplete(() =>
				{
					// The scroll is re-enabled before onComplete, so the callback can scroll
					// again.
					_mainScroll.enabled = true;
					if (onComplete != null)
					{
						onComplete();
					}
				});
		}
		else
		{
			DOTween.To(() => _mainScroll.Value, newValue => _mainScroll.Value = newValue, value, timeScroll)
				.SetEase(easeType)
				.OnStart(() => { _mainScroll.enabled = false; })
				.OnComplete(() =>
				{
					_mainScroll.enabled = true;
					if (onComplete != null)
					{
						onComplete();
					}
				});
		}
	}

	/// <summary>
	/// Timeline: a delayStart wait, then way1 over 3 s with shrinking from 1.5 s into it. The doors
	/// open at 3 s and close 1.5 s later, way2 starts at 3.7 s, and input unlocks about 3 s after
	/// that.
	/// </summary>
	IEnumerator MoveCharOut(BaseCharacterController character, Transform selectedCharacter, Action onComplete,
		float delayStart = 1f)
	{
		LockTree();
		LockPanel();
		LockScroll();
		LockCharacters();
		LockButtonsUnlockShelves();

		// Reparenting and snapping to startPoint makes way1 and way2, read as local positions,
		// start from the right place with the current mirroring.
		selectedCharacter.SetParent(wpsParent);
		selectedCharacter.position = startPoint.position;
		yield return new WaitForEndOfFrame();
		// The panel is locked again after one frame has passed.
		LockPanel();
		yield return new WaitForSeconds(delayStart);
		selectedCharacter.DOLocalPath(TransformsToPositions(way1), 3, PathType.CatmullRom).OnStart(() =>
		{
			character.StartWalk(6);
		}).SetEase(Ease.Linear).OnComplete(() =>
		{
			character.StopWalk();
		});
		yield return new WaitForSeconds(1.5f);
		selectedCharacter.DOScale(0.8f, 1.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1.5f);
		SoundManager.PlaySound(doorSound);
		// Each door slides open for 1.5 s and then back to the same local x, so both close 3 s
		// after opening.
		doors[0].DOLocalMoveX(-6f, 1.5f).OnComplete(() =>
		{
			doors[0].DOLocalMoveX(-0.75f, 1.5f);
			SoundManager.PlaySound(doorSound);
		});
		doors[1].DOLocalMoveX(4.6f, 1.5f)
			.OnComplete(() => { doors[1].DOLocalMoveX(-0.75f, 1.5f); });

		yield return new WaitForSeconds(0.7f);
		selectedCharacter.DOLocalPath(TransformsToPositions(way2), 2, PathType.CatmullRom).OnStart(() =>
		{
			character.StartWalk(3);
		}).SetEase(Ease.Linear).OnComplete(() =>
		{
			character.StopWalk();
		});
		// Waits past way2's 2-second path before input is unlocked.
		yield return new WaitForSeconds(3);

		UnlockTree();
		UnlockPanel();
		UnlockScroll();
		UnlockCharacters();
		UnlockButtonUnlockShelves();

		// onComplete runs only after input is unlocked, so an unlock popup it opens is usable.
		if (onComplete !=null)
		{

			onComplete();
		}
	}

	/// <summary>
	/// Local positions are used because the paths are run with DOLocalPath under wpsParent.
	/// </summary>
	Vector3[] TransformsToPositions(List<Transform> points)
	{
		var list = new List<Vector3>();

		foreach (var point in points)
		{
			list.Add(point.localPosition);
		}

		return list.ToArray();
	}
}
