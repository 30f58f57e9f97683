using DiskCardGame;
using HarmonyLib;

namespace GALROVIA.Combat
{
    [HarmonyPatch(
        typeof(CombatPhaseManager),
        "SlotAttackSequence")]
    public static class OriginalAttackRecordPatch
    {
        /// <summary>
        /// Records the attacker before each slot attack runs so that overkill dealt during it can
        /// be credited to that card; an empty slot leaves the previous record in place.
        /// </summary>
        [HarmonyPrefix]
        public static void Prefix(
            CardSlot slot)
        {
            if (slot == null ||
                slot.Card == null)
            {
                return;
            }

            LastAttackState.Start(
                slot.Card,
                slot);
        }
    }
}
