// Stand-in for the Google Analytics plug-in: a logged screen is printed, nothing is sent.
public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public static GoogleAnalyticsV4 getInstance() { return instance; }
    public void LogScreen(string title) { UnityEngine.Debug.Log("Analytics screen: " + title); }
}
