// Stand-in for the Heyzap reward-video SDK: a video is always available and showing it reports a
// completed view to the listener the game set.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
        public static bool IsAvailable() { return true; }
        public static void Show() { listener?.Invoke("incentivized_result_complete", "default"); }
    }
}
