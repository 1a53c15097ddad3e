/*
 * Compile-time constants for store licensing, the ads service and store links. RateController
 * reads VotingURL from here.
 */
using UnityEngine;

public class ServicesIds
{
    public const string GooglePlayRSAToken =
        "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    public const string AppodealApiKey = "YOUR_APPODEAL_API_KEY";
    public const string VotingURL = "market://details?id=com.torravo.kidecatssupermarket";
    public const string PublisherURL = "";
}
