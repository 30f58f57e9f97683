// Stand-in for the game's tweening library (Pixelplacement): a tween only moves the transform to
// where it would end.
using UnityEngine;

namespace Pixelplacement
{
    public static class Tween
    {
        public static readonly AnimationCurve EaseOut = new AnimationCurve();

        public static void Position(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null)
            => target.position = endValue;
    }
}
