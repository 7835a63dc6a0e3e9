// Stand-in for the Umeng analytics service (Umeng.Analytics): sends nothing; with logging on, each
// call is written with Debug.Log.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        static bool logEnabled;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Log("StartWithAppKeyAndChannelId " + appKey + " " + channelId); }
        public static void SetLogEnabled(bool value) { logEnabled = value; Log("SetLogEnabled " + value); }
        public static void onPause() { Log("onPause"); }
        public static void onResume() { Log("onResume"); }
        public static void onKillProcess() { Log("onKillProcess"); }

        static void Log(string call)
        {
            if (logEnabled) Debug.Log("Umeng " + call);
        }
    }
}
