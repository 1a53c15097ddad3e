// Stand-in for the analytics services (Fabric.Answers.Answers, AnalyticsController): each call prints one line.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Answers
{
    public static class Answers
    {
        /// <summary>
        /// Sends nothing; Fabric's Answers would report this purchase to its service.
        /// </summary>
        public static void LogPurchase(decimal? price, string currency, bool success, string itemName, string itemType, string itemId)
        {
            Debug.Log("answers purchase " + itemId + " (" + itemName + ", " + itemType + ") " + price + " " + currency + (success ? " success" : " failed"));
        }
    }
}

public static class AnalyticsController
{
    public static void LogEventToAppMetrica(string name, List<string> parameters = null)
    {
        Debug.Log("analytics " + name + (parameters == null ? "" : " [" + string.Join(", ", parameters) + "]"));
    }
}
