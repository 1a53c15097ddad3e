/*
 * Runs one shopping round. On Awake it resumes or creates the character's shopping list, hands it
 * to the list panel and shelves spawner, and starts an endless camera scroll. At most one list
 * entry is Active, and that entry is the product shown in the character's bubble. A correct tap
 * marks it Bought and moves Active to the next Inactive entry, wrapping around. A shelf of the
 * active category leaving the screen also moves Active on. When every entry is Bought, scrolling
 * stops, camera and character move to the cash desk, and PaymentComplete saves the cycle and loads
 * the character selection level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Shopping.CashDesk;
using Shopping.Character;
using Shopping.Config;
using Shopping.Shelves;
using Shopping.Products;
using Shopping.ShoppingList;
using Shopping.Categories;
using Store;
using UnityEngine;
using Zenject;

namespace Shopping
{
    public class ShoppingGameplayController : MonoBehaviour
    {
        [Inject] private DiContainer _container;
        [Inject] private PopupManager _popupManager;
        [Inject] private LevelChanger _levelChanger;
        [Inject] private CharacterConfigHolder _characterConfig;
        [Inject] private GameplayConfig _gamePlayConfig;
        [Inject] private CycleCharacterConfigHolder _cycleHolder;
        [Inject] private GameplayShoppingListPanel _shoppingListPanel;
        [Inject] private GameplayCharacterController _character;
        [Inject(Id = "MiddleLeft")] private Transform _middleLeftAnchor;
        [Inject(Id = "MiddleRight")] private Transform _middleRightAnchor;
        [Inject] private CashDescController _cashDesk;
        [Inject(Id = "ShelvesSpawner")] private ShelvesSpawner _shelvesSpawner;

        [SerializeField] private Transform _mainCamera;
        [SerializeField] private float _moveSpeed;
        [Header("Sounds")]
        [SerializeField] private string goodTap = "s_rightInteract1";
        [SerializeField] private string badTap = "s_badInteract1";
        [SerializeField] private List<string> goodVoiceLine = new List<string>() { "v_d_goodChoice1", "v_d_goodChoice2", "v_d_goodChoice3", "v_d_goodChoice4", "v_d_goodChoice5", "v_d_goodChoice6", "v_d_goodChoice7", "v_d_goodChoice8", "v_d_wellDone1", "v_d_wellDone2", "v_d_wellDone3", "v_d_wellDone4", "v_d_wellDone5" };
        [SerializeField] private List<string> badVoiceLine = new List<string>() { "v_d_badChoice1", "v_d_badChoice2", "v_d_badChoice3" };
        /// <summary>
        /// Remembers the last voice line played so the next random pick leaves it out.
        /// </summary>
        private string lastGoodLine = string.Empty;
        private string lastBadLine = string.Empty;
        [SerializeField] private string lastItemCollect = "s_collectedLastItem1";
        [SerializeField] private List<string> toCashDeskVoiceLines = new List<string>() { "v_d_endShopping1", "v_d_wellDone1", "v_d_wellDone2" };

        [SerializeField] private Transform _homeButton;

        /// <summary>
        /// Same list object as the cycle character's BoughtProducts, so every status change here is
        /// carried into the cycle data that SaveCycle stores.
        /// </summary>
        private List<ShoppingListProduct> _shoppingList;
        private Tweener _movementTweener;

        public float MoveSpeed { get { return _moveSpeed; } }
        public List<ShoppingListProduct> ShoppingList { get { return _shoppingList; } }

        private void Awake()
        {
            Application.targetFrameRate = 60;
            InitGame();
            StartGame();
        }

        private void InitGame()
        {
            var characterBubbleButton = _character.GetComponentInChildren<GameplayCharacterBubbleButton>();

            if (characterBubbleButton != null)
            {
                characterBubbleButton.GameplayController = this;
            }
            
            _character.DeactivateSigns();

            // The cycle entry for the current character decides whether a saved list is resumed or
            // a new one is made.
            var curCycleChar = _cycleHolder.CurrentGameplayCycle.CycleCharactersConfig.Find(cycleChar => cycleChar.Character == _character.Character);
            if (!curCycleChar.BoughtProducts.IsNullOrEmpty())
            {
                _shoppingList = curCycleChar.BoughtProducts;
                _gamePlayConfig.RestorePanelAndBubbleProducts(_shoppingList);
                _gamePlayConfig.RestoreBasketProducts(_shoppingList);

                if (_shoppingList.Any(product => product.Status == ProductStatus.Bought))
                {
                    _character.RestoreBasket(_shoppingList);
                }
                
                // On resume every unbought entry, including one that was Active, goes back to
                // Inactive before the first Inactive entry is made Active again.
                _shoppingList.ForEach(obj =>
                {
                    if (obj.Status != ProductStatus.Bought)
                    {
                        obj.Status = ProductStatus.Inactive;
                    }
                });

                var shoppingListProduct = _shoppingList.First(obj => obj.Status == ProductStatus.Inactive);
                shoppingListProduct.Status = ProductStatus.Active;
                _character.UpdateProductInBubble(shoppingListProduct);
            }
            else
            {
                // A fresh run gets eleven products, all Inactive except the first, which goes to
                // the bubble.
                _shoppingList = _gamePlayConfig.GetNewShoppingList(11);
                
                _shoppingList.ForEach(obj => obj.Status = ProductStatus.Inactive);
                _shoppingList.First().Status = ProductStatus.Active;
                _character.UpdateProductInBubble(_shoppingList.First());
                
                // Stores the reference so progress made during the run is part of the saved cycle.
                curCycleChar.BoughtProducts = _shoppingList;
            }

            _shoppingListPanel.Init(_shoppingList);
            // Runs after _shoppingList is set, because the spawner's NewSpawnedCategory reads
            // ShoppingList.
            _shelvesSpawner.InitWithObjects(_gamePlayConfig.Shelfes.Select(obj => (SimpleSpawnObject)obj).ToList());
        }
        
        private void StartGame()
        {
            StartMove();
        }

        private void StartMove()
        {
            // Relative, speed-based tween to +1 with incremental infinite loops: the camera's
            // local x rises by 1 unit per loop at _moveSpeed units per second, forever. Each value
            // is rounded to two decimals (3.14159 becomes 3.14). Start and play callbacks start
            // the walk animation and pause stops it, so the character matches pause and resume.
            _movementTweener = DOTween.To(() => _mainCamera.localPosition.x,
                    newValue => _mainCamera.localPosition = new Vector3(Mathf.Round(newValue * 100f) / 100f, _mainCamera.localPosition.y, _mainCamera.localPosition.z),
                    1f, _moveSpeed)
                .SetUpdate(UpdateType.Late)
                .OnStart(() => _character.CharacterAnimationController.StartWalk(_moveSpeed))
                .OnPlay(() => _character.CharacterAnimationController.StartWalk(_moveSpeed))
                .OnPause(() => _character.CharacterAnimationController.StopWalk())
                .SetEase(Ease.Linear).SetRelative().SetSpeedBased()
                .SetLoops(-1, LoopType.Incremental);
        }

        /// <summary>
        /// The null check covers the time after MoveToCashDesk clears the tweener, when popups no
        /// longer affect movement.
        /// </summary>
        private void PauseMove()
        {
            if (_movementTweener != null)
            {
                _movementTweener.Pause();
            }
        }
        
        private void ContinueMove()
        {
            if (_movementTweener != null)
            {
                _movementTweener.Play();
            }
        }

        public bool TryToAddProductToBasket(ChooseCharacter.Products.BaseProduct product = null)
        {
            // No Active entry means the list is fully bought; the tap is then ignored without any
            // sound.
            var bubblesTopShoppingListProduct = _shoppingList.FirstOrDefault(shoppingListProduct => shoppingListProduct.Status == ProductStatus.Active);

            if (bubblesTopShoppingListProduct == null)
            {
                return false;
            }

            if (product != null && bubblesTopShoppingListProduct.Category == product.Category && bubblesTopShoppingListProduct.ProductID == product.ProductID)
            {
                Debug.Log("<color=green>product added</color>");
                SoundManager.PlaySound(goodTap, string.Empty, null);
                // The random pick excludes the previous good line, so the same line is not played
                // twice in a row.
                lastGoodLine = goodVoiceLine.FindAll(a => a != lastGoodLine).GetRandomItem();
                SoundManager.PlaySound(lastGoodLine, string.Empty, null);

                bubblesTopShoppingListProduct.Status = ProductStatus.Bought;

                // Buying the last unbought entry ends shopping and starts the move to the cash
                // desk.
                if (_shoppingList.TrueForAll(shoppingListProduct => shoppingListProduct.Status == ProductStatus.Bought))
                {
                    SoundManager.PlaySound(lastItemCollect, string.Empty, null);
                    MoveToCashDesk();
                }
                else
                {
                    // The search starts at the entry just bought and wraps. Example: five entries,
                    // bought index 3, gives order 3,4,0,1,2. Index 3 is now Bought, so the first
                    // Inactive from 4 onward becomes Active.
                    var listMoveIndex = _shoppingList.IndexOf(bubblesTopShoppingListProduct);
                    var shoppingListPart1 = _shoppingList.GetRange(listMoveIndex, _shoppingList.Count - listMoveIndex);
                    var shoppingListPart2 = _shoppingList.GetRange(0, listMoveIndex);
                    shoppingListPart1.AddRange(shoppingListPart2);
                    var newBubbleProduct = shoppingListPart1.First(obj => obj.Status == ProductStatus.Inactive);
                    newBubbleProduct.Status = ProductStatus.Active;
                    _character.UpdateProductInBubble(newBubbleProduct);
                }

                _character.CharacterAnimationController.StandHappy(true);
                _character.AddProductToBasket(bubblesTopShoppingListProduct, product);
                
                return true;
            }
            else
            {
                // A wrong or missing product leaves the list unchanged and only plays the bad tap
                // and a voice line.
                SoundManager.PlaySound(badTap, string.Empty, null);
                lastBadLine = badVoiceLine.FindAll(a => a != lastBadLine).GetRandomItem();
                SoundManager.PlaySound(lastBadLine, string.Empty, null);
                if (product != null)
                {
                    Debug.LogFormat("<color=red>Product fail to add {0}, {1}, but needed {2}, {3}</color>", product.Category, product.ProductID, bubblesTopShoppingListProduct.Category, bubblesTopShoppingListProduct.ProductID);
                }
                else
                {
                    Debug.Log("<color=red>Fail to add product</color>");
                }
                return false;
            }
        }

        /// <summary>
        /// Called by the spawner when the front shelf scrolls off. It acts only if that shelf's
        /// category matches the Active entry.
        /// </summary>
        public void ShelfLeaveScreen(CategoryIDs category)
        {
            var activeCategoryIndex = _shoppingList.FindIndex(obj => obj.Status == ProductStatus.Active);
            if (activeCategoryIndex < 0)
            {
                return;
            }
            
            if (_shoppingList[activeCategoryIndex].Category != category)
            {
                return;
            }
            
            // The order is rotated to start at the Active index (example: Active at 2 of 4 gives
            // 2,3,0,1). The Active entry is skipped because it is not Inactive, and if no Inactive
            // entry remains the Active one stays.
            var shoppingListPart1 = _shoppingList.GetRange(activeCategoryIndex, _shoppingList.Count - activeCategoryIndex);
            var shoppingListPart2 = _shoppingList.GetRange(0, activeCategoryIndex);
            shoppingListPart1.AddRange(shoppingListPart2);
            var inactiveProducts = shoppingListPart1.FindAll(obj => obj.Status == ProductStatus.Inactive);
            var newProduct = inactiveProducts.Count > 0 ? inactiveProducts.First() : null;
            if (newProduct != null)
            {
                _shoppingList[activeCategoryIndex].Status = ProductStatus.Inactive;
                newProduct.Status = ProductStatus.Active;
                _character.UpdateProductInBubble(newProduct);
            }
        }

        private void MoveToCashDesk()
        {
            // Kill(false) stops the endless scroll without jumping to its end value.
            _movementTweener.Kill(false);
            _movementTweener = null;
            
            // Detaches the character so its world-space DOMoveX below is not shifted by its former
            // parent's motion.
            _character.transform.SetParent(null);
            // Must come before reading CashDeskSetupPoint, because StopSpawn is what sets it.
            _shelvesSpawner.StopSpawn();
            
            _cashDesk.SetupAt(_shelvesSpawner.CashDeskSetupPoint);
            _character.HideBubble();

            _homeButton.localScale = Vector3.zero;

            // Each tween's completion sets its own flag. Only the one finishing second sees both
            // set, so PlayerMoveToCashDeskComplete runs once.
            bool cameraMoveCompleted = false, characterMoveCompleted = false;

            // Camera x target is the cash desk camera pivot minus half the distance between the
            // side anchors. Example: pivot 20, anchors at -5 and 5 gives 20 - 5 = 15.
            DOTween.To(() => _mainCamera.localPosition.x,
                    newValue => _mainCamera.localPosition = new Vector3(Mathf.Round(newValue * 100f) / 100f, _mainCamera.localPosition.y, _mainCamera.localPosition.z),
                    _cashDesk.CameraSetupPivot.position.x - (_middleRightAnchor.position.x - _middleLeftAnchor.position.x ) / 2, _moveSpeed)
                .SetUpdate(UpdateType.Late).SetSpeedBased().SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    SoundManager.PlaySound(toCashDeskVoiceLines.GetRandomItem(), string.Empty, null);
                    cameraMoveCompleted = true;
                    if (cameraMoveCompleted && characterMoveCompleted)
                    {
                        _cashDesk.PlayerMoveToCashDeskComplete();
                    }
                });
            
            _character.transform.DOMoveX(_cashDesk.CharacterSetupPivot.position.x, _moveSpeed)
                .OnStart(() => _character.CharacterAnimationController.StartWalk(_moveSpeed)).SetSpeedBased(true).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    characterMoveCompleted = true;
                    _character.CharacterAnimationController.StopWalk();
                    if (cameraMoveCompleted && characterMoveCompleted)
                    {
                        _cashDesk.PlayerMoveToCashDeskComplete();
                    }
                });
        }
        
        public void PaymentComplete()
        {
            WinGame();
        }

        private void WinGame()
        {
            // Counts the finished round, marks this character's cycle entry JustCompleted with its
            // list, flags an unlock, and saves before leaving the level.
            GameSettings.CompleteShoppingCycles++;
            
            var curCycleChar = _cycleHolder.CurrentGameplayCycle.CycleCharactersConfig.Find(cycleChar => cycleChar.Character == _character.Character);
            curCycleChar.State = CycleCharacterConfigState.JustCompleted;
            curCycleChar.BoughtProducts = _shoppingList;
            _cycleHolder.CurrentGameplayCycle.ShouldUnlockSomething = true;
            _cycleHolder.SaveCycle();

            _levelChanger.StartLoadLevel(LevelId.ChooseCharacter);
        }

        private void OnPopupShow(PopupId popupID)
        {
            PauseMove();
        }
        
        /// <summary>
        /// Movement resumes only after the last open popup closes, so stacked popups keep the
        /// scroll paused.
        /// </summary>
        private void OnPopupHide(PopupId popupID)
        {
            if (!_popupManager.IsAnyPopupsOpened)
            {
                ContinueMove();
            }
        }

        private void OnEnable()
        {
            _popupManager.OnPopupShow += OnPopupShow;
            _popupManager.OnPopupHide += OnPopupHide;
        }

        private void OnDisable()
        {
            _popupManager.OnPopupShow -= OnPopupShow;
            _popupManager.OnPopupHide -= OnPopupHide;
            // Saving here also stores a partly finished list when the scene is left early.
            _cycleHolder.SaveCycle();
        }

        private void Update()
        {
        }
    }
}
