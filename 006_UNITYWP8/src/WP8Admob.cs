/*
 * Stores ad callbacks from the constructor; each request or show call logs an error outside the
 * editor, then invokes the matching callback synchronously.
 */
using System;
using UnityEngine;

namespace UNITYWP8
{
    public class WP8Admob
    {
        public Action AdReceived;
        public Action AdDismissed;
        public Action<string> AdFailed;
        public WP8Admob(string id, Action AdReceived, Action AdDismissed, Action<string> AdFailed, bool isTesting)
        {
            this.AdReceived = AdReceived;
            this.AdDismissed = AdDismissed;
            if (!Application.isEditor)
            {
                Debug.LogError("WP8Admob ctor called, but currently using fake assembly");
            }          
        }

        public void ShowInterstial()
        {
            if (!Application.isEditor)
            {
                Debug.LogError("WP8Admob showinterstitial called, but currently using fake assembly");
            }
            
            // Dismissal fires before ShowInterstial returns, so the caller's handler runs inside
            // this call.
            if (AdDismissed != null)
                AdDismissed();
        }

        public void RequestInterstitial()
        {
            if (!Application.isEditor)
            {
                Debug.LogError("WP8Admob RequestInterstitial called, but currently using fake assembly");
            }

            // The null check lets callers pass no handler; otherwise a request reports success
            // immediately.
            if (AdReceived != null)
                AdReceived();
        }
    }
}
