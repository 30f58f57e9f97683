// Replacement of InscryptionAPI's combat phase hook: the library runs the combat phase itself, so
// that the phase's damage may be negative (it then tips the scale back toward the attacker) and
// the player's damage past the scale turns into currency.
using System;
using System.Collections;
using DiskCardGame;
using HarmonyLib;

namespace InscryptionAPI.Triggers
{
    [HarmonyPatch(typeof(CombatPhaseManager), nameof(CombatPhaseManager.DoCombatPhase))]
    public static class DoCombatPhasePatches
    {
        /// <summary>The balance at which the scale is won.</summary>
        private const int LethalBalance = 5;

        private static bool Prefix(CombatPhaseManager __instance, bool playerIsAttacker, SpecialBattleSequencer specialSequencer, ref IEnumerator __result)
        {
            __result = NegativeDamageSupport(__instance, playerIsAttacker, specialSequencer);
            return false;
        }

        /// <summary>Every card of the attacking side attacks; the phase's damage then moves the scale either way, and
        /// what the player deals past the scale becomes currency.</summary>
        private static IEnumerator NegativeDamageSupport(CombatPhaseManager manager, bool playerIsAttacker, SpecialBattleSequencer specialSequencer)
        {
            manager.DamageDealtThisPhase = 0;
            foreach (CardSlot slot in Singleton<BoardManager>.Instance.GetSlots(playerIsAttacker))
            {
                if (slot.Card != null && slot.Card.Attack > 0 && !slot.Card.Dead)
                    yield return manager.SlotAttackSequence(slot);
            }
            LifeManager life = Singleton<LifeManager>.Instance;
            int damage = manager.DamageDealtThisPhase;
            int excessDamage = playerIsAttacker ? Math.Max(0, Math.Min(damage, life.Balance + damage - LethalBalance)) : 0;
            int scaleDamage = damage - excessDamage;
            if (scaleDamage != 0)
            {
                bool toPlayer = scaleDamage > 0 ? !playerIsAttacker : playerIsAttacker;
                yield return life.ShowDamageSequence(Math.Abs(scaleDamage), Math.Abs(scaleDamage), toPlayer);
            }
            if (excessDamage > 0)
            {
                RunState.Run.currency += excessDamage;
                yield return manager.VisualizeExcessLethalDamage(excessDamage, specialSequencer);
            }
            manager.DamageDealtThisPhase = 0;
        }
    }
}
