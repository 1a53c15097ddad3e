/*
 * A button that grows the wallet in from zero when Activate is called. On a tap it turns its
 * collider off, plays the pay sound, shrinks and then hides itself, and tells the cash desk that
 * shopping has ended.
 */
using DG.Tweening;
using Shopping.CashDesk;
using UnityEngine;
using Zenject;

namespace Shopping.Wallet
{
    /// <summary>
    /// Hidden until the products reach the end of the counter; one tap pays.
    /// </summary>
    public class ShoppingWallet : AbstractButton
    {
        [Inject]
        private CashDescController _cashDesk;

        [SerializeField]
        private string _showSound = "s_showWallet1";
        [SerializeField]
        private string _paySound = "s_kassaBip1";

        public void Activate()
        {
            SoundManager.PlaySound(_showSound);
            // The scale is set to zero before the object is shown, so the 0.3 s tween grows it
            // from nothing to full size.
            transform.localScale = Vector3.zero;
            gameObject.SetActive(true);
            SetColliderState(true);
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutQuad);
        }

        protected override void ButtonAction()
        {
            SetColliderState(false);
            SoundManager.PlaySound(_paySound);
            transform.DOScale(Vector3.zero, 0.3f).OnComplete(() => gameObject.SetActive(false));
            _cashDesk.EndShopping();
        }
    }
}
