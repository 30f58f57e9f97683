// Replacement of InscryptionAPI's extra trigger interfaces: IModifyDamageTaken lets a receiver on
// the board change the damage a card is about to take.
using System.Linq;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Triggers
{
    public interface IModifyDamageTaken
    {
        bool RespondsToModifyDamageTaken(PlayableCard target, int damage, PlayableCard attacker, int originalDamage);

        int OnModifyDamageTaken(PlayableCard target, int damage, PlayableCard attacker, int originalDamage);

        int TriggerPriority(PlayableCard target, int damage, PlayableCard attacker);
    }

    /// <summary>Before a card takes damage, every responding receiver on the board changes it, highest priority first.</summary>
    [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
    internal static class ModifyDamageTakenPatch
    {
        [HarmonyPriority(Priority.First)]
        private static void Prefix(PlayableCard __instance, ref int damage, PlayableCard attacker)
        {
            int originalDamage = damage;
            var receivers = Singleton<BoardManager>.Instance.CardsOnBoard
                .SelectMany(c => c.GetComponents<IModifyDamageTaken>())
                .OrderByDescending(r => r.TriggerPriority(__instance, originalDamage, attacker)).ToList();
            foreach (IModifyDamageTaken r in receivers)
                if (r.RespondsToModifyDamageTaken(__instance, damage, attacker, originalDamage))
                    damage = r.OnModifyDamageTaken(__instance, damage, attacker, originalDamage);
        }
    }
}
