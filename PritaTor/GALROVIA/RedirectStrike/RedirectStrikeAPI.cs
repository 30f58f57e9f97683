using System.Collections;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;

namespace GALROVIA.RedirectStrike
{
    public static class RedirectStrikeAPI
    {
        /// <summary>The Redirect Strike sigil, set when the ringfort plugin registers it.</summary>
        public static AbilityManager.FullAbility ability;
    }

    public class RedirectStrikeBehaviour : AbilityBehaviour
    {
        public override Ability Ability => RedirectStrikeAPI.ability.Id;
    }

    /// <summary>
    /// The excess damage of a Redirect Strike attack goes onto the scale against the player it
    /// faces, not into the card queued behind. A postfix, so it replaces whatever coroutine the
    /// overkill prefixes (GALROVIA.Combat's) have set.
    /// </summary>
    [HarmonyPatch(typeof(CombatPhaseManager), "DealOverkillDamage")]
    public static class RedirectStrikeOverkillPatch
    {
        [HarmonyPostfix]
        public static void Postfix(
            int damage,
            CardSlot attackingSlot,
            ref IEnumerator __result)
        {
            if (damage <= 0 || attackingSlot == null || attackingSlot.Card == null ||
                !attackingSlot.Card.HasAbility(RedirectStrikeAPI.ability.Id))
            {
                return;
            }

            __result = Singleton<LifeManager>.Instance.ShowDamageSequence(damage, damage, attackingSlot.Card.OpponentCard);
        }
    }
}
