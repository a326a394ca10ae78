// Stand-in for Leadbolt's AppTracker SDK: no ad network is reached. A module loaded to the cache
// is ready until it is shown; showing logs it and reports the media watched to the end.
using System;
using System.Collections.Generic;

namespace AppTrackerUnitySDK
{
    public static class AppTrackerAndroid
    {
        static HashSet<string> cached = new HashSet<string>();

        public static event Action<bool> onMediaFinishedEvent;

        public static void startSession(string apiKey, bool registerPush)
        {
            cached.Clear();
        }

        public static void loadModuleToCache(string placement)
        {
            cached.Add(placement);
        }

        public static bool isAdReady(string placement)
        {
            return cached.Contains(placement);
        }

        public static void loadModule(string placement)
        {
            cached.Remove(placement);
            UnityEngine.Debug.Log("Leadbolt shows " + placement);
            if (onMediaFinishedEvent != null)
            {
                onMediaFinishedEvent(true);
            }
        }
    }
}
