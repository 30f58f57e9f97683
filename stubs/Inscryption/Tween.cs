// Stand-in for the game's tweening library (Pixelplacement): a tween moves the transform to its end
// value at once; nothing is animated.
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
