// Replacement of InscryptionAPI's shield manager: a hit on a shielded card goes through
// ShieldManager.BreakShield, where the shield is lost and the damage blocked.
using System.Collections;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Card
{
    public static class ShieldManager
    {
        public static IEnumerator BreakShield(PlayableCard target, int damage, PlayableCard attacker)
        {
            yield return target.BreakShield();
        }

        [HarmonyPatch(typeof(PlayableCard), nameof(PlayableCard.TakeDamage))]
        private static class TakeDamagePatch
        {
            private static bool Prefix(PlayableCard __instance, int damage, PlayableCard attacker, ref IEnumerator __result)
            {
                if (damage <= 0 || !__instance.HasShield()) return true;
                __result = BreakShield(__instance, damage, attacker);
                return false;
            }
        }
    }
}
