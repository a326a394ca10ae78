// Stand-in for the Flurry analytics SDK: nothing is sent. After StartSession, LogEvent logs the event.
namespace KHD
{
    public class FlurryAnalytics
    {
        public static readonly FlurryAnalytics Instance = new FlurryAnalytics();
        bool session;

        public void SetDebugLogEnabled(bool enabled)
        {
        }

        public void StartSession(string androidApiKey, string iosApiKey, bool sendErrors)
        {
            session = true;
        }

        public void LogEvent(string eventName)
        {
            if (session)
            {
                UnityEngine.Debug.Log("Flurry event: " + eventName);
            }
        }
    }
}
