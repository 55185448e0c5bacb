// Stand-in for the DOTween asset: the scripts only name its namespace; no tween runs here.
namespace DG.Tweening
{
    public static class DOTween { }
}
