// Stand-in for the ad module (Advertisment.AdType, AdvertismentController, AdvertismentBannerController): one ad of each kind is always ready.
using System;
using Store;
using UnityEngine;
using Zenject;

namespace Advertisment
{
    public enum AdType { Interstitial, Rewarded }
}

public class AdvertismentController : SingletonMonoBehaviour<AdvertismentController>
{
    public event Action<Advertisment.AdType> OnClosed;
    public event Action<int, string> OnRewardRecieved;

    public bool IsAvailable(Advertisment.AdType type)
    {
        return true;
    }

    // A rewarded ad pays one reward with its tag, then closes; any other ad just closes.
    public void Show(Advertisment.AdType type, string tag = null)
    {
        Debug.Log("ad shown " + type + (tag == null ? "" : " " + tag));
        if (type == Advertisment.AdType.Rewarded) OnRewardRecieved?.Invoke(1, tag);
        OnClosed?.Invoke(type);
    }
}

namespace Advertisment.Additional
{
    public class AdvertismentBannerController : MonoBehaviour
    {
        [Inject] private InAppController _inappController;

        private void OnEnable()
        {
            _inappController.OnPurchaseSuccesses += PurchaseSuccessesHandler;
        }

        private void OnDisable()
        {
            _inappController.OnPurchaseSuccesses -= PurchaseSuccessesHandler;
        }

        private void Start()
        {
            ShowBanners();
        }

        protected virtual void PurchaseSuccessesHandler(InAppProduct inAppProduct) { }

        protected virtual void ShowBanners()
        {
            Debug.Log("banner shown");
        }

        protected void HideBanners()
        {
            Debug.Log("banner hidden");
        }
    }
}
