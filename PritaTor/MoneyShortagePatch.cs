/*
 * Blocks gold income during combat when the Money Shortage challenge is active, by rewriting
 * InscryptionAPI's NegativeDamageSupport coroutine. Apply finds that coroutine's nested iterator
 * type and installs CurrencyTranspiler on its MoveNext, unless this Harmony ID has already done
 * so. The transpiler redirects the addition stored into RunState.currency to
 * FilterCurrencyAddition, and the VisualizeExcessLethalDamage call to
 * FilterExcessLethalVisualization. The two filters share suppressNextVisualization: a blocked gain
 * sets it, and the next visualization routed through the filter clears it and plays nothing.
 */
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace PritaTor
{
    public static class MoneyShortagePatch
    {
        /// <summary>
        /// Set true only once the transpiler shows up in the target's patch info, either from an
        /// earlier install or after this one.
        /// </summary>
        private static bool transpilerInstalled;
        // 收入被拦截时置 true，下一次 VisualizeExcessLethalDamage 被吞掉，避免动画错位。
        private static bool suppressNextVisualization;

        public static void Apply(Harmony harmony)
        {
            if (harmony == null)
            {
                Debug.LogError("[MoneyShortagePatch] Harmony 实例为空");
                return;
            }

            try
            {
                // Looked up by name because the type belongs to InscryptionAPI; a null result
                // stops the install with an error.
                Type patchesType = AccessTools.TypeByName("InscryptionAPI.Triggers.DoCombatPhasePatches");

                if (patchesType == null)
                {
                    Debug.LogError("[MoneyShortagePatch] 找不到 DoCombatPhasePatches");
                    return;
                }

                // 查找编译器生成的 NegativeDamageSupport 嵌套状态机类
                Type stateMachineType = null;

                // The coroutine's body lives in a nested type whose name contains
                // <NegativeDamageSupport>, so patching its MoveNext changes the coroutine itself;
                // the first matching type is used.
                foreach (Type nestedType in patchesType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (nestedType.Name.Contains("<NegativeDamageSupport>"))
                    {
                        stateMachineType = nestedType;
                        break;
                    }
                }

                if (stateMachineType == null)
                {
                    Debug.LogError("[MoneyShortagePatch] 找不到 NegativeDamageSupport 状态机");
                    return;
                }

                MethodInfo moveNext =
                    AccessTools.Method(stateMachineType, nameof(IEnumerator.MoveNext));

                MethodInfo transpiler =
                    AccessTools.Method(
                        typeof(MoneyShortagePatch),
                        nameof(CurrencyTranspiler)
                    );

                if (moveNext == null || transpiler == null)
                {
                    Debug.LogError("[MoneyShortagePatch] 找不到目标方法");
                    return;
                }

                // 防止重复安装
                Patches patches = Harmony.GetPatchInfo(moveNext);

                // A matching transpiler already registered under this Harmony ID means Apply has
                // run before, and patching again would register the rewrite a second time.
                if (patches != null)
                {
                    foreach (var patch in patches.Transpilers)
                    {
                        if (patch.owner == harmony.Id &&
                            patch.PatchMethod == transpiler)
                        {
                            transpilerInstalled = true;
                            return;
                        }
                    }
                }

                // 安装 Transpiler
                harmony.Patch(
                    moveNext,
                    transpiler: new HarmonyMethod(transpiler)
                );

                // 确认安装结果
                patches = Harmony.GetPatchInfo(moveNext);

                // Read again after patching so the flag reflects what Harmony actually recorded;
                // an exception thrown by Patch goes to the catch below instead.
                if (patches != null)
                {
                    foreach (var patch in patches.Transpilers)
                    {
                        if (patch.owner == harmony.Id &&
                            patch.PatchMethod == transpiler)
                        {
                            transpilerInstalled = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(
                    $"[MoneyShortagePatch] 安装失败：\n{ex}"
                );
            }
        }

        // 挑战激活检测，供 Transpiler 注入到 MoveNext 中直接调用
        private static bool IsMoneyShortageActive()
        {
            // Gives false rather than throwing when no ascension save data is loaded.
            return AscensionSaveData.Data != null
                   && AscensionSaveData.Data.ChallengeIsActive(
                       ChallengeRegistry.MoneyShortageChallengeType);
        }

        // Transpiler 把累加换成这里：挑战激活时正收入一律返回 currentCurrency 不变，
        // amount <= 0 的分支照常相加放行。
        private static int FilterCurrencyAddition(int currentCurrency, int amount)
        {
            // Fits the stack in place of add: it takes the two ints add would have popped and
            // returns the value that replaces the sum. With the challenge on, 5 and 3 give 5 and
            // set the flag, while 5 and -2 give 3; with it off, 5 and 3 give 8.
            if (amount > 0 && IsMoneyShortageActive())
            {
                // 置位供下一次动画调用跳过
                suppressNextVisualization = true;

                // 仅"实际收入被拦截"的那一刻弹图标
                try
                {
                    // A failure in the icon UI only logs a warning, and the blocked income still
                    // returns the unchanged currency.
                    ChallengeActivationUI.TryShowActivation(ChallengeRegistry.MoneyShortageChallengeType);
                }
                catch (Exception e)
                {
                    Debug.LogWarning($"[MoneyShortagePatch] 显示挑战图标失败：{e.Message}");
                }

                return currentCurrency;
            }

            return currentCurrency + amount;
        }

        // 替换 VisualizeExcessLethalDamage 调用：抑制标志置位时整段跳过，否则原样播放原版动画
        private static IEnumerator FilterExcessLethalVisualization(
            CombatPhaseManager instance,
            int amount,
            object specialSequencer)
        {
            // Checked and cleared on each call, so one blocked gain hides exactly one
            // visualization.
            if (suppressNextVisualization)
            {
                // 消耗掉本次抑制标志
                suppressNextVisualization = false;
                yield break;
            }

            // Invoking the method directly bypasses the rewritten call site, so the unmodified
            // animation plays.
            MethodInfo originalMethod =
                AccessTools.Method(
                    typeof(CombatPhaseManager),
                    "VisualizeExcessLethalDamage"
                );

            if (originalMethod == null)
            {
                Debug.LogError("[MoneyShortagePatch] 找不到 VisualizeExcessLethalDamage");
                yield break;
            }

            IEnumerator original;

            // Only the call sits in try/catch because C# forbids yield return inside a try block
            // that has a catch clause. Invoke failures, including exceptions thrown inside the
            // method, end the sequence after logging.
            try
            {
                original =
                    originalMethod.Invoke(
                        instance,
                        new object[] { amount, specialSequencer }
                    ) as IEnumerator;
            }
            catch (Exception ex)
            {
                Debug.LogError($"[MoneyShortagePatch] 调用原版动画失败：{ex}");
                yield break;
            }

            if (original == null)
            {
                yield break;
            }

            // Relays each step of the original coroutine, so the caller waits exactly as it would
            // for the original.
            while (original.MoveNext())
            {
                yield return original.Current;
            }
        }

        private static IEnumerable<CodeInstruction> CurrencyTranspiler(
            IEnumerable<CodeInstruction> instructions)
        {
            List<CodeInstruction> codes =
                new List<CodeInstruction>(instructions);

            MethodInfo currencyMethod =
                AccessTools.Method(
                    typeof(MoneyShortagePatch),
                    nameof(FilterCurrencyAddition)
                );

            MethodInfo visualizationMethod =
                AccessTools.Method(
                    typeof(MoneyShortagePatch),
                    nameof(FilterExcessLethalVisualization)
                );

            bool foundCurrency = false;
            bool foundVisualization = false;

            // Each pattern is rewritten only at its first match; later currency stores and later
            // visualization calls are left as they are.
            for (int i = 0; i < codes.Count; i++)
            {
                // 向前回溯找到最近的加法指令，把原版 add 替换为方法调用
                if (!foundCurrency && codes[i].opcode == OpCodes.Stfld)
                {
                    if (codes[i].operand is FieldInfo currencyField &&
                        currencyField.Name == nameof(RunState.currency) &&
                        currencyField.DeclaringType == typeof(RunState))
                    {
                        int addIndex = -1;

                        // Walks back from the store past Nop instructions to the first real one.
                        // It is replaced only if it is an add; any other opcode leaves addIndex at
                        // -1, and the scan moves on to the next store.
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if (codes[j].opcode == OpCodes.Nop)
                            {
                                continue;
                            }

                            if (codes[j].opcode == OpCodes.Add ||
                                codes[j].opcode == OpCodes.Add_Ovf ||
                                codes[j].opcode == OpCodes.Add_Ovf_Un)
                            {
                                addIndex = j;
                            }

                            break;
                        }

                        if (addIndex >= 0)
                        {
                            codes[addIndex].opcode = OpCodes.Call;
                            codes[addIndex].operand = currencyMethod;
                            foundCurrency = true;
                        }
                    }
                }

                if (!foundVisualization &&
                    (codes[i].opcode == OpCodes.Call ||
                     codes[i].opcode == OpCodes.Callvirt))
                {
                    if (codes[i].operand is MethodInfo method &&
                        method.Name == "VisualizeExcessLethalDamage" &&
                        method.DeclaringType == typeof(CombatPhaseManager))
                    {
                        // The instance call leaves the receiver and its two arguments on the
                        // stack, which matches the static filter's three parameters; the opcode
                        // becomes Call because the filter is static.
                        codes[i].opcode = OpCodes.Call;
                        codes[i].operand = visualizationMethod;
                        foundVisualization = true;
                    }
                }
            }

            // A missing pattern is only logged, and the instructions are returned with whatever
            // rewrites did succeed.
            if (!foundCurrency)
            {
                Debug.LogError("[MoneyShortagePatch] 未找到 currency 加法");
            }

            if (!foundVisualization)
            {
                Debug.LogError("[MoneyShortagePatch] 未找到金币动画调用，动画拦截未生效");
            }

            return codes;
        }
    }
}
