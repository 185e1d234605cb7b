// Stand-in for the RangeSlider library's Java-side namespace, which the app imports but from which it
// uses nothing.
namespace Com.D.Lib.Rangeslider
{
    internal static class Namespace
    {
    }
}
