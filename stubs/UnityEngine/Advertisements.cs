// Stand-in for the Unity Ads service, written for this project; not Unity's code and not the
// service: nothing is fetched, paid or rewarded. Show only prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static void Show() { System.Console.WriteLine("ad shown"); }
    }
}
