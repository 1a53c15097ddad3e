/*
 * On click, plays a rewarded ad with the configured tag when one is available. It also polls
 * availability each second to switch between the available and unavailable indicators.
 */
using UnityEngine;
using Advertisment;

public class ShowRewardVideoButton : AbstractButton
{
	// Config
	[SerializeField]
	private string _tag;

	// References
	[SerializeField]
	private Transform _adsAvailableObj;
	[SerializeField]
	private Transform _adsNotAvailableObj;

	// MonoBehaviour Methods
	void Start()
	{
		// Polls every second after a one-second delay; the direct call sets the indicators
		// straight away.
		InvokeRepeating("AdvertismentCheckerLoop", 1F, 1F);
		AdvertismentCheckerLoop();
	}

	protected override void ButtonAction()
	{
		if (AdvertismentController.Instance.IsAvailable(AdType.Rewarded))
			AdvertismentController.Instance.Show(AdType.Rewarded, _tag);
	}

	private void AdvertismentCheckerLoop()
	{
		var isAdTypeAvailable = AdvertismentController.Instance.IsAvailable(AdType.Rewarded);
		// Either indicator may be left unassigned; each is toggled only when its state changes.
		if (_adsAvailableObj != null && _adsAvailableObj.gameObject.activeSelf != isAdTypeAvailable)
			_adsAvailableObj.gameObject.SetActive(isAdTypeAvailable);
		if (_adsNotAvailableObj != null && _adsNotAvailableObj.gameObject.activeSelf != !isAdTypeAvailable)
			_adsNotAvailableObj.gameObject.SetActive(!isAdTypeAvailable);
	}
}
