using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.Random
{
    public static class RandomAPI
    {
        /// <summary>The Random sigil, set when the ringfort plugin registers it; None until then.</summary>
        public static Ability RandomAbility;
    }

    public class RandomBehaviour : AbilityBehaviour
    {
        public override Ability Ability => RandomAPI.RandomAbility;
    }

    /// <summary>
    /// Each target of a card with the Random sigil becomes a random slot of the side it attacks.
    /// </summary>
    [HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
    public static class RandomTargetPatch
    {
        private static int randomCounter = 0;

        [HarmonyPostfix]
        public static void Postfix(
            PlayableCard __instance,
            ref List<CardSlot> __result)
        {
            if (__instance == null || __result == null || !__instance.HasAbility(RandomAPI.RandomAbility))
            {
                return;
            }

            // A player card attacks the opponent's side, an opponent card the player's.
            List<CardSlot> candidateSlots =
                __instance.OpponentCard
                    ? BoardManager.Instance.PlayerSlotsCopy
                    : BoardManager.Instance.OpponentSlotsCopy;

            // The run seed ties the rolls to the run; the counter gives a new roll on every call.
            __result = __result
                .Select(_ => candidateSlots[SeededRandom.Range(0, candidateSlots.Count, SaveManager.SaveFile.GetCurrentRandomSeed() + randomCounter++)])
                .ToList();
        }
    }
}
