/*
 * Changes consumable rewards, the item-gain node and the BuyPelts sequence while the Broken Bag
 * challenge is active. BrokenBackpackPatch, an attribute patch, swaps the whole
 * ReplenishConsumables coroutine for a copy that adds the challenge's activation note and
 * first-time dialogue, and it calls the sequencer's private reward coroutines by reflection.
 * BrokenBagPatch takes effect only when Apply is called with a Harmony instance. It then patches
 * item-choice generation and random consumable lookup so four listed items are never offered, and
 * rewrites BuyPelts and the knife purchase handler so the hunter knife is hidden, disabled and
 * cannot be bought. Each hook checks the challenge at run time and leaves the game's own code
 * running when it is off.
 */
using DiskCardGame;
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace PritaTor
{
    [HarmonyPatch(
        typeof(GainConsumablesSequencer),
        nameof(GainConsumablesSequencer.ReplenishConsumables))]
    public static class BrokenBackpackPatch
    {
        /// <summary>
        /// These reflection handles are resolved once when the class loads. Any of them may be null
        /// if the member is not found, and GetBackpack and InvokeCoroutine then do nothing for it.
        /// </summary>
        private static readonly FieldInfo BackpackField =
            AccessTools.Field(
                typeof(GainConsumablesSequencer),
                "backpack");

        private static readonly MethodInfo FullConsumablesSequenceMethod =
            AccessTools.Method(
                typeof(GainConsumablesSequencer),
                "FullConsumablesSequence");

        private static readonly MethodInfo TutorialGainConsumablesMethod =
            AccessTools.Method(
                typeof(GainConsumablesSequencer),
                "TutorialGainConsumables");

        private static readonly MethodInfo RegularGainConsumablesMethod =
            AccessTools.Method(
                typeof(GainConsumablesSequencer),
                "RegularGainConsumables");

        /// <summary>
        /// Returning false skips the original ReplenishConsumables and gives Unity the replacement
        /// coroutine through __result. Returning true leaves the original in charge when the
        /// challenge is off or its registry entry or save data is missing.
        /// </summary>
        [HarmonyPrefix]
        public static bool Prefix(
            GainConsumablesSequencer __instance,
            GainConsumablesNodeData nodeData,
            ref IEnumerator __result)
        {
            bool active =
                ChallengeRegistry.BrokenBagChallenge != null &&
                AscensionSaveData.Data != null &&
                AscensionSaveData.Data.ChallengeIsActive(
                    ChallengeRegistry.BrokenBagChallengeType);

            if (!active)
                return true;

            __result = ReplenishConsumablesWithDialogue(
                __instance,
                nodeData);

            return false;
        }

        /// <summary>
        /// Follows the node's flow: show the consumables view, brighten the lights, open the
        /// backpack, wait out any transition, show the challenge note and dialogue, run one reward
        /// sequence, then restore the lights, close the backpack and return to the map.
        /// </summary>
        private static IEnumerator ReplenishConsumablesWithDialogue(
            GainConsumablesSequencer instance,
            GainConsumablesNodeData nodeData)
        {
            // We are replacing the original ReplenishConsumables coroutine.
            Singleton<ViewManager>.Instance.SwitchToView(View.Consumables, false, true);
            yield return new WaitForEndOfFrame();

            Singleton<ExplorableAreaManager>.Instance.SetHandLightRange(17f, 0.25f);
            Singleton<ExplorableAreaManager>.Instance.SetHangingLightRange(7f, 0.25f);

            GameObject backpack = GetBackpack(instance);

            if (backpack != null)
            {
                backpack.SetActive(true);
            }

            yield return new WaitForSeconds(0.25f);

            if (Singleton<GameFlowManager>.Instance != null)
            {
                // Blocks until the game flow manager finishes any transition, so the dialogue does
                // not start during it.
                yield return new WaitUntil(() =>
                    !Singleton<GameFlowManager>.Instance.Transitioning);
            }

            // Broken Bag activation message.
            ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry.BrokenBagChallengeType);

            // Single shared dialogue + tutorial flag.
            yield return ChallengeDialogueManager.ShowFirstTime(
                "Broken Bag",
                "Not much for you to choose from this time.");

            // Original reward logic: exactly one reward sequence.
            if (RunState.Run.consumables.Count == RunState.Run.MaxConsumables)
            {
                // A full inventory, where the count equals MaxConsumables, gets the full-inventory
                // sequence instead of new items.
                yield return InvokeCoroutine(
                    FullConsumablesSequenceMethod,
                    instance);
            }
            else if (!ProgressionData.LearnedMechanic(
                MechanicsConcept.UseConsumable))
            {
                // The UseConsumable flag is set only after the tutorial coroutine finishes, so
                // later visits take one of the other branches.
                yield return InvokeCoroutine(
                    TutorialGainConsumablesMethod,
                    instance);

                ProgressionData.SetMechanicLearned(
                    MechanicsConcept.UseConsumable);
            }
            else
            {
                // RegularGainConsumables is the only one of the three that takes the node data,
                // which is passed as the extra reflection argument.
                yield return InvokeCoroutine(
                    RegularGainConsumablesMethod,
                    instance,
                    nodeData);

                ProgressionData.SetMechanicLearned(
                    MechanicsConcept.GainConsumable);
            }

            Singleton<ExplorableAreaManager>.Instance.ResetHandLightRange(0.25f);
            Singleton<ExplorableAreaManager>.Instance.ResetHangingLightRange(0.25f);

            if (backpack != null)
            {
                Animator animator =
                    backpack.GetComponentInChildren<Animator>();

                if (animator != null)
                {
                    animator.SetTrigger("exit");
                }

                // CustomCoroutine hides the backpack after 0.25 seconds on its own, so the map
                // transition below starts without waiting for it.
                CustomCoroutine.WaitThenExecute(
                    0.25f,
                    () =>
                    {
                        backpack.SetActive(false);
                    });
            }

            // Return to the map, as the original coroutine does.
            if (Singleton<GameFlowManager>.Instance != null)
            {
                Singleton<GameFlowManager>.Instance.TransitionToGameState(
                    GameState.Map,
                    null);
            }
        }

        /// <summary>
        /// Reads the sequencer's private backpack field. It returns null when the instance or field
        /// handle is missing or the value is not a GameObject, and the caller then skips every
        /// backpack step.
        /// </summary>
        private static GameObject GetBackpack(
            GainConsumablesSequencer instance)
        {
            if (instance == null || BackpackField == null)
            {
                return null;
            }

            return BackpackField.GetValue(instance) as GameObject;
        }

        /// <summary>
        /// Calls a private coroutine method by reflection and steps its enumerator here, yielding
        /// each Current so Unity waits on whatever the inner coroutine yields, as if it ran inline.
        /// A missing method or a non-IEnumerator result yields nothing, so that reward step is
        /// skipped. The parameters must match the target's signature; the calls without extra
        /// arguments pass an empty array.
        /// </summary>
        private static IEnumerator InvokeCoroutine(
            MethodInfo method,
            object instance,
            params object[] parameters)
        {
            if (method == null)
            {
                yield break;
            }

            object result =
                method.Invoke(
                    instance,
                    parameters);

            if (!(result is IEnumerator sequence))
            {
                yield break;
            }

            while (sequence.MoveNext())
            {
                yield return sequence.Current;
            }
        }
    }

    public static class BrokenBagPatch
    {
        /// <summary>
        /// Consumable names kept out of every reward this class picks under the challenge, compared
        /// by exact, case-sensitive name through IsForbidden.
        /// </summary>
        private static readonly HashSet<string>
            ForbiddenConsumables = new HashSet<string>
        {
            "Hourglass",
            "Scissors",
            "CuckooClock",
            "PocketWatch"
        };

        /// <summary>
        /// Installs four manual patches. Each target is looked up by name; a missing one is logged
        /// and skipped, and the rest are still applied.
        /// </summary>
        public static void Apply(Harmony harmony)
        {
            MethodInfo generateItemChoices =
                AccessTools.Method(
                    typeof(GainConsumablesSequencer),
                    "GenerateItemChoices");

            if (generateItemChoices == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find " +
                    "GainConsumablesSequencer.GenerateItemChoices.");
            }
            else
            {
                harmony.Patch(
                    generateItemChoices,
                    prefix:
                        new HarmonyMethod(
                            typeof(BrokenBagPatch),
                            nameof(GenerateItemChoices_Prefix)));
            }

            MethodInfo randomUnlockedConsumable =
                AccessTools.Method(
                    typeof(ItemsUtil),
                    "GetRandomUnlockedConsumable");

            if (randomUnlockedConsumable == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find " +
                    "ItemsUtil.GetRandomUnlockedConsumable.");
            }
            else
            {
                harmony.Patch(
                    randomUnlockedConsumable,
                    prefix:
                        new HarmonyMethod(
                            typeof(BrokenBagPatch),
                            nameof(GetRandomUnlockedConsumable_Prefix)));
            }

            PatchBuyPeltsStateMachine(harmony);

            MethodInfo onPurchaseKnifePressed =
                AccessTools.Method(
                    typeof(BuyPeltsSequencer),
                    "OnPurchaseKnifePressed");

            if (onPurchaseKnifePressed == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find " +
                    "BuyPeltsSequencer.OnPurchaseKnifePressed.");
            }
            else
            {
                harmony.Patch(
                    onPurchaseKnifePressed,
                    prefix:
                        new HarmonyMethod(
                            typeof(BrokenBagPatch),
                            nameof(OnPurchaseKnifePressed_Prefix)));
            }
        }

        /// <summary>
        /// Replaces GenerateItemChoices while the challenge is on and fills the list to three
        /// entries: an optional SpecialDagger first, then seeded picks limited by a rolled power
        /// level, with SquirrelBottle filling any slot once the pool is empty.
        /// </summary>
        private static bool GenerateItemChoices_Prefix(
            GainConsumablesNodeData nodeData,
            int randomSeed,
            ref List<ConsumableItemData> __result)
        {
            if (!IsBrokenBagActive())
                return true;

            // Original GenerateItemChoices, but forbidden consumables are never picked.
            List<ConsumableItemData> unlockedConsumables =
                new List<ConsumableItemData>(
                    ItemsUtil.GetUnlockedConsumablesForRegion(
                        RunState.CurrentMapRegion));

            // Null and forbidden entries leave the pool up front, so the loop below draws only
            // allowed items.
            unlockedConsumables.RemoveAll(item =>
                item == null ||
                IsForbidden(item.name));

            List<ConsumableItemData> selectedItems =
                new List<ConsumableItemData>();

            // SpecialDagger takes the first slot after the tutorial run when the dagger has not
            // been obtained, the eye state is Exposed or Staring, and the player does not already
            // carry one. Only two random picks follow in that case.
            if (StoryEventsData.EventCompleted(
                    StoryEvent.TutorialRunCompleted) &&
                !StoryEventsData.EventCompleted(
                    StoryEvent.SpecialDaggerObtained) &&
                (RunState.Run.eyeState == EyeballState.Exposed ||
                 RunState.Run.eyeState == EyeballState.Staring) &&
                !RunState.Run.consumables.Contains("SpecialDagger"))
            {
                selectedItems.Add(
                    ItemsUtil.GetConsumableByName("SpecialDagger"));
            }

            while (selectedItems.Count < 3)
            {
                // With nothing left to draw, SquirrelBottle fills each remaining slot, so an empty
                // pool still ends the loop.
                if (unlockedConsumables.Count == 0)
                {
                    ConsumableItemData fallbackReward =
                        ItemsUtil.GetConsumableByName("SquirrelBottle");

                    selectedItems.Add(fallbackReward);
                    continue;
                }

                // Seeds shift by 1000 per held consumable, so the same node seed gives different
                // choices for different inventory sizes. Example: randomSeed 10 with two items
                // held gives effectiveSeed 2010; the power roll uses 2010 and the index pick uses
                // 2011.
                int inventorySeedOffset =
                    ((RunState.Run != null)
                        ? (RunState.Run.consumables.Count * 1000)
                        : 0);

                int effectiveSeed =
                    randomSeed + inventorySeedOffset;

                // An item is eligible when its powerLevel is at or below this roll, so lower-power
                // items pass more rolls.
                int powerLevelRoll =
                    SeededRandom.Range(
                        1,
                        6,
                        effectiveSeed++);

                List<ConsumableItemData> eligibleRewards =
                    unlockedConsumables.FindAll(item =>
                        item != null &&
                        item.powerLevel <= powerLevelRoll &&
                        !IsForbidden(item.name));

                // When no item is weak enough for the roll, the base seed moves by one and the
                // slot is rolled again with a new effectiveSeed.
                if (eligibleRewards.Count == 0)
                {
                    randomSeed += 1;
                    continue;
                }

                int index =
                    SeededRandom.Range(
                        0,
                        eligibleRewards.Count,
                        effectiveSeed++);

                ConsumableItemData rewardItem =
                    eligibleRewards[index];

                // Removing the pick from the pool keeps the three choices distinct.
                unlockedConsumables.Remove(rewardItem);

                if (rewardItem != null)
                {
                    selectedItems.Add(rewardItem);
                }

                // Moving the base seed by two gives the next slot fresh seeds. Example: 10 becomes
                // 12, so with two items still held the next slot uses 2012 and 2013.
                randomSeed += 2;
            }

            // Outside Ascension, in a region tier above zero after BeatEasy with exactly two items
            // held, GooBottle is forced into the middle slot if it was never obtained and is not
            // carried.
            if (RunState.Run.regionTier > 0 &&
                StoryEventsData.EventCompleted(StoryEvent.BeatEasy) &&
                !StoryEventsData.EventCompleted(StoryEvent.GooBottleObtained) &&
                !RunState.Run.consumables.Contains("GooBottle") &&
                RunState.Run.consumables.Count == 2 &&
                !SaveFile.IsAscension)
            {
                selectedItems[1] =
                    ItemsUtil.GetConsumableByName("GooBottle");
            }

            // In a final pass, any forbidden name that reached the result is logged as an error
            // and swapped for a new allowed pick seeded with randomSeed plus the slot index. A
            // null replacement leaves the slot as it was.
            for (int i = 0; i < selectedItems.Count; i++)
            {
                ConsumableItemData selectedItem =
                    selectedItems[i];

                if (selectedItem == null)
                {
                    continue;
                }

                if (!IsForbidden(selectedItem.name))
                {
                    continue;
                }

                Plugin.Log.LogError(
                    "[GalroVia Challenge] Forbidden consumable reached bag result: " +
                    selectedItem.name);

                ConsumableItemData replacement =
                    GetReplacementConsumable(
                        randomSeed + i);

                if (replacement != null)
                {
                    selectedItems[i] = replacement;
                }
            }

            __result = selectedItems;

            return false;
        }

        /// <summary>
        /// Under the challenge, replaces ItemsUtil.GetRandomUnlockedConsumable with one seeded pick
        /// from all unlocked items, leaving out forbidden ones and those flagged notRandomlyGiven.
        /// The activation note is shown each time this prefix supplies the item.
        /// </summary>
        private static bool GetRandomUnlockedConsumable_Prefix(
            int randomSeed,
            ref ConsumableItemData __result)
        {
            if (!IsBrokenBagActive())
                return true;

            List<ConsumableItemData> unlocked =
                new List<ConsumableItemData>(
                    ItemsUtil.GetUnlockedConsumables());

            unlocked.RemoveAll(item =>
                item == null ||
                item.notRandomlyGiven ||
                IsForbidden(item.name));

            // With an empty pool, SquirrelBottle is returned. If even that lookup gives null,
            // returning true lets the original method choose.
            if (unlocked.Count == 0)
            {
                ConsumableItemData fallback =
                    ItemsUtil.GetConsumableByName("SquirrelBottle");

                if (fallback != null)
                {
                    ChallengeActivationUI.TryShowActivation(
                        ChallengeRegistry.BrokenBagChallengeType);

                    __result = fallback;
                    return false;
                }

                return true;
            }

            int index =
                SeededRandom.Range(
                    0,
                    unlocked.Count,
                    randomSeed);

            ConsumableItemData selected =
                unlocked[index];

            ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry.BrokenBagChallengeType);
                
            __result = selected;
            return false;
        }

        /// <summary>
        /// Draws one allowed consumable for the current region with the same filters as
        /// GetRandomUnlockedConsumable_Prefix, and falls back to SquirrelBottle when none remain.
        /// </summary>
        private static ConsumableItemData GetReplacementConsumable(
            int randomSeed)
        {
            List<ConsumableItemData> unlocked =
                new List<ConsumableItemData>(
                    ItemsUtil.GetUnlockedConsumablesForRegion(
                        RunState.CurrentMapRegion));

            unlocked.RemoveAll(item =>
                item == null ||
                item.notRandomlyGiven ||
                IsForbidden(item.name));

            if (unlocked.Count == 0)
            {
                return ItemsUtil.GetConsumableByName(
                    "SquirrelBottle");
            }

            int index =
                SeededRandom.Range(
                    0,
                    unlocked.Count,
                    randomSeed);

            return unlocked[index];
        }

        /// <summary>
        /// Null or empty names count as allowed, so unnamed items are not filtered out here.
        /// </summary>
        private static bool IsForbidden(string itemName)
        {
            return
                !string.IsNullOrEmpty(itemName) &&
                ForbiddenConsumables.Contains(itemName);
        }

        /// <summary>
        /// Null AscensionSaveData.Data counts as inactive, so every hook falls through to the
        /// original code in that case.
        /// </summary>
        private static bool IsBrokenBagActive()
        {
            if (AscensionSaveData.Data == null)
                return false;

            return AscensionSaveData.Data.ChallengeIsActive(
                ChallengeRegistry
                    .BrokenBagChallengeType);
        }

        /// <summary>
        /// Finds the nested iterator type that holds the BuyPelts coroutine body by its name prefix
        /// and patches its MoveNext, where that body runs. Only the first matching nested type is
        /// used. If none is found, or it has no MoveNext, an error is logged and BuyPelts is left
        /// unpatched.
        /// </summary>
        private static void PatchBuyPeltsStateMachine(Harmony harmony)
        {
            Type stateMachine =
                typeof(BuyPeltsSequencer)
                    .GetNestedTypes(
                        BindingFlags.NonPublic)
                    .FirstOrDefault(type =>
                        type.Name.StartsWith(
                            "<BuyPelts>d__",
                            StringComparison.Ordinal));

            if (stateMachine == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find BuyPelts state machine.");
                return;
            }

            MethodInfo moveNext =
                AccessTools.Method(
                    stateMachine,
                    "MoveNext");

            if (moveNext == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find MoveNext() in BuyPelts state machine.");

                return;
            }

            harmony.Patch(
                moveNext,
                transpiler:
                    new HarmonyMethod(
                        typeof(BrokenBagPatch),
                        nameof(BuyPelts_MoveNext_Transpiler)));
        }

        /// <summary>
        /// Rewrites two spots in the BuyPelts body. The first SetActive(true) becomes a call to
        /// ShowHunterActivation followed by SetActive(ShouldShowKnife()), and the first
        /// SetEnabled(true) becomes SetEnabled(ShouldEnableKnife()). Each helper pushes a bool in
        /// place of the constant 1, so the stack is unchanged and the old behaviour holds when the
        /// challenge is off. If a pattern is not found, a warning is logged and that spot keeps its
        /// instructions.
        /// </summary>
        private static IEnumerable<CodeInstruction>
            BuyPelts_MoveNext_Transpiler(
                IEnumerable<CodeInstruction> instructions)
        {
            List<CodeInstruction> code =
                new List<CodeInstruction>(instructions);

            MethodInfo setActive =
                AccessTools.Method(
                    typeof(GameObject),
                    nameof(GameObject.SetActive));

            MethodInfo setEnabled =
                AccessTools.Method(
                    typeof(GenericMainInputInteractable),
                    nameof(GenericMainInputInteractable.SetEnabled));

            MethodInfo shouldShowKnife =
                AccessTools.Method(
                    typeof(BrokenBagPatch),
                    nameof(ShouldShowKnife));

            MethodInfo shouldEnableKnife =
                AccessTools.Method(
                    typeof(BrokenBagPatch),
                    nameof(ShouldEnableKnife));
                    
            MethodInfo showHunterActivation =
                AccessTools.Method(
                    typeof(BrokenBagPatch),
                    nameof(ShowHunterActivation));

            // Missing handles are only logged. CallsMethod returns false for a null target, so a
            // missing setActive or setEnabled leaves that pattern unmatched.
            if (setActive == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find GameObject.SetActive.");
            }

            if (shouldShowKnife == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find ShouldShowKnife.");
            }

            if (shouldEnableKnife == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find ShouldEnableKnife.");
            }
            
            if (showHunterActivation == null)
            {
                Plugin.Log.LogError(
                    "[GalroVia Challenge] Could not find ShowHunterActivation.");
            }

            bool patchedSetActive = false;
            bool patchedSetEnabled = false;
            bool patchedActivationDisplay = false;

            for (int i = 0; i < code.Count - 1; i++)
            {
                if (!IsLdcI4One(code[i].opcode))
                    continue;

                if (!CallsMethod(code[i + 1], setActive))
                    continue;

                // ShowHunterActivation takes and returns nothing, so inserting it before the
                // constant leaves the stack as SetActive expects.
                code.Insert(
                    i,
                    new CodeInstruction(
                        OpCodes.Call,
                        showHunterActivation));

                // After the insert, the constant sits at i + 1. Stepping i onto it makes the next
                // line replace the constant, not the inserted call.
                i++;
                
                code[i] = new CodeInstruction(
                    OpCodes.Call,
                    shouldShowKnife);

                patchedSetActive = true;
                patchedActivationDisplay = true;
                break;
            }

            for (int i = 0; i < code.Count - 1; i++)
            {
                if (!IsLdcI4One(code[i].opcode))
                    continue;

                if (!CallsMethod(code[i + 1], setEnabled))
                    continue;

                code[i] = new CodeInstruction(
                    OpCodes.Call,
                    shouldEnableKnife);

                patchedSetEnabled = true;
                break;
            }

            if (!patchedSetActive)
            {
                Plugin.Log.LogWarning(
                    "[GalroVia Challenge] Could not patch hunter knife " +
                    "GameObject.SetActive.");
            }

            if (!patchedSetEnabled)
            {
                Plugin.Log.LogWarning(
                    "[GalroVia Challenge] Could not patch hunter knife " +
                    "SetEnabled.");
            }

            if (!patchedActivationDisplay)
            {
                Plugin.Log.LogWarning(
                    "[GalroVia Challenge] Could not patch " +
                    "hunter activation display.");
            }

            return code;
        }
        
        /// <summary>
        /// Runs each time the patched SetActive line runs, and shows the challenge note only while
        /// the challenge is on.
        /// </summary>
        private static void ShowHunterActivation()
        {
            if (!IsBrokenBagActive())
                return;

            ChallengeActivationUI.TryShowActivation(
                ChallengeRegistry
                    .BrokenBagChallengeType);
        }

        /// <summary>
        /// Matches only the short ldc.i4.1 form; a 1 loaded through ldc.i4 or ldc.i4.s is not
        /// recognised.
        /// </summary>
        private static bool IsLdcI4One(OpCode opcode)
        {
            return opcode == OpCodes.Ldc_I4_1;
        }

        /// <summary>
        /// True only for a call or callvirt whose operand is exactly the given MethodInfo. Other
        /// opcodes, non-method operands and null inputs give false.
        /// </summary>
        private static bool CallsMethod(
            CodeInstruction instruction,
            MethodInfo target)
        {
            if (instruction == null || target == null)
                return false;

            if (instruction.opcode != OpCodes.Call &&
                instruction.opcode != OpCodes.Callvirt)
            {
                return false;
            }

            MethodInfo methodInfo =
                instruction.operand as MethodInfo;

            if (methodInfo == null)
                return false;

            return methodInfo == target;
        }

        /// <summary>
        /// Used in place of true for the knife's SetActive, so the knife stays hidden while the
        /// challenge is active.
        /// </summary>
        private static bool ShouldShowKnife()
        {
            if (IsBrokenBagActive())
                return false;

            return true;
        }

        /// <summary>
        /// Used in place of true for SetEnabled, so the knife cannot be interacted with under the
        /// challenge.
        /// </summary>
        private static bool ShouldEnableKnife()
        {
            if (IsBrokenBagActive())
                return false;

            return true;
        }

        /// <summary>
        /// Even if the knife's press handler is reached, no purchase is made while the challenge is
        /// on.
        /// </summary>
        private static bool OnPurchaseKnifePressed_Prefix()
        {
            if (!IsBrokenBagActive())
                return true;

            // Block the original method entirely.
            return false;
        }
    }
}
