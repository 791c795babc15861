// Stand-in for GoKit's Transform tween extensions: the tween's end value is set at once.
using UnityEngine;

public static class GoKitTweenExtensions
{
    public static void scaleTo(this Transform transform, float duration, float endValue, bool isRelative)
    {
        Vector3 scale = new Vector3(endValue, endValue, endValue);
        transform.localScale = isRelative ? transform.localScale + scale : scale;
    }

    public static void positionTo(this Transform transform, float duration, Vector3 endValue, bool isRelative)
    {
        transform.position = isRelative ? transform.position + endValue : endValue;
    }
}
