/*
 * Apply finds the ExhaustedSequence iterator by its name prefix among CardDrawPiles' non-public
 * nested types, then patches that iterator's MoveNext with a prefix. Plugin.Awake calls it with
 * the shared Harmony instance, and the prefix decides on each MoveNext call whether the original
 * step runs.
 */
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace PritaTor
{
    /// <summary>
    /// "食不果腹"挑战激活时，在 CardDrawPiles.ExhaustedSequence 状态机的 MoveNext 入口拦截，
    /// 跳过牌堆耗尽的处理；挑战未激活时保持原版行为。
    /// 找不到目标时只记录错误并跳过 Patch。
    /// </summary>
    public static class NeverHungryPatch
    {
        public static void Apply(Harmony harmony)
        {
            Type exhaustedSequenceType =
                typeof(CardDrawPiles)
                    .GetNestedTypes(BindingFlags.NonPublic)
                    .FirstOrDefault(type =>
                        type.Name.StartsWith("<ExhaustedSequence>d__", System.StringComparison.Ordinal));

            if (exhaustedSequenceType == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find the compiler-generated state machine for CardDrawPiles.ExhaustedSequence.");

                return;
            }

            MethodInfo moveNextMethod =
                AccessTools.Method(exhaustedSequenceType, nameof(IEnumerator.MoveNext));

            if (moveNextMethod == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find MoveNext() in ExhaustedSequence state machine.");
                return;
            }

            harmony.Patch(
                original: moveNextMethod,
                prefix: new HarmonyMethod(
                    typeof(NeverHungryPatch),
                    nameof(ExhaustedSequence_MoveNext_Prefix)));
        }

        private static bool IsNeverHungryActive()
        {
            try
            {
                // With no ascension save data loaded, this access throws. The catch turns that
                // into a logged error and a false result, so the vanilla sequence runs.
                return AscensionSaveData.Data.ChallengeIsActive(
                    ChallengeRegistry.NeverStarvationChallengeType);
            }
            catch (System.Exception exception)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Failed to check NeverHungry challenge: " + exception);
                return false;
            }
        }

        /// <summary>
        /// With no __result parameter, a false return makes MoveNext report false, so the coroutine
        /// ends at its first step and none of its body runs.
        /// </summary>
        private static bool ExhaustedSequence_MoveNext_Prefix()
        {
            // Checked on every MoveNext call, not once at patch time, so the outcome follows the
            // save data loaded at that moment.
            bool active = IsNeverHungryActive();

            if (!active)
            {
                // 非本挑战运行，让原版 ExhaustedSequence.MoveNext() 正常执行。
                return true;
            }

            // 走到拦截路径才弹图标
            ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry.NeverStarvationChallengeType);

            // 跳过原版 ExhaustedSequence.MoveNext()。
            return false;
        }
    }
}
