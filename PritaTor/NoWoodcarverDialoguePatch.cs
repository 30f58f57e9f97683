/*
 * When the No Woodcarver challenge is active, replaces GameMap.ShowMapSequence with a copy that
 * unrolls the map, shows the player marker and then plays a challenge line of dialogue. The unroll
 * itself is the non-public UnrollingSequence, invoked by reflection and relayed step by step.
 * FullyUnrolled is written by reflection before and after the unroll.
 */
using DiskCardGame;
using HarmonyLib;
using System.Collections;
using System.Reflection;

namespace PritaTor
{
    [HarmonyPatch(typeof(GameMap), "ShowMapSequence")]
    public static class NoWoodcarverDialoguePatch
    {
        /// <summary>
        /// Resolved once when the class is loaded; if it is null, the unroll step yields nothing
        /// and the marker still appears.
        /// </summary>
        private static readonly MethodInfo UnrollingSequenceMethod =
            AccessTools.Method(typeof(GameMap), "UnrollingSequence");

        [HarmonyPrefix]
        public static bool Prefix(
            GameMap __instance,
            float unrollSpeed,
            ref IEnumerator __result)
        {
            if (__instance == null)
            {
                return true;
            }

            if (ChallengeRegistry.NoWoodcarverChallenge == null || AscensionSaveData.Data == null)
            {
                return true;
            }

            if (!AscensionSaveData.Data.ChallengeIsActive(ChallengeRegistry.NoWoodcarverChallenge.challengeType))
            {
                return true;
            }

            __result = ShowMapSequenceWithDialogue(__instance, unrollSpeed);

            // 跳过原版 ShowMapSequence，改用带对话的版本。
            return false;
        }

        /// <summary>
        /// FullyUnrolled is set true before the dialogue starts, so the map already counts as
        /// unrolled while the line is on screen.
        /// </summary>
        private static IEnumerator ShowMapSequenceWithDialogue(
            GameMap map,
            float unrollSpeed)
        {
            // 先标记地图未展开
            SetFullyUnrolled(map, false);

            // 播放展开动画
            IEnumerator sequence =
                InvokeUnrollingSequence(map, unrollSpeed);

            if (sequence != null)
            {
                while (sequence.MoveNext())
                {
                    yield return sequence.Current;
                }
            }

            // 显示玩家标记
            PlayerMarker.Instance.Show();

            // 标记地图已展开
            SetFullyUnrolled(map, true);

            // 地图刚显示时的对话。
            yield return ChallengeDialogueManager.ShowFirstTime(
                "No Woodcarver",
                "Sorry,she doesn't have enough wood.");
        }

        private static IEnumerator InvokeUnrollingSequence(
            GameMap map,
            float unrollSpeed)
        {
            if (map == null || UnrollingSequenceMethod == null)
            {
                yield break;
            }

            // Invoke wraps any exception thrown by UnrollingSequence in a
            // TargetInvocationException, which is not caught here and propagates out of this
            // iterator's MoveNext.
            object result =
                UnrollingSequenceMethod.Invoke(
                    map,
                    new object[]
                    {
                        unrollSpeed
                    });

            IEnumerator sequence =
                result as IEnumerator;

            if (sequence == null)
            {
                yield break;
            }

            while (sequence.MoveNext())
            {
                yield return sequence.Current;
            }
        }

        private static void SetFullyUnrolled(
            GameMap map,
            bool value)
        {
            if (map == null)
            {
                return;
            }

            // Looked up on every call; when the property is absent, the flag is left as it was,
            // with no log.
            PropertyInfo property =
                AccessTools.Property(typeof(GameMap), "FullyUnrolled");

            if (property == null)
            {
                return;
            }

            property.SetValue(map, value, null);
        }
    }
}
