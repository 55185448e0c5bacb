// Stand-in for the publisher's store and mail helpers: each opens its link through Application.OpenURL.
public static class AGameUtils
{
    public static void moreAppsLink() { UnityEngine.Application.OpenURL("market://search?q=pub:publisher"); }
    public static void SendFeedbackMail() { UnityEngine.Application.OpenURL("mailto:feedback@example.com"); }
    public static void rateUsLink() { UnityEngine.Application.OpenURL("market://details?id=game"); }
}
