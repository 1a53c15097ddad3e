/*
 * Runs the cash-desk part of a shopping round. SetupAt places and activates the desk.
 * PlayerMoveToCashDeskComplete plays a DOTween sequence that lifts the character's product group
 * out of the basket, sets it on the desk start point, then slides it to the end point with two
 * sounds, and activates the wallet at the end. EndShopping walks the character to its end point,
 * puts the products back at their saved basket parent and local position, and then reports
 * PaymentComplete. The two sequences share basketParent and localPositionInBasket, so EndShopping
 * depends on the first sequence having started its lift.
 */
using Shopping.Character;
using Shopping.Wallet;
using UnityEngine;
using Zenject;
using DG.Tweening;

namespace Shopping.CashDesk
{
    public class CashDescController : MonoBehaviour
    {
        [Inject]
        private ShoppingGameplayController _gameController;
        [Inject]
        private ShoppingWallet _wallet;
        [Inject]
        private GameplayCharacterController _character;

        #region Base settings
        [Header("Base settings")]
        [SerializeField]
        private Transform _cameraSetupPivot;

        public Transform CameraSetupPivot
        {
            get {
                return _cameraSetupPivot;
            }
        }

        [Space(20f)]
        [SerializeField]
        private Transform _characterSetupPivot;

        public Transform CharacterSetupPivot
        {
            get
            {
                return _characterSetupPivot;
            }
        }

        #endregion Base settings

        #region Setup methods

        /// <summary>
        /// The position is set before activation, so the desk appears already in place.
        /// </summary>
        public void SetupAt(Vector3 point)
        {
            transform.position = point;
            gameObject.SetActive(true);
        }

        #endregion

        #region Products move in cash desk and ending shopping animation methods
        [Space(10f)]
        [Header("Animation params")]
        [SerializeField]
        private Transform _productsOnCashDeskStartPoint;
        [SerializeField]
        private Transform _productsOnCashDeskEndPoint;
        [SerializeField]
        private Transform _characterCashDeskEndPoint;

        public void PlayerMoveToCashDeskComplete()
        {
            Debug.Log("start cash desk");
            MoveProductsInCashDesk();
        }

        private void MoveProductsInCashDesk()
        {
            Sequence animation = DOTween.Sequence();

            animation.AppendInterval(1f);
            // First leg, after a one-second pause: lift to 1 unit left of and 2 units above the
            // start point. For example, a start point at x=3, y=0 gives the target (2, 2). The z
            // value is read when the sequence is built, not when the tween starts.
            animation.Append(_character.AllProducts
                .DOMove(new Vector3(_productsOnCashDeskStartPoint.position.x - 1f,
                    _productsOnCashDeskStartPoint.position.y + 2f,
                    _character.AllProducts.position.z),
                0.5f)
                .OnStart(() =>
                {
                    // The parent and local position are saved before detaching, so EndShopping can
                    // return the group to the exact spot in the basket.
                    basketParent = _character.AllProducts.parent;
                    localPositionInBasket = _character.AllProducts.localPosition;
                    // Detaching keeps the world position, so the character's own movement no
                    // longer carries the products.
                    _character.AllProducts.SetParent(null);
                })
                .SetEase(Ease.OutQuad));
            // The OutQuad rise followed by this InQuad drop onto the start point gives a
            // lift-and-fall motion.
            animation.Append(_character.AllProducts
                .DOMove(new Vector3(_productsOnCashDeskStartPoint.position.x,
                    _productsOnCashDeskStartPoint.position.y,
                    _character.AllProducts.position.z),
                0.5f)
                .SetEase(Ease.InQuad));
            animation.AppendInterval(0.5f);
            animation.Append(_character.AllProducts
                .DOMove(new Vector3(_productsOnCashDeskEndPoint.position.x,
                _productsOnCashDeskEndPoint.position.y,
                _character.AllProducts.position.z),
                1f)
                .SetEase(Ease.Linear)
                .OnStart(() => {
                    SoundManager.PlaySound(conveerSound);
                    SoundManager.PlaySound(bipSound);
                }));
            // The wallet is activated only after the final 1-second move reaches the end point.
            animation.OnComplete(() => {
                _wallet.Activate();
            });
            animation.Play();
        }

        public void EndShopping()
        {
            Sequence animation = DOTween.Sequence();

            // SetSpeedBased turns 2f into a speed in units per second. For example, a 6-unit walk
            // takes 3 seconds.
            animation.Append(_character.transform
                .DOMoveX(_characterCashDeskEndPoint.position.x, 2f)
                .OnStart(() => _character.CharacterAnimationController.StartWalk(5f))
                .OnComplete(() => _character.CharacterAnimationController.StopWalk())
                .SetSpeedBased()
                .SetEase(Ease.Linear));
            animation.AppendInterval(0.5f);
            animation.Append(_character.AllProducts
                .DOMove(new Vector3(_productsOnCashDeskEndPoint.position.x,
                _productsOnCashDeskEndPoint.position.y + 2f,
                _character.AllProducts.position.z),
                0.5f)
                .OnStart(() =>
                {
                    // Reparenting at the start of this leg keeps the world position. The group
                    // then moves 2 units above the end point, and DOLocalMove brings it to the
                    // saved local position.
                    _character.AllProducts.SetParent(basketParent);
                })
                .SetEase(Ease.OutQuad));
            animation.Append(_character.AllProducts
                .DOLocalMove(localPositionInBasket,
                0.5f)
                .SetEase(Ease.OutQuad));
            // OnComplete fires after the whole sequence, including the 1.8 s interval appended
            // below, so PaymentComplete comes 1.8 s after the products settle.
            animation.OnComplete(() =>
            {
                _gameController.PaymentComplete();
            });
            animation.AppendInterval(1.8f);
            animation.Play();
        }

        /// <summary>
        /// Written in the first lift's OnStart and read by EndShopping. Until that lift runs, they
        /// hold null and the zero vector.
        /// </summary>
        private Transform basketParent;
        private Vector3 localPositionInBasket;

        #endregion

        #region Sounds
        /// <summary>
        /// Sound names passed to SoundManager.PlaySound when the final product move starts.
        /// </summary>
        [Header("Sounds")]
        
        [SerializeField]
        private string conveerSound = "s_conveer1";
        [SerializeField]
        private string bipSound = "s_kassaBip1";
        
        #endregion
    }
}
