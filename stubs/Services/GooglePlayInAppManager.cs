// Stand-in for the Google Play billing (Store.GooglePlayInAppManager): owns nothing, answers every purchase unpaid.
using System;
using UnityEngine;

namespace Store
{
    public class GooglePlayInAppManager : IInAppManager
    {
        // Only a test sets this (cleared by EngineHost.Reset); then purchases are paid.
        public static bool PaysForTests;
        private static int _run;

        static GooglePlayInAppManager()
        {
            EngineHost.OnReset += () => { PaysForTests = false; _run++; };
        }

        public void Connection()
        {
            Debug.Log("store connected, owns nothing");
        }

        // The store answers half a second later, as a real store answers after its own screen.
        public void Purchase(string inAppId, Action<bool> onComplete)
        {
            Debug.Log("purchase " + inAppId + ": asked");
            float left = 0.5f;
            int run = _run;
            Action answer = null;
            answer = () =>
            {
                left -= Time.deltaTime;
                if (left > 0f && run == _run) return;
                EngineHost.AfterUpdate -= answer;
                if (run != _run) return;
                Debug.Log("purchase " + inAppId + ": " + (PaysForTests ? "paid" : "unpaid"));
                onComplete(PaysForTests);
            };
            EngineHost.AfterUpdate += answer;
        }
    }
}
