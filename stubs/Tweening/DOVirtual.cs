// Stand-in for the tween library's target-less delayed call.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(null, delay, null, null).OnComplete(callback).SetUpdate(ignoreTimeScale);
        }
    }
}
