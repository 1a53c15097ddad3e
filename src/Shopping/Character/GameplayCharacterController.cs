/*
 * Drives one shopper object on two screens. On the choose screen it sits at a shelf's setup point,
 * marks the shelf occupied and turns on that shelf's choose button unless choosing is locked or it
 * is walking; moving to another shelf frees the old one and walks there at a constant speed. In
 * the shop it shows a bubble with the wanted product and fills a basket grid with copies of bought
 * products. Ads or paid signs are recomputed after any successful purchase while they are shown.
 */
using System.Collections.Generic;
using ChooseCharacter.Products;
using ChooseCharacter.Shelf;
using DG.Tweening;
using Shopping.Products;
using Shopping.ShoppingList;
using Store;
using UnityEngine;
using Zenject;

namespace Shopping.Character
{
    /// <summary>
    /// The shopper: stands at a choose screen shelf or walks the shop, with state signs, a bubble
    /// with the wanted product and a basket.
    /// </summary>
    public class GameplayCharacterController : MonoBehaviour
    {
        [Inject]
        private CharacterConfigHolder _charactersHolder;
        [Inject]
        private InAppController _inappController;
        /// <summary>
        /// Injected per instance; Awake uses it for the object name and the body sprite.
        /// </summary>
        [Inject]
        private CharacterID _character;

        [SerializeField]
        private BaseCharacterController _animationController;
        [SerializeField]
        private tk2dBaseSprite _bodySprite;
        [SerializeField]
        private Transform _allProducts;
        [Header("Bubble")]
        [SerializeField]
        private GameObject _bubble;
        [SerializeField]
        private tk2dBaseSprite _bubbleProductIcon;
        // Disabled in the prefab, so it does not hide itself before the shop assigns its controller.
        [SerializeField]
        private GameplayCharacterBubbleButton _bubbleButton;
        [Header("Signs")]
        [SerializeField]
        private GameObject _adsSign;
        [SerializeField]
        private GameObject _paidSign;
        [SerializeField]
        private float _walkSpeed = 6f;

        /// <summary>
        /// The shelf this shopper holds, or null once it has left one.
        /// </summary>
        private ChooseCharacterShelf _shelf;
        /// <summary>
        /// Depth slot at the shelf: each layer sits 3 units lower on z, so layer 2 stands at (0, 0,
        /// -6).
        /// </summary>
        private int _layer;
        /// <summary>
        /// True from the start of a shelf-to-shelf walk until it ends, which keeps UnlockChoose
        /// from turning the button on mid-walk.
        /// </summary>
        private bool _inMoveBetweenShelves;
        /// <summary>
        /// While set, a walk that ends leaves the new shelf's choose button off.
        /// </summary>
        private bool _chooseLocked;
        /// <summary>
        /// Lets a purchase refresh only signs that are visible.
        /// </summary>
        private bool _signsShown;
        /// <summary>
        /// Set once a product is put in the bubble, so Start keeps the bubble on.
        /// </summary>
        private bool _bubbleUsed;
        /// <summary>
        /// Prefab scale of the bubble, restored when a bubble shrunk to zero is shown again.
        /// </summary>
        private Vector3 _bubbleScale;

        public CharacterID Character { get { return _character; } }
        public BaseCharacterController CharacterAnimationController { get { return _animationController; } }
        public Transform AllProducts { get { return _allProducts; } }
        public int Layer { get { return _layer; } }
        public bool InMoveBetweenShelves { get { return _inMoveBetweenShelves; } }
        public bool MovementRestriction { get; set; }

        private Vector3 ShelfPosition { get { return new Vector3(0f, 0f, -_layer * 3f); } }

        private void Awake()
        {
            name = _character.ToString();
            _bodySprite.SetSprite(_character.ToString());
            _bubbleScale = _bubble.transform.localScale;
        }

