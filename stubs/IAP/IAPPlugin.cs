// Stand-in for the in-app billing plug-in: nothing is ever bought here. Its events are raised only by
// the stand-in-only Report methods, which only a test calls.
public static class IAPPlugin
{
    public static event System.Action<string, string, float> onPurchaseSuccessfullEvent;
    public static event System.Action<string, string, float> onRestorePurchasesEvent;

    public static void ReportPurchase(string sku) { onPurchaseSuccessfullEvent?.Invoke("inapp", sku, 1); }
    public static void ReportRestore(string sku) { onRestorePurchasesEvent?.Invoke("inapp", sku, 1); }
}
