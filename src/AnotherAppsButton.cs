/*
 * Logs a tap event to analytics, then opens the store link held in PublisherURL, but only if the
 * internet check succeeds and the app is running on Android or iOS.
 */
using UnityEngine;

public class AnotherAppsButton : AbstractButton
{
    private const string PublisherURL = "https://play.google.com/store/apps/dev?id=0000000000000000000";

    protected override void ButtonAction()
    {
        // InternetSuccesses is the success callback, and null is passed for the failure callback.
        // On failure, the check receives only the message type.
        InternetConnection.CheckConnection(InternetSuccesses, null, InternetConnection.LostInternetMessage.transition);
    }
    private void InternetSuccesses()
    {
        Transition();
    }

    private void Transition()
    {
        AnalyticsController.LogEventToAppMetrica("tap_other_games");
        // On any other platform, including the editor, the tap is still logged but no page opens.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(PublisherURL);
        }
    }
}
