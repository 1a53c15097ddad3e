/*
 * On press, records that the push request was accepted, turns on the push controller, creates it
 * and its notifications, logs the choice to AppMetrica and closes the popup.
 */
using System.Collections.Generic;
using Zenject;

public class PopupPushRequestYesButton : AbstractButton {
    [Inject]
    PopupManager _popupManager;
    [Inject]
    PushRequestPopupRequestChecker _pushRequestChecker;

    protected override void ButtonAction() {
        _pushRequestChecker.PushRequestSuccess = true;

        SingletonMonoBehaviour<PushController>.Instance.IsAvailibale = true;
        SingletonMonoBehaviour<PushController>.Instance.Create();
        SingletonMonoBehaviour<PushController>.Instance.CreatePushes();
        
        AnalyticsController.LogEventToAppMetrica("Pushes", new List<string> { "yes_button" });

        _popupManager.ClosePopup();
    }
}