        private void Start()
        {
            // Only the shop shows the bubble; it has filled it by now.
            if (!_bubbleUsed)
            {
                _bubble.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // Subscribed only while enabled, so a disabled shopper gets no purchase calls.
            _inappController.OnPurchaseSuccesses += OnPurchaseSuccess;
        }

        private void OnDisable()
        {
            _inappController.OnPurchaseSuccesses -= OnPurchaseSuccess;
        }

        #region Choose screen

        /// <summary>
        /// Places the shopper at once, without walking, and turns the button on regardless of
        /// _chooseLocked.
        /// </summary>
        public void SetupToShelf(ChooseCharacterShelf shelf, int layer)
        {
            _layer = layer;
            TakeShelf(shelf);
            transform.SetParent(shelf.CharSetupPoint);
            transform.localPosition = ShelfPosition;
            shelf.ActivateChooseCharacterButton(_character, this);
        }

        public void MoveToNewShelf(ChooseCharacterShelf shelf)
        {
            // With no shelf to go to, the shopper stays put and only stops looking sad.
            if (shelf == null)
            {
                _animationController.StandSad(false);
                return;
            }

            // The old shelf is freed and its button turned off before the new one is claimed, so
            // the shopper never holds two shelves.
            LeaveShelf();
            TakeShelf(shelf);
            _inMoveBetweenShelves = true;
            // SetParent keeps the world position, so the walk starts where the shopper stood and
            // the tween runs in the new shelf's local space.
            transform.SetParent(shelf.CharSetupPoint);
            // Speed based: _walkSpeed is units per second, so 12 units at 6 takes 2 seconds.
            transform.DOLocalMove(ShelfPosition, _walkSpeed).SetSpeedBased(true).SetEase(Ease.Linear)
                .OnStart(() => _animationController.StartWalk(_walkSpeed))
                .OnComplete(() =>
                {
                    _inMoveBetweenShelves = false;
                    _animationController.StopWalk();
                    _animationController.StandSad(false);
                    if (!_chooseLocked)
                    {
                        shelf.ActivateChooseCharacterButton(_character, this);
                    }
                });
        }

        public void LockChoose()
        {
            _chooseLocked = true;
            // With no shelf held there is no button to turn off; the flag still stops the next
            // walk from turning one on.
            if (_shelf != null)
            {
                _shelf.DeactivateChooseCharacterButton();
            }
        }

        public void UnlockChoose()
        {
            _chooseLocked = false;
            // During a walk the button is left for the walk's end to turn on.
            if (_shelf != null && !_inMoveBetweenShelves)
            {
                _shelf.ActivateChooseCharacterButton(_character, this);
            }
        }

        /// <summary>
        /// An offer turned down: a paid shopper walks out of the store, an ads one goes sad to
        /// another shelf.
        /// </summary>
        public void DeclineBuy()
        {
            // When no ChooseCharacterController exists in the loaded scenes, the decline does
            // nothing.
            var controller = FindObjectOfType<ChooseCharacterController>();
            if (controller == null)
            {
                return;
            }

            // A Free shopper matches neither branch and stays where it is.
            var status = _charactersHolder.Status(_character);
            if (status == CharacterStatus.InApp)
            {
                // The paid shopper gives up its shelf here; the ads branch leaves shelf handling
                // to the controller.
                LeaveShelf();
                controller.MoveOutCatFromStore(this);
            }
            else if (status == CharacterStatus.Ads)
            {
                controller.MoveSadCatToAnotherShelf(this);
            }
        }

        private void TakeShelf(ChooseCharacterShelf shelf)
        {
            _shelf = shelf;
            // Marks the shelf taken; LeaveShelf clears it again.
            shelf.Occupied = true;
        }

        private void LeaveShelf()
        {
            if (_shelf != null)
            {
                _shelf.Occupied = false;
                _shelf.DeactivateChooseCharacterButton();
                _shelf = null;
            }
        }

        #endregion

        #region Signs

        public void CalculateSigns()
        {
            _signsShown = true;
            var status = _charactersHolder.Status(_character);
            // Status is read anew on each call, so a purchase that changes it shows on the next
            // refresh.
            _adsSign.SetActive(status == CharacterStatus.Ads);
            _paidSign.SetActive(status == CharacterStatus.InApp);
        }

        public void DeactivateSigns()
        {
            _signsShown = false;
            _adsSign.SetActive(false);
            _paidSign.SetActive(false);
        }

        /// <summary>
        /// Any successful purchase triggers a refresh, whatever was bought; hidden signs stay
        /// hidden.
        /// </summary>
        private void OnPurchaseSuccess(InAppProduct inappProduct)
        {
            if (_signsShown)
            {
                CalculateSigns();
            }
        }

        #endregion

        #region Bubble

        public void DeactivateBubble()
        {
            _bubble.SetActive(false);
        }

        public void HideBubble(bool immediately = false)
        {
            // Stops a running show or hide so two scale tweens never run on the bubble at once.
            _bubble.transform.DOKill();
            if (immediately)
            {
                _bubble.SetActive(false);
                return;
            }
            // Shrinks to zero, then switches off; UpdateProductInBubble restores the scale.
            _bubble.transform.DOScale(Vector3.zero, 0.3f).OnComplete(() => _bubble.SetActive(false));
        }

        public void UpdateProductInBubble(ShoppingListProduct product)
        {
            _bubbleUsed = true;
            // Kills a pending hide, whose completion would otherwise switch the bubble off right
            // after this show.
            _bubble.transform.DOKill();
            _bubble.transform.localScale = _bubbleScale;
            _bubble.SetActive(true);
            // The bubble button starts disabled and is turned on only here.
            _bubbleButton.enabled = true;
            _bubbleProductIcon.SetSprite(product.IconName);
        }

        #endregion

        #region Basket

        public void RestoreBasket(List<ShoppingListProduct> products)
        {
            // Only bought products are added, in list order, each taking the next basket slot.
            products.FindAll(obj => obj.Status == ProductStatus.Bought).ForEach(obj => PutInBasket(obj));
        }

        /// <summary>
        /// The basket copy flies from the tapped shelf product to its place in the basket.
        /// </summary>
        public void AddProductToBasket(ShoppingListProduct product, BaseProduct shelfProduct)
        {
            var basketProduct = PutInBasket(product);
            var placeInBasket = basketProduct.transform.localPosition;
            // Jumps to the shelf product's world position, then tweens back to the slot, which is
            // kept in local space.
            basketProduct.transform.position = shelfProduct.transform.position;
            basketProduct.transform.DOLocalMove(placeInBasket, 0.5f).SetEase(Ease.OutQuad);
        }

        private BaseBasketProduct PutInBasket(ShoppingListProduct product)
        {
            // The slot index is the number of children already under _allProducts.
            var index = _allProducts.childCount;
            var basketProduct = Instantiate(product.BasketProduct, _allProducts);
            // Four per row: x steps by 0.4 from -0.6 to 0.6, rows rise by 0.3, and each item sits
            // 0.01 lower on z; index 5 gives (-0.2, 0.3, -0.05).
            basketProduct.transform.localPosition = new Vector3(index % 4 * 0.4f - 0.6f, index / 4 * 0.3f, -0.01f * index);
            // Replaces the prefab's own scale with a uniform ScaleInBasket.
            basketProduct.transform.localScale = Vector3.one * basketProduct.ScaleInBasket;
            return basketProduct;
        }

        #endregion
    }
}
