// Stand-in for the Google Play billing (Store.GooglePlayInAppManager): owns nothing, answers every purchase unpaid.
using System;
using UnityEngine;

namespace Store
{
    public class GooglePlayInAppManager : IInAppManager
    {
        // Only a test sets this (cleared by EngineHost.Reset); then purchases are paid.
        public static bool PaysForTests;

        static GooglePlayInAppManager()
        {
            EngineHost.OnReset += () => PaysForTests = false;
        }

        public void Connection()
        {
            Debug.Log("store connected, owns nothing");
        }

        public void Purchase(string inAppId, Action<bool> onComplete)
        {
            Debug.Log("purchase " + inAppId + ": " + (PaysForTests ? "paid" : "unpaid"));
            onComplete(PaysForTests);
        }
    }
}
