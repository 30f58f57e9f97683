// Stand-in for the pieces of the card game's map nodes that several nodes share: the room's lights
// and the delayed actions.
using System;
using System.Collections;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>The lights of the room; light only, so nothing to show here.</summary>
    public class ExplorableAreaManager : Singleton<ExplorableAreaManager>
    {
        public void SetHandLightRange(float range, float duration) { }
        public void SetHangingLightRange(float range, float duration) { }
        public void ResetHandLightRange(float duration) { }
        public void ResetHangingLightRange(float duration) { }
    }

    /// <summary>Runs an action later, on a coroutine of its own.</summary>
    public class CustomCoroutine : Singleton<CustomCoroutine>
    {
        public static void WaitThenExecute(float wait, Action action) => Instance.StartCoroutine(WaitThenExecuteRoutine(wait, action));

        private static IEnumerator WaitThenExecuteRoutine(float wait, Action action)
        {
            yield return new WaitForSeconds(wait);
            action();
        }
    }
}
